// Stand-in for the Cardboard SDK: the Cardboard rig (SDK, VRModeEnabled, Controller.Head) and its
// CardboardHead, whose rotation the host sets from the phone's gyro. No stereo rendering.
using System.Linq;
using UnityEngine;

public class Cardboard : MonoBehaviour
{
	public static Cardboard SDK { get; private set; }

	public bool VRModeEnabled;

	/// <summary>The rig of the loaded scene while it is active.</summary>
	public static Cardboard Controller
	{
		get { return SDK != null && SDK.isActiveAndEnabled ? SDK : null; }
	}

	public CardboardHead Head
	{
		get { return GetComponentsInChildren<CardboardHead>().FirstOrDefault(); }
	}

	void Awake()
	{
		SDK = this;
	}
}

public class CardboardHead : MonoBehaviour
{
	/// <summary>The phone's posture, set by the host.</summary>
	public static Quaternion Attitude = Quaternion.identity;

	void OnEnable()
	{
		Update();
	}

	void Update()
	{
		transform.rotation = Attitude;
	}
}
