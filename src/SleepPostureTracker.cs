/*
 * Only its posture enum is used here; MainManager passes None to NagomiMotion.
 */
using UnityEngine;

public class SleepPostureTracker : MonoBehaviour {

	public enum SleepPosture {
		None,
		Sit,
		Horizontal_Left_Sleep,
		Horizontal_Right_Sleep,
	}
}
