/*
 * Fetches the remote version text for asset bundles and passes it, decoded as UTF-8, to a success
 * callback; when there is no network or the request fails, it calls the error callback.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class AssetBundleVersionManager : MonoBehaviour 
{

	public GlobalSettings GlobalSettingsData = null;

	public string versioningFileUrl
	{
		get
        {
            var url = GlobalSettingsData.VersionURLReleaseAndroid;
            
            // Dateをつけてキャッシュされない様にする（最新のバージョン情報が欲しい）
            return url + "?now=" + DateTime.Now.ToString("yyyyMMddhhmmss");
		}
	}

	private IEnumerator DownloadVersioningFile( Action<string> success, Action error )
	{
		using (WWW www = new WWW(versioningFileUrl))
		{
			yield return www;

			if (www.error != null)
			{
				if( error != null )
				{
					error();
				}

				// Once the error callback has run, the exception ends the coroutine.
				throw new UnityException("WWW download had an error" + www.error );

			}
			else
			{
				var ver = System.Text.Encoding.UTF8.GetString(www.bytes); 

				if( success != null )
				{
					success( ver );
				}
			}
		}
	}

	public void CheckNewVersion(Action<string> success, Action error )
	{
		// Check if we have Internet connection
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			// With no network the error callback runs at once, inside this call, and no request is
			// made.
			error();
		}
		else
		{
			StartCoroutine( DownloadVersioningFile( success, error) );
		}
	}
}
