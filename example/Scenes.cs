// The scenes, built from the project's classes as the scene files would set them; the animators'
// states and events stand for the controller assets and animation clips.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code: SceneManager.Register keys a builder by scene name, and the builder
/// creates the GameObjects and fills the fields and click listeners that a saved scene would hold.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Has to run before the first LoadSceneAsync, as Program.Main does; License and Setting get
	/// builders that add no objects.
	/// </summary>
	public static void Register()
	{
		SceneManager.Register("Title", TitleScene);
		// BindVoid holds only a BindVoidManager, whose Start loads BindVoidManager.NextScene, so
		// that field must name a registered scene before BindVoid is loaded.
		SceneManager.Register("BindVoid", () => Make<BindVoidManager>("BindVoidManager"));
		SceneManager.Register("Main", MainScene);
		SceneManager.Register("License", () => { });
		SceneManager.Register("Setting", () => { });
	}

	private static void TitleScene()
	{
		// Resources hands out one cached object per path, so every component given settings here,
		// and those in MainScene, share one GlobalSettings instance.
		GlobalSettings settings = Resources.Load<GlobalSettings>("GlobalSettings");
		GameObject root = Make("TitleManager");
		TitleManager title = root.AddComponent<TitleManager>();
		root.AddComponent<CachingLoad>().GlobalSettingsData = settings;
		root.AddComponent<AssetBundleVersionManager>().GlobalSettingsData = settings;
		root.AddComponent<GUIFader>();
		title.GlobalSettingsData = settings;
		GameObject canvas = title.GUICanvas = Make("GUICanvas");
		title.NormalCamera = Make("NormalCamera");

		GameObject logo = title.LogoScreen = Make("LogoScreen", canvas);
		logo.AddComponent<AudioSource>();
		LogoScreenManager logoManager = logo.AddComponent<LogoScreenManager>();
		logoManager.Managers = title;
		// Logo is the only state and has no next state or transition, so its three events each run
		// once, at 0.5, 2.5 and 5 seconds of game time after the animator enters it.
		Animator logoAnimator = logo.AddComponent<Animator>();
		logoAnimator.AddState("Logo");
		logoAnimator.AddEvent("Logo", 0.5f, () => logoManager.PlayLogoSound(LogoScreenManager.LogoSound.DlSite));
		logoAnimator.AddEvent("Logo", 2.5f, () => logoManager.PlayLogoSound(LogoScreenManager.LogoSound.ZalraRen));
		logoAnimator.AddEvent("Logo", 5, logoManager.NextScreen);

		// Every screen from here on is built inactive; of the canvas children only LogoScreen and
		// FadeCurtain start shown.
		GameObject loading = title.LoadingScreen = Make("LoadingScreen", canvas, false);
		LoadingScreenManager loadingManager = loading.AddComponent<LoadingScreenManager>();
		loadingManager.Managers = title;
		loadingManager.VersionCheckText = Make<Text>("VersionCheckText", loading);
		loadingManager.SliderLayout = Make("SliderLayout", loading, false);
		loadingManager.ProgressSlider = Make<Slider>("ProgressSlider", loadingManager.SliderLayout);
		loadingManager.PercentageText = Make<Text>("PercentageText", loadingManager.SliderLayout);
		title.ErrorScreen = Make("ErrorScreen", canvas, false);
		MakeButton("RetryButton", title.ErrorScreen, loadingManager.TapRetryOnError);

		GameObject start = title.StartScreen = Make("StartScreen", canvas, false);
		StartScreenManager startManager = start.AddComponent<StartScreenManager>();
		startManager.Managers = title;
		startManager.StartButton = MakeButton("StartButton", start, startManager.OnClickStartButton);
		startManager.StartPushSound = Make<AudioSource>("StartPushSound", start);
		startManager.BgmSound = Bgm("StartBgm", start);
		MakeButton("LicenseButton", start, startManager.ButtonLicensePush);
		MakeButton("SettingsButton", start, startManager.OnAppSettingsButtonPressed);

		GameObject story = title.StoryScreen = Make("StoryScreen", canvas, false);
		StoryScreenManager storyManager = story.AddComponent<StoryScreenManager>();
		storyManager.Managers = title;
		storyManager.NarrationVoice = Make<AudioSource>("NarrationVoice", story);
		storyManager.BgmSound = Bgm("StoryBgm", story);
		storyManager.ScenarioObject = Make("ScenarioObject", story, false);
		storyManager.StoryImage = Make<Image>("StoryImage", storyManager.ScenarioObject);
		// Made inactive before its Image is added because Make<T> always builds an active object;
		// StoryImage, built with Make<T>, starts shown.
		storyManager.NextStoryImage = Make("NextStoryImage", storyManager.ScenarioObject, false).AddComponent<Image>();
		MakeButton("StoryTap", story, storyManager.UpdatePage);

		GameObject panel = Make("AppSettingsScreen", canvas, false);
		panel.AddComponent<Image>();
		AppSettingsManager appSettings = panel.AddComponent<AppSettingsManager>();
		Animator panelAnimator = panel.AddComponent<Animator>();
		panelAnimator.AddState("Closed");
		// Closed, added first, is the default state; Opening and Closing last 0.5 seconds each and
		// then move on by themselves to Opened and Closed, and leaving Closing runs the
		// behaviour's OnStateExit.
		panelAnimator.AddState("Opening", 0.5f, "Opened");
		panelAnimator.AddState("Opened");
		panelAnimator.AddState("Closing", 0.5f, "Closed", new AppSettingsScreenStateMachineBehaviour());
		// Triggers lead only from the named state and stay set until used, so Open set during
		// Closing waits and fires on the Tick after Closed is entered.
		panelAnimator.AddTransition("Closed", "Open", "Opening");
		panelAnimator.AddTransition("Opened", "Close", "Closing");
		LanguageButtonGUI language = MakeButton("LanguageButton", panel, appSettings.OnLanguageSettingButtonPressed).gameObject.AddComponent<LanguageButtonGUI>();
		Set(language, "japaneseImage", Resources.Load<Sprite>("ui/language_jp"));
		Set(language, "englishImage", Resources.Load<Sprite>("ui/language_en"));
		ToggleButtonGUI vrMode = MakeButton("VRModeButton", panel, null).gameObject.AddComponent<ToggleButtonGUI>();
		Set(vrMode, "onImage", Resources.Load<Sprite>("ui/vrmode_on"));
		Set(vrMode, "offImage", Resources.Load<Sprite>("ui/vrmode_off"));
		Set(appSettings, "vrModeSettingButton", vrMode);
		Set(appSettings, "ChangeSound", Make<AudioSource>("ChangeSound", panel));
		MakeButton("CloseButton", panel, appSettings.OnCloseButtonPressed);
		Set(title, "appSettingsScreen", panel);

		// Added last under the canvas, so in Unity UI order it draws above every screen; opaque
		// black at start, it hides the canvas until a fade clears it.
		title.FadeCurtain = Make("FadeCurtain", canvas);
		title.FadeImage = title.FadeCurtain.AddComponent<Image>();
		title.FadeImage.color = new Color(0, 0, 0, 1);

		GameObject calibration = title.CalibrationScreen = Make("CalibrationScreen", null, false);
		calibration.AddComponent<AudioSource>();
		CallibratePosture posture = calibration.AddComponent<CallibratePosture>();
		posture.Managers = title;
		posture.HMDScreen = Make("HMDScreen", calibration);
		posture.SceneLoadingScreen = Make("SceneLoadingScreen", calibration, false);
		title.CardBoardMain = Make("CardboardMain", null, false);
		title.CardBoardMain.AddComponent<Cardboard>();
		Make<CardboardHead>("Head", title.CardBoardMain);
		Set(title, "whiteLine", Make("WhiteLine"));
	}

	private static void MainScene()
	{
		GlobalSettings settings = Resources.Load<GlobalSettings>("GlobalSettings");
		GameObject root = Make("MainManager");
		MainManager main = root.AddComponent<MainManager>();
		root.AddComponent<CachingLoad>().GlobalSettingsData = settings;
		ContinueGUI continueGUI = root.AddComponent<ContinueGUI>();
		EndDialogGUI dialog = root.AddComponent<EndDialogGUI>();
		main.GlobalSettingsData = continueGUI.GlobalSettingsData = settings;

		GameObject character = Make("Character");
		NagomiBridge bridge = main.Bridge = character.AddComponent<NagomiBridge>();
		bridge.Animator = character.AddComponent<Animator>();
		character.AddComponent<AudioSource>();
		bridge.LipSync = character.AddComponent<UnityChanLipSync>();
		bridge.EyeBlink = character.AddComponent<EyeBlink>();
		// Face is a child object; its SkinnedMeshRenderer is the mesh that MainManager passes to
		// NagomiMotion.getNowFaceNo each frame.
		bridge.SkinFace = Make<SkinnedMeshRenderer>("Face", character);

		GameObject rig = Make("CardboardMain");
		rig.AddComponent<Cardboard>();
		GameObject head = Make<CardboardHead>("Head", rig).gameObject;
		Make<Camera>("MainCamera", head).gameObject.tag = "MainCamera";

		// 正面 2m にパネルの当たり判定、その左右にボタン
		GameObject area = Make<SphereCollider>("ContinuePanelArea").gameObject;
		area.GetComponent<SphereCollider>().radius = 1.5f;
		area.layer = LayerMask.NameToLayer("ContinueGUIPanel");
		area.transform.position = new Vector3(0, 0, 2);
		// One object serves as both ContinueGUI.Panel and MainManager.ContinuePanel, which
		// MainManager hides once the gauge fills; it sits on the hit area, so the buttons' local
		// offsets are measured from the area's centre.
		GameObject panel = continueGUI.Panel = main.ContinuePanel = Make("ContinuePanel");
		panel.transform.position = area.transform.position;
		// At x -0.6 and 0.6 with radius 0.3, the two button spheres are centred at world
		// (-0.6,0,2) and (0.6,0,2), leaving a 0.6 gap between them in the middle.
		continueGUI.RestartButton = GazeButton("RestartButton", panel, -0.6f, "HeadLeft");
		continueGUI.EndButton = GazeButton("EndButton", panel, 0.6f, "HeadRight");
		continueGUI.CursorCircle = Make("CursorCircle", panel, false);
		continueGUI.CursorCircleGaugeImage = Make<Image>("CursorGauge", continueGUI.CursorCircle);
		continueGUI.FlowerCircle = Make("FlowerCircle", null, false);

		dialog.TouchGUI = Make("EndDialog");
		GameObject window = dialog.WindowObject = Make("EndDialogWindow", dialog.TouchGUI, false);
		dialog.Sentence = Make<Text>("Sentence", window);
		MakeButton("YesButton", window, () => dialog.OnClick(0));
		MakeButton("NoButton", window, () => dialog.OnClick(1));
		Animator dialogAnimator = dialog.TouchGUI.AddComponent<Animator>();
		dialogAnimator.AddState("Closed");
		dialogAnimator.AddState("Opened");
		dialogAnimator.AddTransition(null, "Open", "Opened");
		dialogAnimator.AddTransition(null, "Close", "Closed");
		// An event at time 0 runs on the first Tick after its state is entered, so the default
		// Closed state hides the window as soon as the animator ticks, and Open shows it on the
		// Tick that enters Opened.
		dialogAnimator.AddEvent("Opened", 0, () => window.SetActive(true));
		dialogAnimator.AddEvent("Closed", 0, () => window.SetActive(false));

		DebugButtonGUI debugButton = Make<DebugButtonGUI>("DebugButtonGUI");
		debugButton.DebugButton = MakeButton("DebugButton", debugButton.gameObject, debugButton.ButtonPush);
		MainDevugViewGUI debugView = main.DebugView = Make<MainDevugViewGUI>("DebugView");
		debugView.DebugText = Make<Text>("DebugText", debugView.gameObject);
	}

	/// <summary>
	/// SetParent with worldPositionStays false keeps the new object's local position, rotation and
	/// scale at their defaults, instead of changing them to hold a world pose under the parent.
	/// </summary>
	private static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.SetActive(active);
		if (parent != null) {
			gameObject.transform.SetParent(parent.transform, false);
		}
		return gameObject;
	}

	private static T Make<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Program's tap command finds buttons by GameObject name through FindObjectsOfType, which in
	/// Unity skips inactive objects, so a button on a hidden screen cannot be tapped, and the first
	/// of two same-named buttons wins.
	/// </summary>
	private static Button MakeButton(string name, GameObject parent, Action onClick)
	{
		GameObject gameObject = Make(name, parent);
		gameObject.AddComponent<Image>();
		Button button = gameObject.AddComponent<Button>();
		if (onClick != null) {
			button.onClick.AddListener(onClick);
		}
		return button;
	}

	private static AudioSource Bgm(string name, GameObject parent)
	{
		AudioSource source = Make<AudioSource>(name, parent);
		// StartBgm and StoryBgm get the same cached clip; if Resources has no bgm file, the clip
		// is null and Play does nothing in this host.
		source.clip = Resources.Load<AudioClip>("bgm");
		return source;
	}

	private static GameObject GazeButton(string name, GameObject panel, float x, string tag)
	{
		GameObject button = Make<SphereCollider>(name, panel).gameObject;
		button.GetComponent<SphereCollider>().radius = 0.3f;
		button.transform.localPosition = new Vector3(x, 0, 0);
		// The tag names the side, HeadLeft or HeadRight; the layer differs from the panel area's,
		// so a raycast layer mask can tell a button hit from a panel hit.
		button.tag = tag;
		button.layer = LayerMask.NameToLayer("ContinueGUIButton");
		return button;
	}

	/// <summary>A private [SerializeField] field, as the scene file sets it.</summary>
	private static void Set(object target, string field, object value)
	{
		// GetField returns null for an unknown name, so a misspelled field throws
		// NullReferenceException while the scene is built instead of leaving the field unset.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
