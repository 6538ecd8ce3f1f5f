/*
 * Loads a voice clip from Resources under the current language's folder; for example, "009" in
 * Japanese resolves to voice/jp/009.
 */
using UnityEngine;

public static class VoiceResourceLoader
{
	public static AudioClip Load( string audioFileName ){
		string languageCaption = GlobalSettings.IsJapanese ? "jp" : "en" ;
		string fileName = string.Format( "voice/{0}/{1}", languageCaption, audioFileName);
		return Resources.Load<AudioClip>(fileName);
	}
}
