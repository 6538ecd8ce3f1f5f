/*
 * Runs a two-step quit confirmation. A touch that starts while Sequence is 0 and the window is
 * hidden opens the dialog with the first question in the current language. OnClick, with 0 meaning
 * yes, moves Sequence from 0 to 1 (second question) or from 1 to 2, which sends OnEndButtonClick
 * to IEndDialogGUIReciever on this object. Any other answer returns to 0 and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EndDialogGUI : MonoBehaviour
{
	public GameObject TouchGUI;
	public GameObject WindowObject;
	public Text Sentence;

	private int Sequence;
	private Animator DialogAnimator;
	/// <summary>
	/// Indexed by the language enum's integer value, so the entry order must follow that enum.
	/// </summary>
	private static readonly string[] FIRST_SENTENCES = {
		"Do you want to quit the app now?",
		"ゲームを終了しますか？"
	};
	private static readonly string[] SECOND_SENTENCES = {
		"Are you sure you want to quit?",
		"本当に終了しますか？"
	};

	void Start ()
	{
		Sequence = 0;
		DialogAnimator = TouchGUI.GetComponent<Animator> ();
	}
	
	void Update ()
	{
		bool touch = Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
		if (touch && Sequence == 0 && !NagomiUtility.isGameObjectActive(WindowObject)) {
			Sentence.text = FIRST_SENTENCES[(int)GlobalSettings.GetLanguage()];
			DialogAnimator.SetTrigger ("Open");
		}
	}

	public void OnClick (int no)
	{
		if (Sequence == 0) {
			if (no == 0) {
				Sequence = 1;
				Sentence.text = SECOND_SENTENCES[(int)GlobalSettings.GetLanguage()];
				DialogAnimator.SetTrigger ("Open");
			}else {
				Sequence = 0;
				DialogAnimator.SetTrigger ("Close");
			}
		} else if (Sequence == 1) {
			if (no == 0) {
				Sequence = 2;
				ExecuteEvents.Execute<IEndDialogGUIReciever> (gameObject, null, (recieveTarget, y) => {
					recieveTarget.OnEndButtonClick ();
				});
			} else {
				Sequence = 0;
			}
			// At Sequence 2, later OnClick calls do nothing and Update never reopens the dialog,
			// since it requires Sequence 0.
			DialogAnimator.SetTrigger ("Close");
		}
	}
}
