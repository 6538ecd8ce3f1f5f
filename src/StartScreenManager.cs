/*
 * Runs the title's start screen as a small step machine. StartScreen draws a black screen,
 * registers EndOfLoad and starts loading cached data; when loading ends, a fade-in follows and
 * then the Wait step. Pressing start plays a voice and disables the button, Update waits for the
 * voice to finish, and a fade-out then passes control to the story screen. The license button
 * reloads through BindVoid with SkipStart set, and the settings button opens the settings panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class StartScreenManager : MonoBehaviour , IGUIFadeReciever {
	private enum Step
	{
		FadeIn,
		Wait,
		Push,
		FadeOut,
		None
	}
	public TitleManager Managers;

	public Button StartButton;
	public AudioSource StartPushSound;
	public AudioSource BgmSound;
	
	private Step NowStep = Step.FadeIn;
	private Step LastStep = Step.None;
	
	private void Start()
	{
		BgmSound.Play();//start画面でかかるBGM
		
	}
	
	// Update is called once per frame
	private void Update () {
		switch (NowStep)
		{
			case Step.FadeIn:
				break;
			case Step.Wait:
				break;
			// Polled each frame; the fade-out starts on the first frame the push voice is no
			// longer playing.
			case Step.Push:
				if (!StartPushSound.isPlaying)
					InitStep(Step.FadeOut);
				break;
			case Step.FadeOut:
				break;
		}
	}

	public void StartScreen()
	{
		Managers.StartScreen.SetActive(true);
		Managers.DownLoader.SetEndListener(EndOfLoad);

		// 最初は黒でいい
		Managers.Fader.DrawBlackScreen();
		InitStep(Step.FadeIn);
	}


	//フェードしメイン画像が表示されるまでの処理->&segments
	//「始まりの物語」をグレーにする処理 -> Push
	//「始まりの物語」を押す処理->Fadeout
	private void InitStep(Step next)
	{
		LastStep = NowStep;
		NowStep = next;

		switch (next)
		{
			case Step.FadeIn:
				Managers.DownLoader.StartLoadingCachedData(false);
				break;
			case Step.Wait:
				break;
			case Step.Push:
				StartPushSound.clip = LoadStartPushAudioClip();
				StartPushSound.Play();//「始まりの物語」を押すSE

				// Disabling the Button component stops further clicks from entering Push again.
				StartButton.enabled = false;
				break;
			case Step.FadeOut:
				Managers.Fader.FadeReStart(GUIFader.FadeType.Out, 1, gameObject);
				break;
		}
	}

	public void OnClickStartButton()
	{
		
		InitStep(Step.Push);
	}

	private IEnumerator LoadLicenseSceneAsync()
	{
		// Makes TitleManager open the start screen directly, skipping the logo, the next time it
		// initialises.
		TitleManager.SkipStart = true;
		BindVoidManager.NextScene = "License";
		AsyncOperation asyncLoading = SceneManager.LoadSceneAsync("BindVoid",LoadSceneMode.Single);
		yield return asyncLoading;
	}

	public void ButtonLicensePush()
	{
		StartCoroutine (LoadLicenseSceneAsync ());
	}

	private void EndOfLoad()
	{
		Managers.Fader.FadeReStart(GUIFader.FadeType.In, 1, gameObject);
	}

	//フェードが終わったら
	public void OnFadeEnded()
	{
		// Any fade that ends outside FadeIn is treated as the fade-out.
		if (NowStep == Step.FadeIn)
		{
			InitStep(Step.Wait);
		}
		else
		{
			BgmSound.Stop();
			Managers.StartScreen.SetActive(false);
			Managers.StoryScreenMag.StartScreen();
		}
	}
	private AudioClip LoadStartPushAudioClip(){
		const string AUDIO_FILE_NAME = "008";
		return VoiceResourceLoader.Load( AUDIO_FILE_NAME );
	}


    // 設定ボタンが押下された
    public void OnAppSettingsButtonPressed()
    {
        Managers.AppSettingsScreen.SetActive(true);
        Managers.AppSettingsScreen.GetComponent<AppSettingsManager>().Open();
    }
}
