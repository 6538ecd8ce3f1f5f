/*
 * Plays the narrated story that follows the start screen. SCENARIO lists, for each page, the voice
 * clip numbers to fetch from the downloader. While in the Scenario step, Update moves to the next
 * voice whenever the narration is silent. After a page's last voice it cross-fades to the next
 * page image, and after the last page it fades out and starts calibration. Each fade reports back
 * through OnFadeEnded, which moves to the next step.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class StoryScreenManager : MonoBehaviour , IGUIFadeReciever {
	private enum Step
	{
		FadeIn,
		CrossFade,
		Scenario,
		FadeOut,
		VRWait,
		None
	}

	/// <summary>
	/// Page 0 has two voices, page 1 has one and page 2 has three, so the story runs six clips over
	/// three pages.
	/// </summary>
	readonly static int[][] SCENARIO = new int[][]
	{
		new int[]{ 11, 12, },
		new int[]{ 13, },
		new int[]{ 14, 15, 16, },
	};

	public TitleManager Managers;
	public AudioSource NarrationVoice;
	public AudioSource BgmSound;

	public GameObject ScenarioObject;
	public Image StoryImage;
	public Image NextStoryImage;

	private int PageCount = 0;
	private int VoiceCount = 0;
	private int LastPage = -1;
	private int LastVoice = -1;

	private Step NowStep = Step.FadeIn;
	private Step LastStep = Step.None;	
	
	private void Awake()
	{
		
		
	}
	
	private void Start()
	{
	}

	// Update is called once per frame
	private void Update () {
		if (NowStep == Step.Scenario)
		{
			UpdatePageAndVoice(false);
		}
	}

	public void StartScreen()
	{
		Managers.StoryScreen.SetActive(true);

		//最初は黒画面
		Managers.Fader.DrawBlackScreen();
		//BGMをかける
		BgmSound.Play();
		// ストーリーの初期化
		InitStep(Step.FadeIn);
	}

	private void UpdatePageAndVoice( bool force ){
		float span = 2;
		if( force ) {
			span = 0.5f;
			NarrationVoice.Stop();
		}

		if ( force || !NarrationVoice.isPlaying)
		{
			int maxPage = SCENARIO.Length;
			int nextPage = PageCount;
			int maxVoice = SCENARIO[PageCount].Length;
			int nextVoice = VoiceCount + 1;
			
			// For example, on page 0 after voice 1, nextVoice is 2, which reaches the page length
			// of 2, so page 1 starts. After page 2's last voice, nextPage is 3 and the fade-out
			// begins.
			if (maxVoice <= nextVoice)//Nextpage
			{
				nextPage += 1;
				if (maxPage <= nextPage) {
					InitStep(Step.FadeOut);
				} else {
					InitPage(nextPage, span);
				}
			} else {
				InitVoice(nextVoice);
			}
		}
	}

	//フェードしイメージが表示されるまでの処理
	//シナリオを動かす
	//最後シナリオが動いて->&segments->VRWait
	private void InitStep(Step next)
	{
		LastStep = NowStep;
		NowStep = next;

		switch (next)
		{
			case Step.FadeIn:
				LastPage = -1;
				PageCount = 0;
				LastVoice = -1;
				VoiceCount = 0;

				Managers.InitDefaultFade(gameObject);
				Managers.Fader.FadeReStart(GUIFader.FadeType.In, 1);
				break;
			case Step.CrossFade:
				break;
			case Step.Scenario:
				InitVoice(0);
				break;
			case Step.FadeOut:
				Managers.InitDefaultFade(gameObject);
				Managers.Fader.FadeReStart(GUIFader.FadeType.Out, 1);
				break;
			case Step.VRWait:
				GoToCalibration();
				break;
		}
	}


	private void InitPage( int p, float span){
		if ( p != LastPage)
		{
			LastVoice = -1;
			VoiceCount = 0;

			LastPage = PageCount;
			PageCount = p;

			// The sprite number is one more than the page index; page 1 loads jp/story2 or
			// en/story2.
			string spriteName = GetSpriteName( PageCount+1 );
			NextStoryImage.sprite = (Sprite)Resources.Load(spriteName, typeof(Sprite));

			Managers.Fader.CrossFadeReStart( span, gameObject, ScenarioObject, StoryImage, NextStoryImage);
			
			// Leaving Scenario stops Update from advancing during the cross-fade. OnFadeEnded then
			// returns to Scenario, which plays voice 0 of the new page.
			InitStep(Step.CrossFade);
		}
	}

	private string GetSpriteName( int pageCount){
		string languageCaption = GlobalSettings.IsJapanese ? "jp" : "en" ;
		return string.Format("{0}/story{1}", languageCaption, pageCount);
	}


	//AS Voiceの管理
	private void InitVoice(int v)
	{
		// InitPage and the FadeIn step reset LastVoice to -1, so voice 0 of each page passes this
		// check.
		if (v != LastVoice)
		{
			LastVoice = VoiceCount;
			VoiceCount = v;

			int voiceNum = SCENARIO[PageCount][VoiceCount];

			NarrationVoice.clip = Managers.DownLoader.GetAudioClip(voiceNum);
			NarrationVoice.PlayDelayed(0.3f);
		}
	}

	public void GoToCalibration(){
		if( BgmSound.isPlaying )
		{
			BgmSound.Stop();
		}
		Managers.GUICanvas.SetActive(false);
		Managers.CalibrationScreenMag.StartScreen();
		
	}


	/// <summary>
	/// Setting VoiceCount to the page length makes the next advance move to the following page. The
	/// current narration stops, and the cross-fade takes 0.5 seconds instead of 2.
	/// </summary>
	public void UpdatePage(){
		VoiceCount = SCENARIO[ PageCount ].Length;
		UpdatePageAndVoice(true);
	}

	//フェードが終わったら
	public void OnFadeEnded()
	{
		if (NowStep == Step.FadeIn) {
			InitStep(Step.Scenario);
		} else if (NowStep == Step.CrossFade) {
			InitStep(Step.Scenario);
		} else if (NowStep == Step.FadeOut) {
			InitStep(Step.VRWait);
		}
	}

}
