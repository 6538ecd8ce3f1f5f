// Stand-in for the character's lip-sync component (UnityChanLipSync), which plays its clip through
// the AudioSource beside it and is talking while the clip plays, and for the eye-blink component.
// No mouth or eyelids move: there is no renderer.
using UnityEngine;

public class UnityChanLipSync : MonoBehaviour
{
	public AudioClip audioClip;
	public bool isTalking;
	public bool isSyncActive = true;

	public void Play()
	{
		AudioSource source = GetComponent<AudioSource>();
		source.clip = audioClip;
		source.Play();
		isTalking = source.isPlaying;
	}

	public void Stop()
	{
		GetComponent<AudioSource>().Stop();
		isTalking = false;
	}

	void Update()
	{
		isTalking = isTalking && GetComponent<AudioSource>().isPlaying;
	}
}

public class EyeBlink : MonoBehaviour
{
	public bool isActive = true;
}
