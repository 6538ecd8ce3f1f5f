/*
 * Drives the settings panel shown over the title screen. An Animator plays the panel's open and
 * close states through the Open and Close triggers. Every button handler does nothing unless base
 * layer 0 is in the Opened state, so presses during the animations are dropped. The language
 * button switches between Japanese and English, saves the choice in GlobalSettings, notifies the
 * observers and plays a voice. The VR-mode toggle writes straight to GlobalSettings. After the
 * closing animation, OnClosed deactivates the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

[DisallowMultipleComponent]
public class AppSettingsManager : MonoBehaviour
{
    private static readonly string TRIGGER_OPEN			= "Open";
    private static readonly string TRIGGER_CLOSE		= "Close";
    private static readonly string STATE_OPENED			= "Opened";

    private Animator	 			animator;
    private Image 					image;
	private Image[] 				childImages;

	[SerializeField] private ToggleButtonGUI 	vrModeSettingButton;

	[SerializeField] private AudioSource	ChangeSound;

	private ILanguageChangedObserver[] 	languageChangedObservers;

	private Animator Animator
	{
		get
		{
			if( animator == null )
			{
				animator = GetComponent<Animator>();
			}

			return animator;
		}
	}

	private bool IsButtonEnabled
	{
		get
		{ 
			return Animator.GetCurrentAnimatorStateInfo(0).IsName( STATE_OPENED );
		}
	}

	private void OnEnable()
	{
		// Rescanned each time the panel is activated, so observers created since the last opening
		// are included.
		languageChangedObservers = GameObjectUtils.FindObjectsOfInterface<ILanguageChangedObserver>();
	}


	private void Start()
	{
		image = GetComponent<Image>();
		childImages = GetComponentsInChildren<Image>();

		ChangeChildrenColor();

        SetupVrModeSettingButton();
	}

	private void Update()
	{
		// Repeated every frame so that whatever color or alpha the root Image has is mirrored onto
		// all child Images.
		ChangeChildrenColor();
	}

	private void ChangeChildrenColor()
	{
		foreach ( Image childImage in childImages)
		{
			childImage.color = image.color;
		}
	}

	public void Open()
	{
		Animator.SetTrigger( TRIGGER_OPEN );
	}

	private void Close()
	{
		Animator.SetTrigger( TRIGGER_CLOSE );
	}

	public void OnClosed()
	{
		gameObject.SetActive( false );
	}

    private void SetupVrModeSettingButton()
    {
        vrModeSettingButton.IsOn = GlobalSettings.GetVRMode();
        vrModeSettingButton.AddListener(OnEyeTypeButtonValueChanged);
    }

	public void OnLanguageSettingButtonPressed()
	{
		if( !IsButtonEnabled )
		{
			return;
		}

		// Switches to the other language and tells every observer.
		Language language = GlobalSettings.IsJapanese ? Language.English : Language.Japanese;

		GlobalSettings.SetLanguage( language );
		foreach(var observer in languageChangedObservers)
		{
			observer.OnLanguageChanged(language);
		}
		
		if ( ChangeSound.isPlaying )
		{
			ChangeSound.Stop();
		}
		
		// Loaded after SetLanguage, so the clip comes from the folder of the language just chosen.
		ChangeSound.clip = VoiceResourceLoader.Load("009");
		ChangeSound.Play();
	}

    private void OnEyeTypeButtonValueChanged(bool isOn)
    {
        if( !IsButtonEnabled )
		{
			return;
		}        

        GlobalSettings.SetVRMode( isOn );
    }

	public void OnCloseButtonPressed()
	{
		if( IsButtonEnabled )
		{
			Close();
		}
	}
}
