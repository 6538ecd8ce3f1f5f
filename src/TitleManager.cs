/*
 * Owns the title scene's screens and shared services, and decides which screen shows first. Start
 * fixes the frame rate and takes the downloader, version manager and fader from this object. It
 * also takes each screen's manager from that screen's object. InitScreen then activates either the
 * logo screen or, when SkipStart is set, the start screen directly. The screen managers reach each
 * other and these services through this object's properties.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleManager : MonoBehaviour {

	/// <summary>
	/// Static, so it survives a scene reload; InitScreen reads it once and then clears it.
	/// </summary>
	public static bool SkipStart = false;

	[Header("Target Screens")]
	[SerializeField]
	public GameObject ErrorScreen;
	public GameObject LogoScreen;
	public GameObject LoadingScreen;
	public GameObject StartScreen;
	public GameObject StoryScreen;
	public GameObject CalibrationScreen;

	public GameObject GUICanvas	;
	public GameObject NormalCamera;
	public GameObject CardBoardMain;

	public GameObject FadeCurtain;
	public Image FadeImage;
	public GlobalSettings GlobalSettingsData;

    [SerializeField]
    private GameObject	appSettingsScreen;
    
	[SerializeField]
	private GameObject	whiteLine;

	public CachingLoad DownLoader {
		get { return _DownLoader; }
	}
	private CachingLoad _DownLoader;

	public GUIFader Fader {
		get { return _Fader; }
	}
	private GUIFader _Fader;

	public AssetBundleVersionManager VersionManager {
		get { return _VersionManager; }
	}
	private AssetBundleVersionManager _VersionManager;

	public LogoScreenManager LogoScreenMag {
		get { return _LogoScreenMag; }
	}
	private LogoScreenManager _LogoScreenMag;

	public LoadingScreenManager LoadingScreenMag {
		get { return _LoadingScreenMag; }
	}
	private LoadingScreenManager _LoadingScreenMag;

	public StartScreenManager StartScreenMag {
		get { return _StartScreenMag; }
	}
	private StartScreenManager _StartScreenMag;

	public StoryScreenManager StoryScreenMag {
		get { return _StoryScreenMag; }
	}
	private StoryScreenManager _StoryScreenMag;

	public CallibratePosture CalibrationScreenMag {
		get { return _CalibrationScreenMag; }
	}

	private CallibratePosture _CalibrationScreenMag;

    public GameObject AppSettingsScreen { get{ return appSettingsScreen; } }

	public GameObject WhiteLine { get { return whiteLine; } }

	void Awake(){
	}

	// Use this for initialization
	void Start () {
		//15fps 固定
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 15;

		// Gathered before InitScreen, which uses Fader and StartScreenMag through these fields.
		_DownLoader = gameObject.GetComponent<CachingLoad>();
		_VersionManager = gameObject.GetComponent<AssetBundleVersionManager>();
		_Fader = gameObject.GetComponent<GUIFader>();
	
		_LogoScreenMag = LogoScreen.GetComponent<LogoScreenManager>();
		_LoadingScreenMag = LoadingScreen.GetComponent<LoadingScreenManager>();
		_StartScreenMag = StartScreen.GetComponent<StartScreenManager>();
		_StoryScreenMag = StoryScreen.GetComponent<StoryScreenManager>();
		_CalibrationScreenMag = CalibrationScreen.GetComponent<CallibratePosture>();

		InitScreen();
	}

	private void InitScreen()
	{
		ErrorScreen.SetActive(false);
		LogoScreen.SetActive(!SkipStart);
		LoadingScreen.SetActive(false);
		StartScreen.SetActive(SkipStart);
		StoryScreen.SetActive(false);
		CalibrationScreen.SetActive(false);
        appSettingsScreen.SetActive(false);
        whiteLine.SetActive(false);
		

		//ロゴの表示をフェードイン
		InitDefaultFade(LogoScreen);

		// A normal start resets the main talk sequence and the fader; a skipped start goes
		// straight into the start screen.
		if (!SkipStart){
			GlobalSettings.ResetMainTalkSequence(GlobalSettingsData);
			Fader.Reset();
		}else{
			StartScreenMag.StartScreen();
		}

		// １度のみ
		SkipStart = false;

	}

	public void InitDefaultFade(GameObject obj)
	{
		// Points the fader at the given object with the shared curtain and image, leaving the last
		// two arguments null.
		Fader.InitParams(obj, FadeCurtain, FadeImage, null, null);
	}


}
