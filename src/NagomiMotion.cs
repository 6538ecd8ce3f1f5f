/*
 * Drives one step of a character's scene: the Mecanim parameters, a voice line and facial blend
 * shapes. Each SetParameters variant writes scene, sequence, locator, move count and sleeping into
 * the Animator. It then either picks and plays a voice row with its timed face, or goes back to
 * the normal face. UpdateFace must be called regularly afterwards: it ends talking once the clip
 * length has passed, switches to the row's second face after its time, and returns to normal when
 * talking stops. All timing uses Time.timeSinceLevelLoad.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class NagomiMotion
{
	private const string MECANIM_KEY_Scene = "Scene";
	private const string MECANIM_KEY_Sequence = "Sequence";
	private const string MECANIM_KEY_LocatorChange = "LocatorChange";
	private const string MECANIM_KEY_Locator = "Locator";
	private const string MECANIM_KEY_MoveCount = "MoveCount";
	private const string MECANIM_KEY_Sleeping = "Sleeping";

	private const string VOICE_ASSET_FILE = "NagomiVoice";
	private const string FACE_ASSET_FILE = "NagomiFace";

	/// <summary>
	/// The integer values, not the declaration order, are sent to the Animator and matched against
	/// the voice rows' scene column.
	/// </summary>
	public enum NagomiScene {
		First = 0,
		Awake = 1,
		EarPick_Extra = 2,
		EarPick_Normal = 4,
		NoUp = 12,
		NoMove_HandRise = 10,
		NoMove_HandOnHip = 11,
		EarPick_Breath = 3,
		Ending = 6,
		Continue = 7,
		OneMore = 8,
		EndOfEnd = 9
	}

	/// <summary>
	/// These values go straight into the Locator integer, so 231 and 232 are separate Animator
	/// states.
	/// </summary>
	public enum NagomiLocator {
		Locator_7 = 7,
		Locator_13 = 13,
		Locator_14 = 14,
		Locator_17 = 17,
		Locator_20 = 20,
		Locator_23_1 = 231,
		Locator_23_2 = 232,
		Locator_27 = 27,
		Locator_30 = 30,
	}

	// Sceneの値
	public NagomiMotion.NagomiScene SceneNo;

	// Sequenceの値
	public int SequenceNo;

	// Locatorの値
	public NagomiMotion.NagomiLocator LocatorType;

	// MecanimのMoveCountの値
	public int MoveCount;

	// MecanimのSleepingの値
	public bool Sleeping;

	public NagomiVoiceData.Param VoiceDataParam;

	private List<NagomiFaceData.Param> FaceList;

	private double FaceStartTime;

	private double FaceSpanTime;

	private double VoiceStartTime;

	private double VoiceSpanTime;

	public NagomiMotion (NagomiBridge _bridge, CachingLoad _loader, NagomiMotion.NagomiScene _sceneNo, int _sequenceNo, NagomiMotion.NagomiLocator _locatorType, int _moveCount, SleepPostureTracker.SleepPosture _posture, bool _soundBinaural, bool _shutdown)
	{
		// Faces come from the first sheet only, and ChangeNormalFace treats row 0 as the normal
		// face.
		FaceList = Resources.Load<NagomiFaceData> (FACE_ASSET_FILE).sheets [0].list;
		FaceStartTime = 0;
		VoiceSpanTime = 0;
		VoiceStartTime = 0;
		SetParametersCore (_bridge, true, _loader, _sceneNo, _sequenceNo, _locatorType, _moveCount, _posture, _soundBinaural, _shutdown);
	}

	public void SetParameters (NagomiBridge _bridge, CachingLoad _loader, NagomiMotion.NagomiScene _sceneNo, int _sequenceNo, NagomiMotion.NagomiLocator _locatorType, int _moveCount, SleepPostureTracker.SleepPosture _posture, bool _soundBinaural)
	{
		SetParametersCore (_bridge, true, _loader, _sceneNo, _sequenceNo, _locatorType, _moveCount, _posture, _soundBinaural, false);
	}

	public void SetParametersAndNoVoice (NagomiBridge _bridge, CachingLoad _loader, NagomiMotion.NagomiScene _sceneNo, int _sequenceNo, NagomiMotion.NagomiLocator _locatorType, int _moveCount, SleepPostureTracker.SleepPosture _posture, bool _shutdown)
	{
		// Passes binaural false, so posture never narrows the voice choice on this path.
		SetParametersCore (_bridge, false, _loader, _sceneNo, _sequenceNo, _locatorType, _moveCount, _posture, false, _shutdown);
	}

	private void SetParametersCore (NagomiBridge _bridge, bool _voice, CachingLoad _loader, NagomiMotion.NagomiScene _sceneNo, int _sequenceNo, NagomiMotion.NagomiLocator _locatorType, int _moveCount, SleepPostureTracker.SleepPosture _posture, bool _soundBinaural, bool _shutdown)
	{
		// Captured before the overwrite so that LocatorChange is true only when the locator
		// differs from the previous call. In the constructor the previous value is the enum
		// default 0, which no member uses, so the flag is true.
		NagomiMotion.NagomiLocator _lastLocatorType = LocatorType;
		SceneNo = _sceneNo;
		SequenceNo = _sequenceNo;
		LocatorType = _locatorType;
		MoveCount = _moveCount;
		// Any posture other than None or Sit counts as sleeping.
		Sleeping = _posture != SleepPostureTracker.SleepPosture.None && _posture != SleepPostureTracker.SleepPosture.Sit;

		_bridge.Animator.SetInteger (MECANIM_KEY_Scene, ((int)SceneNo));
		_bridge.Animator.SetInteger(MECANIM_KEY_Sequence, SequenceNo);
		_bridge.Animator.SetInteger (MECANIM_KEY_Locator, ((int)LocatorType));
		_bridge.Animator.SetBool (MECANIM_KEY_LocatorChange, (LocatorType != _lastLocatorType));
		_bridge.Animator.SetInteger (MECANIM_KEY_MoveCount, MoveCount);
		_bridge.Animator.SetBool (MECANIM_KEY_Sleeping, Sleeping);

		if (_voice) {
			// The voice sheet is the one whose name equals the current language's identifier.
			string identifier = GlobalSettings.GetLanguage().GetIdentifier();

			List<NagomiVoiceData.Sheet> sheets = Resources.Load<NagomiVoiceData> (VOICE_ASSET_FILE).sheets;
			NagomiVoiceData.Sheet sheet = null;
			foreach (NagomiVoiceData.Sheet s in sheets) {
				if (s.name == identifier) {
					sheet = s;
					break;
				}
			}
			List<NagomiVoiceData.Param> voiceList = sheet.list;

			// The value is 1 for left-side sleep, 2 for right-side sleep, and 0 for other postures
			// or when binaural sound is off.
			int binaural = 0;
			if (_soundBinaural) {
				switch (_posture) {
				case SleepPostureTracker.SleepPosture.Horizontal_Left_Sleep:
					binaural = 1;
					break;
				case SleepPostureTracker.SleepPosture.Horizontal_Right_Sleep:
					binaural = 2;
					break;
				default:
					binaural = 0;
					break;
				}
			}

			// Example: scene EarPick_Normal (4), sequence 3 and right-side sleep match rows with
			// scene 4, sequence 3 and binaural 2. If there are none, any binaural value for that
			// scene and sequence is allowed.
			List<NagomiVoiceData.Param> _sound = voiceList.Where (p => (p.scene == ((int)_sceneNo) && p.sequence == _sequenceNo && p.binaural == binaural)).ToList ();
			if (_sound == null || _sound.Count == 0) {
				_sound = voiceList.Where (p => (p.scene == ((int)_sceneNo) && p.sequence == _sequenceNo)).ToList ();
			}
			// Random.Range with ints excludes the upper bound, so any matching row can be chosen.
			VoiceDataParam = _sound [UnityEngine.Random.Range (0, _sound.Count)];

			PlayVoice (_bridge.LipSync, _loader.GetAudioClip (VoiceDataParam.no));

			// The first face shows at once. A time of -1 skips the second face and holds the first
			// until talking ends.
			ChangeFace (_bridge, VoiceDataParam.first);
			FaceSpanTime = VoiceDataParam.time;
			if (FaceSpanTime != -1) {
				FaceStartTime = Time.timeSinceLevelLoad;
			}
		} else {
			ChangeNormalFace (_bridge);
			VoiceDataParam = null;
		}
	}

	public void ChangeFace (NagomiBridge bridge, int targetNo)
	{
		NagomiFaceData.Param targetParam = null;
		// Every listed shape is set to 0 except the matching one at 100, so at most one face shape
		// is active.
		foreach (NagomiFaceData.Param f in FaceList) {
			float val = 0.0f;
			if (f.No == targetNo) {
				targetParam = f;
				val = 100.0f;
			}
			bridge.SkinFace.SetBlendShapeWeight (f.BlendShapesIndex, val);
		}
		// The chosen face row's flags switch eye blinking and lip sync on or off.
		bridge.EyeBlink.isActive = targetParam.EyeBlinkEnable != 0;
		bridge.LipSync.isSyncActive = targetParam.LipSyncEnable != 0;
	}

	public void ChangeNormalFace (NagomiBridge _bridge)
	{
		ChangeFace (_bridge, FaceList [0].No);
	}

	public void UpdateFace (NagomiBridge _bridge)
	{
		MonitoringVoice (_bridge.LipSync);
		if (VoiceDataParam == null) {
			return;
		}
		// Example: with a row time of 2.5, the second face appears once 2.5 s have passed since
		// SetParameters.
		if (FaceSpanTime != -1 && Time.timeSinceLevelLoad - FaceStartTime >= FaceSpanTime) {
			ChangeFace (_bridge, VoiceDataParam.second);
			// Writing -1 into this motion's copy of the row's time stops the second face from being
			// applied again, and from then on the face returns to normal when talking ends.
			FaceSpanTime = -1;
		} else if (FaceSpanTime == -1 && !_bridge.LipSync.isTalking) {
			ChangeNormalFace (_bridge);
		}
	}

	// 現在表示している顔のNOを返す 取得できない場合は-1
	public int getNowFaceNo (SkinnedMeshRenderer _skinFace)
	{
		foreach (NagomiFaceData.Param f in FaceList) {
			// Only an exact weight of 100, the value ChangeFace writes, counts as showing.
			if (_skinFace.GetBlendShapeWeight (f.BlendShapesIndex) == 100) {
				return f.No;
			}
		}
		return -1;
	}

	private void PlayVoice (UnityChanLipSync _lipSync, AudioClip clip)
	{
		// Stopping first lets a new line cut off one that is still playing.
		_lipSync.Stop();
		_lipSync.audioClip = clip; // セリフのvoiceを持ってきて再生
		_lipSync.Play ();
		 
		// The clip length is stored so MonitoringVoice can end talking by elapsed time.
		VoiceSpanTime = clip.length;
		VoiceStartTime = Time.timeSinceLevelLoad;
	}

	private void MonitoringVoice (UnityChanLipSync _lipSync)
	{
		// セリフ再生の経過時間から再生が終わっているか確認
		if(_lipSync.isTalking && Time.timeSinceLevelLoad - VoiceStartTime >= VoiceSpanTime){
			// Clearing isTalking here is what lets UpdateFace go back to the normal face after the
			// second face.
			_lipSync.isTalking = false;
			_lipSync.Stop();
			_lipSync.audioClip = null;
			VoiceSpanTime = 0;
			VoiceStartTime = 0;
		}
	}
}
