// Stand-in for the Unity engine's assets, sound and storage (UnityEngine): Resources (from the
// main code's Resources folder: .wav clips, .png sprites, .json ScriptableObjects), AudioClip,
// AudioSource, Sprite, SkinnedMeshRenderer blend shapes, PlayerPrefs (a file in
// Application.persistentDataPath), WWW with its bundle cache beside PlayerPrefs, and AssetBundle
// (a zip of assets named by their file names).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		private float end = -1;

		/// <summary>True from Play until the delay and the clip's length have passed in game time.</summary>
		public bool isPlaying { get { return Time.time < end; } }

		public void Play()
		{
			PlayDelayed(0);
		}

		public void PlayDelayed(float delay)
		{
			if (clip == null) {
				return;
			}
			end = Time.time + delay + clip.length;
			PlayerLoop.Print("audio " + gameObject.name + ": " + clip.name + (delay > 0 ? " after " + delay + "s" : ""));
		}

		public void Stop()
		{
			end = -1;
		}
	}

	public class SkinnedMeshRenderer : Component
	{
		private readonly Dictionary<int, float> weights = new Dictionary<int, float>();

		public void SetBlendShapeWeight(int index, float value)
		{
			if (value > 0 && value != GetBlendShapeWeight(index)) {
				PlayerLoop.Print("blend shape " + gameObject.name + ": " + index + " = " + value);
			}
			weights[index] = value;
		}

		public float GetBlendShapeWeight(int index)
		{
			return weights.TryGetValue(index, out float value) ? value : 0;
		}
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		/// <summary>An asset is loaded once, and the same object is handed out again, named by its path.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string ext = systemTypeInstance == typeof(AudioClip) ? ".wav" : systemTypeInstance == typeof(Sprite) ? ".png" : ".json";
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
			if (!loaded.ContainsKey(file) && File.Exists(file)) {
				loaded[file] = Create(systemTypeInstance, path, File.ReadAllBytes(file));
			}
			return loaded.TryGetValue(file, out Object asset) ? asset : null;
		}

		internal static Object Create(Type type, string name, byte[] data)
		{
			Object asset;
			if (type == typeof(AudioClip)) {
				asset = new AudioClip { length = WavLength(data) };
			} else if (type == typeof(Sprite)) {
				asset = new Sprite();
			} else {
				asset = (Object)JsonSerializer.Deserialize(data, type, new JsonSerializerOptions { IncludeFields = true });
			}
			// Names the asset by its whole Resources path, such as ui/language_jp, where Unity
			// names it by the file name alone.
			asset.name = name;
			return asset;
		}

		/// <summary>The data chunk's size over the fmt chunk's byte rate.</summary>
		private static float WavLength(byte[] data)
		{
			int byteRate = 0;
			for (int at = 12; at + 8 <= data.Length; at += 8 + BitConverter.ToInt32(data, at + 4)) {
				string id = System.Text.Encoding.ASCII.GetString(data, at, 4);
				if (id == "fmt ") {
					byteRate = BitConverter.ToInt32(data, at + 16);
				} else if (id == "data") {
					return (float)BitConverter.ToInt32(data, at + 4) / byteRate;
				}
			}
			throw new UnityException("not a wav file");
		}
	}

	public static class PlayerPrefs
	{
		private class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		private static Store store;
		private static string storeFile;

		private static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Store Data
		{
			get {
				if (storeFile != File) {
					storeFile = File;
					store = System.IO.File.Exists(storeFile) ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(storeFile), options) : new Store();
				}
				return store;
			}
		}

		private static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Data, options));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Data.ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		/// <summary>
		/// Each SetInt and SetString writes the whole store to disk at once, unlike Unity, which
		/// writes PlayerPrefs on quit or on PlayerPrefs.Save.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Data.ints[key] = value;
			Save();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Data.strings.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Data.strings[key] = value;
			Save();
		}

		public static bool HasKey(string key)
		{
			return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);
		}
	}

	/// <summary>
	/// Reads its url (http, https or file) a piece a frame, as its caller polls it, so that progress
	/// moves; a load with a version is kept in the cache by url and version.
	/// </summary>
	public class WWW : IDisposable
	{
		private static readonly HttpClient http = new HttpClient();
		private const int PIECE = 16384;

		private readonly string url;
		private string cacheFile;
		private Stream stream;
		private long total;
		private readonly MemoryStream body = new MemoryStream();
		private int lastFrame = -1;
		private bool done;
		private AssetBundle bundle;

		public WWW(string url)
		{
			this.url = url;
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string key = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(url)));
			return new WWW(url) { cacheFile = Path.Combine(Application.persistentDataPath, "cache", key + "." + version) };
		}

		public string error { get; private set; }
		public bool isDone { get { Pump(); return done; } }
		public float progress { get { Pump(); return done ? 1 : total > 0 ? (float)body.Length / total : 0; } }
		public byte[] bytes { get { return body.ToArray(); } }

		public AssetBundle assetBundle
		{
			get { return bundle ?? (bundle = new AssetBundle(body.ToArray())); }
		}

		private void Pump()
		{
			if (done || lastFrame == Time.frameCount) {
				return;
			}
			lastFrame = Time.frameCount;
			try {
				if (stream == null) {
					Open();
				}
				byte[] piece = new byte[PIECE];
				// Reads one 16 KB piece per frame, and only when isDone or progress is read,
				// unlike Unity's WWW, which keeps downloading whether polled or not.
				int read = stream.Read(piece, 0, PIECE);
				body.Write(piece, 0, read);
				if (read == 0 || body.Length == total) {
					done = true;
					stream.Dispose();
					if (cacheFile != null && !System.IO.File.Exists(cacheFile)) {
						Directory.CreateDirectory(Path.GetDirectoryName(cacheFile));
						System.IO.File.WriteAllBytes(cacheFile, body.ToArray());
					}
				}
			} catch (Exception e) {
				error = e.GetBaseException().Message;
				done = true;
			}
		}

		private void Open()
		{
			if (cacheFile != null && System.IO.File.Exists(cacheFile)) {
				stream = System.IO.File.OpenRead(cacheFile);
			} else if (url.StartsWith("file://")) {
				stream = System.IO.File.OpenRead(new Uri(url).LocalPath);
			} else {
				// Waits here for the response headers and so stalls the frame, unlike Unity's WWW,
				// which downloads in the background.
				HttpResponseMessage response = http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).Result;
				if (!response.IsSuccessStatusCode) {
					throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
				}
				stream = response.Content.ReadAsStream();
				total = response.Content.Headers.ContentLength ?? 0;
				return;
			}
			total = stream.Length;
		}

		public void Dispose()
		{
			if (stream != null) {
				stream.Dispose();
			}
		}
	}

	public class AssetBundle : Object
	{
		private readonly ZipArchive zip;

		internal AssetBundle(byte[] data)
		{
			zip = new ZipArchive(new MemoryStream(data));
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			ZipArchiveEntry entry = zip.Entries.FirstOrDefault(e => Path.GetFileNameWithoutExtension(e.Name) == name);
			if (entry == null) {
				return null;
			}
			MemoryStream data = new MemoryStream();
			using (Stream s = entry.Open()) {
				s.CopyTo(data);
			}
			return (T)Resources.Create(typeof(T), name, data.ToArray());
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			zip.Dispose();
		}
	}
}
