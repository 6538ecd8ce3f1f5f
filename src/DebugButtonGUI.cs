/*
 * Shows a debug button only when the debug-view setting is on; pressing it loads the BindVoid
 * scene with Setting named as the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DebugButtonGUI : MonoBehaviour {

	public Button DebugButton = null; 

	void Start () {
		// The debug button shows only while the debug-view setting is on.
		DebugButton.gameObject.SetActive( GlobalSettings.GetDebugView() );
	}

	void Update () {
		
	}

	private IEnumerator LoadSceneAsync()
	{
		// Kept in a static field, so the value outlives the scene change.
		BindVoidManager.NextScene = "Setting";
		AsyncOperation asyncLoading = SceneManager.LoadSceneAsync("BindVoid",LoadSceneMode.Single);
		yield return asyncLoading;
	}

	public void ButtonPush()
	{
        StartCoroutine (LoadSceneAsync ());
	}

}
