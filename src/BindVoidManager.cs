using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The "BindVoid" scene sits between two scenes, so the one left is unloaded before the next loads.
/// </summary>
public class BindVoidManager : MonoBehaviour {

	public static string NextScene;

	void Start () {
		SceneManager.LoadSceneAsync(NextScene, LoadSceneMode.Single);
	}
}
