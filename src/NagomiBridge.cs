/*
 * Bundles the character's animator, face mesh, eye blink and lip sync, which MainManager hands to
 * NagomiMotion.
 */
using UnityEngine;

public class NagomiBridge : MonoBehaviour {
	public Animator Animator;
	public SkinnedMeshRenderer SkinFace;
	public EyeBlink EyeBlink;
	public UnityChanLipSync LipSync;
}
