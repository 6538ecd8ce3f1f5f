using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Shows only while the debug-view setting is on; SetTest puts its text into DebugText.
/// </summary>
public class MainDevugViewGUI : MonoBehaviour
{
	public Text DebugText;

	private bool MyActive;

	void Start ()
	{
		MyActive = GlobalSettings.GetDebugView ();
		gameObject.SetActive (MyActive);
	}
	
	void Update ()
	{
	}

	public void SetTest(string text)
	{
		DebugText.text = text;
	}
}
