/*
 * Start sets EndOfLoad as the end listener and loads the asset bundle to keep it (downloadOnly
 * false). When the load ends, EndOfLoad builds the NagomiMotion; until then Update does nothing.
 * After that, each frame Update advances the face and shows the scene, sequence and face numbers.
 * A full continue gauge hides the panel, then either moves on to the next talk sequence and plays
 * OneMore, or plays EndOfEnd on the current sequence.
 */
using UnityEngine;

/// <summary>
/// The main scene's root, beside CachingLoad, ContinueGUI and EndDialogGUI, whose events it takes.
/// </summary>
public class MainManager : MonoBehaviour , IContinueGUIReciever, IEndDialogGUIReciever {

	public GlobalSettings GlobalSettingsData;
	public NagomiBridge Bridge;
	public GameObject ContinuePanel;
	public MainDevugViewGUI DebugView;

	private CachingLoad DownLoader;
	private NagomiMotion Motion;

	void Start () {
		DownLoader = GetComponent<CachingLoad>();
		DownLoader.SetEndListener(EndOfLoad);
		DownLoader.StartLoadingCachedData(false);
	}

	void Update () {
		if (Motion == null) {
			return;
		}
		Motion.UpdateFace(Bridge);
		DebugView.SetTest("Scene:" + Motion.SceneNo + " Sequence:" + Motion.SequenceNo + " Face:" + Motion.getNowFaceNo(Bridge.SkinFace));
	}

	private void EndOfLoad()
	{
		Motion = new NagomiMotion(Bridge, DownLoader, NagomiMotion.NagomiScene.First, GlobalSettings.GetMainTalkSequenceNo(GlobalSettingsData), NagomiMotion.NagomiLocator.Locator_7, 0, SleepPostureTracker.SleepPosture.None, false, false);
	}

	public void OnCircleFullGauge(bool restart)
	{
		ContinuePanel.SetActive(false);
		if (restart) {
			GlobalSettings.UpdateMainTalkSequenceIndex(GlobalSettingsData);
			Motion.SetParameters(Bridge, DownLoader, NagomiMotion.NagomiScene.OneMore, GlobalSettings.GetMainTalkSequenceNo(GlobalSettingsData), Motion.LocatorType, 0, SleepPostureTracker.SleepPosture.None, false);
		} else {
			Motion.SetParameters(Bridge, DownLoader, NagomiMotion.NagomiScene.EndOfEnd, Motion.SequenceNo, Motion.LocatorType, 0, SleepPostureTracker.SleepPosture.None, false);
		}
	}

	public void OnEndButtonClick()
	{
		Application.Quit();
	}
}
