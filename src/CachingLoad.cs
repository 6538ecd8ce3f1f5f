using System.Collections;
using UnityEngine;

/// <summary>
/// Loads the asset bundle through the cache: the download only brings it into the cache, the
/// start screen and the main scene keep it to take clips from.
/// </summary>
public class CachingLoad : MonoBehaviour {

	public delegate void OnEnd();
	public delegate void OnError();

	public GlobalSettings GlobalSettingsData;

	private OnEnd EndListener;
	private OnError ErrorListener;

	private WWW Loader;
	private AssetBundle Bundle;
	private bool Done = false;

	public void SetEndListener(OnEnd listener)
	{
		EndListener = listener;
	}

	public void SetErrorListener(OnError listener)
	{
		ErrorListener = listener;
	}

	public void StartLoadingCachedData(bool downloadOnly)
	{
		Done = false;
		StartCoroutine(LoadCachedData(downloadOnly));
	}

	private IEnumerator LoadCachedData(bool downloadOnly)
	{
		Loader = WWW.LoadFromCacheOrDownload(GlobalSettingsData.AssetBundleURLReleaseAndroid, GlobalSettings.GetAssetBundleVersion());
		yield return Loader;

		if (Loader.error != null) {
			// SkipStart からの読み込みではエラーリスナーが無い
			if (ErrorListener != null) {
				ErrorListener();
			}
			yield break;
		}

		if (downloadOnly) {
			// キャッシュに入れるだけ
			Loader.assetBundle.Unload(false);
		} else {
			Bundle = Loader.assetBundle;
		}
		Loader.Dispose();
		Done = true;

		if (EndListener != null) {
			EndListener();
		}
	}

	public bool IsDone()
	{
		return Done;
	}

	public float GetProgress()
	{
		return (Loader == null) ? 0 : Loader.progress;
	}

	// Resourcesのボイスと同じく3桁の名前 ("005")
	public AudioClip GetAudioClip(int no)
	{
		return Bundle.LoadAsset<AudioClip>(no.ToString("000"));
	}
}
