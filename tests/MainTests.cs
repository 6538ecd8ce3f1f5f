/*
 * These tests play the Main scene through Game and check what it prints. They cover the
 * character's line and faces, the continue gauge reached by gaze or by touch outside VR mode, the
 * two-step quit dialog, and the debug button and view, which follow the debug-view setting.
 */
using UnityEngine;
using Xunit;

public class MainTests
{
	[Fact]
	public void Character_PlaysALineOfTheLanguagesSheet_WithItsFirstSecondAndNormalFace()
	{
		using (Game game = new Game()) {
			GlobalSettings.SetLanguage(Language.Japanese);
			game.Load("Main");
			string printed = game.Until("blend shape Face: 1 = 100");
			int sequence = GlobalSettings.GetMainTalkSequenceNo(game.Settings);
			Game.InOrder(printed, "animator Character: Scene = 0", "animator Character: Sequence = " + sequence,
				"animator Character: Sleeping = False", "audio Character: 0" + (20 + sequence));
			// Face 2 does not show in the first 0.4 s after face 1, and the normal face 0 comes
			// only between 1.4 s and 1.6 s after it.
			Assert.DoesNotContain("Face: 2", game.Run("wait 0.4"));
			Assert.DoesNotContain("Face: 0", game.Run("wait 0.2"));
			Assert.DoesNotContain("Face: 0", game.Run("wait 0.8"));
			Assert.Contains("blend shape Face: 0 = 100", game.Run("wait 0.2"));
			// The same line again in the same session shows its second face again.
			game.Load("Main");
			game.Until("blend shape Face: 1 = 100");
			Assert.Contains("blend shape Face: 2 = 100", game.Run("wait 0.6"));
		}
	}

	[Fact]
	public void ContinueGauge_LookingAtRestart_FillsOverTheSpan_AndPlaysOneMoreWithTheNextSequence()
	{
		using (Game game = new Game()) {
			game.Load("Main");
			game.Run("wait 2; head 0 -17 0");
			// Looking at restart for 1.5 s doesn't yet close ContinuePanel; one more second does.
			Assert.DoesNotContain("ContinuePanel", game.Run("wait 1.5"));
			string printed = game.Run("wait 1");
			int sequence = GlobalSettings.GetMainTalkSequenceNo(game.Settings);
			Game.InOrder(printed, "hidden: ContinuePanel", "animator Character: Scene = 8", "animator Character: Sequence = " + sequence);
			Assert.Equal(1, PlayerPrefs.GetInt(GlobalSettings.PPKEY_LAST_MAINTALK_SEQ_NO));
		}
	}

	[Fact]
	public void ContinueGauge_TouchingEndOutsideVRMode_PlaysEndOfEnd()
	{
		using (Game game = new Game()) {
			GlobalSettings.SetVRMode(false);
			game.Load("Main");
			// The point 827, 360 lies right of the 640-pixel centre of the 1280 by 720 screen, at
			// mid height.
			string printed = game.Run("wait 2; touch 827 360; wait 2.5");
			Game.InOrder(printed, "shown: CursorCircle", "hidden: ContinuePanel", "animator Character: Scene = 9");
			Assert.Equal(0, PlayerPrefs.GetInt(GlobalSettings.PPKEY_LAST_MAINTALK_SEQ_NO));
		}
	}

	[Fact]
	public void QuitDialog_NoCloses_YesTwiceQuits()
	{
		using (Game game = new Game()) {
			game.Load("Main");
			game.Run("wait 2");
			Game.InOrder(game.Run("touch 100 100; wait 0.2; release; tap NoButton; wait 0.2"),
				"text Sentence: Do you want to quit the app now?", "shown: EndDialogWindow", "hidden: EndDialogWindow");
			string printed = game.Run("touch 100 100; wait 0.2; release; tap YesButton; wait 0.2; tap YesButton");
			Game.InOrder(printed, "shown: EndDialogWindow", "text Sentence: Are you sure you want to quit?", "quit");
			Assert.True(Application.isQuitted);
		}
	}

	[Fact]
	public void DebugButtonAndView_FollowTheDebugViewSetting()
	{
		using (Game game = new Game()) {
			game.Load("Main");
			// With the setting off, the button and the view are hidden once the scene starts, so
			// the tap finds no shown button.
			Game.InOrder(game.Run("wait 0.2; tap DebugButton"), "hidden: DebugButton", "hidden: DebugView", "no shown button: DebugButton");
			GlobalSettings.SetDebugView(true);
			game.Load("Main");
			string printed = game.Run("wait 2");
			Assert.DoesNotContain("hidden: Debug", printed);
			Assert.Contains("text DebugText: Scene:First", printed);
			Game.InOrder(game.Run("tap DebugButton; wait 0.2"), "scene: BindVoid", "scene: Setting");
		}
	}
}
