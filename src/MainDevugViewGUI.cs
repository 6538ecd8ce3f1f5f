using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Starts hidden; SetTest does nothing with the text it receives.
/// </summary>
public class MainDevugViewGUI : MonoBehaviour
{
	public Text DebugText;

	private bool MyActive;

	void Start ()
	{
		MyActive = false;
		gameObject.SetActive (false);
	}
	
	void Update ()
	{
	}

	public void SetTest(string text)
	{
	}
}
