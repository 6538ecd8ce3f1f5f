/*
 * Each test checks GlobalSettings with a fresh Game. The main-talk order must deal 1, 2 and 3 once
 * each before its stored index goes back to 0, and must round that index down when the count
 * changes. Settings must keep their defaults until they are set, and must be read back from under
 * Application.persistentDataPath.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GlobalSettingsTests
{
	[Fact]
	public void MainTalkOrder_RunsThroughAShuffle_ReshufflesAtTheEnd_AndRoundsDownToABlock()
	{
		using (Game game = new Game()) {
			GlobalSettings.ResetMainTalkSequence(game.Settings);
			int[] order = new int[3];
			for (int i = 0; i < 3; i++) {
				order[i] = GlobalSettings.GetMainTalkSequenceNo(game.Settings);
				GlobalSettings.UpdateMainTalkSequenceIndex(game.Settings);
			}
			Assert.Equal(new[] { 1, 2, 3 }, order.OrderBy(n => n));
			// Three updates after a reset go through all three numbers, so the stored index has
			// wrapped back to 0.
			Assert.Equal(0, PlayerPrefs.GetInt(GlobalSettings.PPKEY_LAST_MAINTALK_SEQ_NO));
			GlobalSettings.UpdateMainTalkSequenceIndex(game.Settings);
			GlobalSettings.SetMainTalkCountMax(2);
			// One more update makes the index 1; with a block of 2, rounding brings it down to 0.
			GlobalSettings.RoundMainTalkSequenceIndex(game.Settings);
			Assert.Equal(0, PlayerPrefs.GetInt(GlobalSettings.PPKEY_LAST_MAINTALK_SEQ_NO));
		}
	}

	[Fact]
	public void Settings_HaveTheirDefaultsUntilSet_AndAreKeptFromOneRunToTheNext()
	{
		using (Game game = new Game()) {
			Assert.Equal(game.Settings.MainTalkCountDefault, game.Settings.GetMainTalkCountMax());
			Assert.Equal(game.Settings.PickingCountDefault, game.Settings.GetPickCountMax());
			Assert.True(GlobalSettings.GetVRMode());
			Assert.False(GlobalSettings.GetDebugView());
			Assert.Equal("-1", GlobalSettings.GetDateVersion());
			Assert.Equal(Application.systemLanguage.ToLanguage(), GlobalSettings.GetLanguage());
			Assert.Equal(Language.Japanese, SystemLanguage.Japanese.ToLanguage());
			Assert.Equal(Language.English, SystemLanguage.Unknown.ToLanguage());
			Assert.Equal("jp", Language.Japanese.GetIdentifier());

			GlobalSettings.SetPickCountMax(7);
			GlobalSettings.SetVRMode(false);
			GlobalSettings.SetLanguage(Language.Japanese);
			GlobalSettings.IncrementAssetBundleVersion();
			GlobalSettings.IncrementAssetBundleVersion();
			string folder = Application.persistentDataPath;
			// Under another folder the stored values aren't found, so the version reads as 0. Back
			// in the first folder, both increments and the other settings are there again.
			Application.persistentDataPath = folder + "-elsewhere";
			Assert.Equal(0, GlobalSettings.GetAssetBundleVersion());
			Application.persistentDataPath = folder;
			Assert.Equal(7, game.Settings.GetPickCountMax());
			Assert.False(GlobalSettings.GetVRMode());
			Assert.Equal(Language.Japanese, GlobalSettings.GetLanguage());
			Assert.Equal(2, GlobalSettings.GetAssetBundleVersion());
		}
	}
}
