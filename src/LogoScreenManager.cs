/*
 * Plays a logo voice in the current language; NextScreen hides the logo screen and starts the
 * loading screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoScreenManager : MonoBehaviour {
	public enum LogoSound{
		DlSite		= 0,
		ZalraRen	= 1,
	}

	AudioSource audioSource;

	public TitleManager Managers;

	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource>();
	}
	/// <summary>
	/// Nothing plays when no clip exists at the resolved path.
	/// </summary>
	public void PlayLogoSound(LogoSound logoSound){
		AudioClip se = LoadAudioClip( logoSound );
		if( se != null )
		{
			audioSource.clip = se;
			audioSource.Play();
		}
	}

	public void StartScreen()
	{
	}

	public void NextScreen()
	{
		Managers.LogoScreen.SetActive(false);
		Managers.LoadingScreenMag.StartScreen();
	}

	private AudioClip LoadAudioClip( LogoSound logoSound ){
		return VoiceResourceLoader.Load(GetAudioFileName( logoSound ) );
	}

	private string GetAudioFileName(LogoSound logoSound){
		// DlSite maps to clip 001, and every other value maps to 003.
		return (logoSound == LogoSound.DlSite) ? "001" : "003";
	}

}
