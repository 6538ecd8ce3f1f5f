/*
 * Waits for the player to hold the Cardboard head level, plays voice clips as calibration
 * progresses, and then loads the main scene. While the Cardboard rig is active, each frame reads
 * the head's tilt. A level head starts calibration and plays the OKEY clip, and tilting away again
 * cancels it. When a clip finishes, the next one follows: OKEY leads to the counting clip,
 * counting ends calibration and plays READY, and READY switches to the loading screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CallibratePosture : MonoBehaviour {

	/// <summary>
	/// The values double as clip indices for DownLoader.GetAudioClip: COUTING is 5, so OKEY, CANCEL
	/// and READY are 6, 7 and 8.
	/// </summary>
	private enum SoundStatus
	{
		NONE = -1,
		COUTING = 5,
		OKEY,
		CANCEL,
		READY
	}

	private const float ABS_START_CALLIBRATE_ROTATE = 0.2f;
	private const float ABS_CHECK_CALLIBRATE_ROTATE = 0.5f;

	public TitleManager Managers;

	public GameObject HMDScreen;
	public GameObject SceneLoadingScreen;
	//パネル

    private bool callibrating = false;

	private CardboardHead head;
	private bool finishCallibrating = false;
	private bool playSound = false;
	private SoundStatus soundStatus = SoundStatus.NONE;
	private AudioSource VoiceAudio;

	void Start () {
		VoiceAudio = GetComponent<AudioSource>();
	}

	void Update () {
        if( Managers != null && NagomiUtility.isGameObjectActive( Managers.CardBoardMain ) )
		{
			UpdateCallibration();			
		}
	}

	public void StartScreen()
	{
		Managers.CalibrationScreen.SetActive(true);
		Managers.NormalCamera.SetActive( false );
		Managers.CardBoardMain.SetActive( true );

		Cardboard.SDK.VRModeEnabled = GlobalSettings.GetVRMode();
		Managers.WhiteLine.SetActive( Cardboard.SDK.VRModeEnabled );
	}

	private void UpdateCallibration()
	{
        if( !finishCallibrating )
        {
			head = Cardboard.Controller.Head;
            float vertical = Mathf.Abs( head.transform.forward.y );
            float horizontal = Mathf.Abs( head.transform.up.x );

            if( !callibrating )
            {
                // Both tilt values must be at most 0.2. For example, forward.y of 0.1 with up.x of
                // 0.05 starts calibration, while forward.y of 0.3 does not.
                if( vertical <= ABS_START_CALLIBRATE_ROTATE && 
					horizontal <= ABS_START_CALLIBRATE_ROTATE ) {
                    callibrating = true;
					PlaySound(SoundStatus.OKEY);
                }
            }
            else
            {
                if( vertical > ABS_CHECK_CALLIBRATE_ROTATE || horizontal > ABS_START_CALLIBRATE_ROTATE ) {
                    callibrating = false;
					PlaySound(SoundStatus.CANCEL);
                }
            }
		}
        // playSound marks a clip started by PlaySound, so EndSound runs once per finished clip
        // rather than on every silent frame.
        if (!VoiceAudio.isPlaying & playSound){
			playSound = false;
			EndSound();
		}

	}

	private void PlaySound( SoundStatus soundStatus){
		this.playSound = true;
		this.soundStatus = soundStatus;

		VoiceAudio.clip = Managers.DownLoader.GetAudioClip((int)soundStatus);
		VoiceAudio.Play();
	}

	private void EndSound(){
		switch (soundStatus)
		{
			case SoundStatus.OKEY:
				PlaySound(SoundStatus.COUTING);
				break;
			case SoundStatus.COUTING:
				finishCallibrating = true;
				PlaySound(SoundStatus.READY);
				break;
			// A cancel starts no further clip; levelling the head again starts over from OKEY.
			case SoundStatus.CANCEL:
				break;
			case SoundStatus.READY:
				HMDScreen.SetActive(false);
 				SceneLoadingScreen.SetActive(true);
				Managers.WhiteLine.SetActive(false);
				StartCoroutine(LoadSceneAsync());
			break;
		}
	}

	private IEnumerator LoadSceneAsync()
	{
		BindVoidManager.NextScene = "Main";
		AsyncOperation asyncLoading = SceneManager.LoadSceneAsync("BindVoid",LoadSceneMode.Single);
		yield return asyncLoading;
	}

}
