/*
 * Drives the Title scene through a Game harness. Each test loads a scene and passes Run a
 * semicolon-separated script of wait, tap and head commands, then checks the printed log that Run
 * returns with Game.InOrder, Contains and DoesNotContain. Afterwards GlobalSettings and
 * TitleManager.SkipStart are read as static state, so results depend on what earlier steps in the
 * same Game stored. Some tests change conditions between runs, by setting game.Version or by
 * moving or deleting the file at game.Bundle, and then reload or retry.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void FullStart_RunsLogoDownloadStartStoryAndCalibrationIntoMain()
	{
		using (Game game = new Game()) {
			game.Load("Title");
			string printed = game.Run("wait 11; tap StartButton; wait 30");
			Game.InOrder(printed, "scene: Title", "ShuffleList", "hidden: FadeCurtain",
				"audio LogoScreen: voice/en/001", "audio LogoScreen: voice/en/003", "hidden: LogoScreen",
				"shown: LoadingScreen", "text PercentageText: 100%", "hidden: LoadingScreen",
				"shown: StartScreen", "audio StartBgm: bgm", "hidden: FadeCurtain", "audio StartPushSound: voice/en/008",
				"hidden: StartScreen", "shown: StoryScreen", "audio NarrationVoice: 011", "audio NarrationVoice: 012",
				"sprite StoryImage: en/story2", "audio NarrationVoice: 013", "sprite StoryImage: en/story3",
				"audio NarrationVoice: 014", "audio NarrationVoice: 015", "audio NarrationVoice: 016",
				"hidden: GUICanvas", "shown: CardboardMain", "shown: WhiteLine", "audio CalibrationScreen: 006",
				"audio CalibrationScreen: 005", "audio CalibrationScreen: 008", "scene: BindVoid", "scene: Main");
			// Splitting on the label gives one more piece than there are matches, so more than
			// four pieces means at least four percentage updates were printed, not just the final
			// 100%.
			Assert.True(printed.Split("text PercentageText:").Length > 4, "the percentage moves");
			Assert.Equal("20261213", GlobalSettings.GetDateVersion());
			Assert.Equal(1, GlobalSettings.GetAssetBundleVersion());
		}
	}

	[Fact]
	public void SameVersion_GoesStraightToStartScreen()
	{
		using (Game game = new Game()) {
			// Storing the same date version before the load is what lets the expected log skip any
			// PercentageText and leave the asset bundle version at 0.
			GlobalSettings.SetDateVersion("20261213");
			game.Load("Title");
			string printed = game.Run("wait 10");
			Game.InOrder(printed, "hidden: LogoScreen", "hidden: LoadingScreen", "shown: StartScreen", "hidden: FadeCurtain");
			Assert.DoesNotContain("PercentageText", printed);
			Assert.Equal(0, GlobalSettings.GetAssetBundleVersion());
		}
	}

	[Fact]
	public void Offline_WithSavedVersion_OpensStartScreenOnCachedBundle()
	{
		using (Game game = new Game()) {
			game.Load("Title");
			// A first full run stores a version. Then clearing game.Version and deleting the
			// bundle file change the conditions for the second load, which must still reach
			// StartScreen without ErrorScreen.
			game.Run("wait 9");
			game.Version = null;
			File.Delete(game.Bundle);
			game.Load("Title");
			string printed = game.Run("wait 10");
			Game.InOrder(printed, "hidden: LogoScreen", "shown: StartScreen", "audio StartBgm: bgm", "hidden: FadeCurtain");
			Assert.DoesNotContain("ErrorScreen", printed);
		}
	}

	[Fact]
	public void FirstRunOffline_ShowsErrorScreen_AndRetryRepeatsTheVersionCheck()
	{
		using (Game game = new Game()) {
			game.Version = null;
			game.Load("Title");
			Game.InOrder(game.Run("wait 6"), "shown: LoadingScreen", "shown: ErrorScreen");
			// With game.Version still null, a retry must hide ErrorScreen and show it again within
			// 0.2 seconds of script time.
			Game.InOrder(game.Run("tap RetryButton; wait 0.2"), "hidden: ErrorScreen", "shown: ErrorScreen");
			game.Version = "20261213";
			// Only after game.Version is set does a retry pass through SliderLayout to StartScreen
			// and store the date version.
			string printed = game.Run("tap RetryButton; wait 4");
			Game.InOrder(printed, "hidden: ErrorScreen", "shown: SliderLayout", "text PercentageText: 100%", "shown: StartScreen");
			Assert.Equal("20261213", GlobalSettings.GetDateVersion());
		}
	}

	[Fact]
	public void FailedDownload_ShowsErrorScreen_AndRetryRepeatsTheDownload()
	{
		using (Game game = new Game()) {
			File.Move(game.Bundle, game.Bundle + ".away");
			game.Load("Title");
			Game.InOrder(game.Run("wait 6"), "shown: SliderLayout", "shown: ErrorScreen");
			// While the bundle file is moved away, the stored date version stays -1, so the failed
			// download records no new version.
			Assert.Equal("-1", GlobalSettings.GetDateVersion());
			File.Move(game.Bundle + ".away", game.Bundle);
			string printed = game.Run("tap RetryButton; wait 4");
			Game.InOrder(printed, "hidden: ErrorScreen", "text PercentageText: 100%", "shown: StartScreen");
			// The absence of VersionCheckText in the retry log shows that this retry goes straight
			// back to the download.
			Assert.DoesNotContain("VersionCheckText", printed);
			Assert.Equal(1, GlobalSettings.GetAssetBundleVersion());
			Assert.Equal("20261213", GlobalSettings.GetDateVersion());
		}
	}

	[Fact]
	public void StartButton_PlaysItsSoundOnce_ThenTheFadeOutHandsOverToTheStory()
	{
		using (Game game = new Game()) {
			game.Load("Title");
			game.Run("wait 11");
			// Two taps in a row must log the push sound and then the disabled button.
			Game.InOrder(game.Run("tap StartButton; tap StartButton"), "audio StartPushSound: voice/en/008", "button disabled: StartButton");
			// The 1.9-second and 0.3-second waits bracket the hand-over. StoryScreen must not
			// appear within 1.9 seconds of the taps, but must appear by 2.2 seconds.
			Assert.DoesNotContain("shown: StoryScreen", game.Run("wait 1.9"));
			Game.InOrder(game.Run("wait 0.3"), "hidden: StartScreen", "shown: StoryScreen");
		}
	}

	[Fact]
	public void License_LoadsByWayOfBindVoid_AndTheTitleComesBackOnTheStartScreen()
	{
		using (Game game = new Game()) {
			game.Load("Title");
			game.Run("wait 11");
			Game.InOrder(game.Run("tap LicenseButton; wait 0.2"), "scene: BindVoid", "scene: License");
			game.Load("Title");
			string printed = game.Run("wait 3");
			Game.InOrder(printed, "scene: Title", "shown: StartScreen", "hidden: FadeCurtain");
			// Coming back to Title must not replay the logo audio, and SkipStart must be false
			// again after the return.
			Assert.DoesNotContain("audio LogoScreen", printed);
			Assert.False(TitleManager.SkipStart);
		}
	}

	[Fact]
	public void SettingsPanel_AnswersWhenOpened_SwitchesLanguage_FlipsVRMode_AndCloses()
	{
		using (Game game = new Game()) {
			game.Load("Title");
			game.Run("wait 11");
			// A LanguageButton tap made in the same step as opening the panel must print no
			// ChangeSound. The next tap, after a one-second wait, does.
			Assert.DoesNotContain("ChangeSound", game.Run("tap SettingsButton; tap LanguageButton; wait 1"));
			string printed = game.Run("tap LanguageButton");
			Game.InOrder(printed, "sprite LanguageButton: ui/language_jp", "audio ChangeSound: voice/jp/009");
			Assert.Equal(Language.Japanese, GlobalSettings.GetLanguage());
			Game.InOrder(game.Run("tap LanguageButton"), "sprite LanguageButton: ui/language_en", "audio ChangeSound: voice/en/009");
			Game.InOrder(game.Run("tap VRModeButton"), "sprite VRModeButton: ui/vrmode_off");
			Assert.False(GlobalSettings.GetVRMode());
			Game.InOrder(game.Run("tap CloseButton; wait 1"), "animator AppSettingsScreen: Close", "hidden: AppSettingsScreen");
		}
	}

	[Fact]
	public void Calibration_WaitsForALevelHead_AndATiltCancelsTheCountdown()
	{
		using (Game game = new Game()) {
			game.Load("Title");
			// With the head held at 40 0 0 from the start, 25 seconds after StartButton must print
			// no CalibrationScreen audio.
			string printed = game.Run("head 40 0 0; wait 11; tap StartButton; wait 25");
			Assert.Contains("shown: CardboardMain", printed);
			Assert.DoesNotContain("CalibrationScreen: 0", printed);
			Game.InOrder(game.Run("head 0 0 0; wait 1.5"), "audio CalibrationScreen: 006", "audio CalibrationScreen: 005");
			// Moving to 0 0 20 during the countdown plays 007 and must not load any scene.
			printed = game.Run("head 0 0 20; wait 3");
			Game.InOrder(printed, "audio CalibrationScreen: 007");
			Assert.DoesNotContain("scene:", printed);
			// Levelling the head again restarts the sequence at 006 and runs through 008 into
			// Main.
			printed = game.Run("head 0 0 0; wait 6");
			Game.InOrder(printed, "audio CalibrationScreen: 006", "audio CalibrationScreen: 005", "audio CalibrationScreen: 008", "scene: Main");
		}
	}
}
