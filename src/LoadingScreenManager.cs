/*
 * Runs the loading screen between the logo and start screens. It first checks the version, and
 * only if the remote date version differs from the stored one does it download assets while
 * showing a progress bar. StartScreen connects the downloader's end and error callbacks before the
 * check starts. Success, or an unchanged version, hides this screen and starts the start screen. A
 * failure shows the error screen and remembers which step failed, so TapRetryOnError can run it
 * again.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenManager : MonoBehaviour {
	public TitleManager Managers;
	public Text VersionCheckText;
	public GameObject SliderLayout;
	public Slider ProgressSlider;
	public Text PercentageText;

	/// <summary>
	/// NowStep selects what Update does. LastStep holds the step that led here, and after an error
	/// it is the step to retry.
	/// </summary>
	private Step NowStep = Step.VersionCheck;
	private Step LastStep = Step.None;

	private string NewDateversion;

	private float ProgressValue = 0;

	private enum Step {
		VersionCheck, // 最新のバージョンをチェックする
		DownLoad, //ダウンロード(キャッシュから)する
		Error,
		None
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		switch (NowStep)
		{
			case Step.VersionCheck:
				UpdateVersionCheck();
				break;
			case Step.DownLoad:
				UpdateDownLoad();
				break;
		}
	}

	public void StartScreen()
	{
		//ダウンロード終了したらゲームスタートするコールバック
		Managers.DownLoader.SetEndListener(EndOfDownload);

		//サーバーから、アセットのダウンロードできなかった時のコールバック
		Managers.DownLoader.SetErrorListener(DownloadError);

		Managers.LoadingScreen.SetActive(true);

		//まずバージョンチェック処理が最初
		InitVersionCheckStep(Step.None);
	}
	private void InitVersionCheckStep(Step last)
	{
		VersionCheckText.gameObject.SetActive(true);
		SliderLayout.SetActive(false);
		LastStep = last;
		NowStep = Step.VersionCheck;

		//ファイル変化通知用ファイルdownload
		Managers.VersionManager.CheckNewVersion(VersionDownloadEnd, VersionDownloadError);
	}

	private void InitDownLoadStep(Step last)
	{
		VersionCheckText.gameObject.SetActive(false);
		SliderLayout.SetActive(true);
		LastStep = last;
		NowStep = Step.DownLoad;

		Managers.DownLoader.StartLoadingCachedData(true);

	}

	private void InitErrorStep(Step last)
	{
		LastStep = last;
		NowStep = Step.Error;
		Managers.ErrorScreen.SetActive(true);
	}

	private void UpdateVersionCheck(){
	}

	private void UpdateDownLoad()
	{
		if (!Managers.DownLoader.IsDone())
		{
			ProgressValue = Managers.DownLoader.GetProgress();
		}
		else
		{
			ProgressValue = 1;
		}

		ProgressSlider.value = ProgressValue;
		// The percentage is truncated, so 0.456 shows as 45%.
		PercentageText.text = ((int)(ProgressValue * 100)).ToString() + "%";
	}


	//dateversionファイルを取得できない時
	public void VersionDownloadError(){
		//インターネットに接続していないが、utbの保存パスにファイルがあったらファイルでバージョンチェック
		if (GlobalSettings.GetDateVersion() != "-1") {
			Managers.LoadingScreen.SetActive(false);
			Managers.StartScreenMag.StartScreen();
		} else {
			InitErrorStep(NowStep);
		}
	}

	//ダウンロードしたdateversionファイルが現在のバージョンと違う時
	public void VersionDownloadEnd( string dateversion )
	{
        // The asset bundle version is raised before the download, and the new date version is
        // saved only in EndOfDownload. So if a download does not finish, the next check finds a
        // mismatch again.
        if (GlobalSettings.GetDateVersion() != dateversion)
        {
            //assetbandleのバージョンを上げる
            GlobalSettings.IncrementAssetBundleVersion();

            NewDateversion = dateversion;

            InitDownLoadStep(NowStep);// ダウンロードを開始
        }
        else
        {
			Managers.LoadingScreen.SetActive(false);
			Managers.StartScreenMag.StartScreen();
        }
	}

	//ダウンロードできなかった時
	private void DownloadError()
	{
		InitErrorStep(NowStep);
	}

	//ダウンロード終了した時
	private void EndOfDownload()
	{
		GlobalSettings.SetDateVersion(NewDateversion);

		Managers.LoadingScreen.SetActive(false);
		Managers.StartScreenMag.StartScreen();
	}

	public void TapRetryOnError()
	{
		Managers.ErrorScreen.SetActive(false);
		ProgressValue = 0;
		NowStep = LastStep;

		// Only the version-check and download steps restart; any other stored step leaves the
		// error panel hidden and nothing running.
		if (LastStep == Step.VersionCheck) {
			InitVersionCheckStep(NowStep);
		}else if (LastStep == Step.DownLoad) {
			InitDownLoadStep(NowStep);
		}
	}

}
