// Stand-in for the Unity engine's core (UnityEngine, UnityEngine.SceneManagement): objects and
// components, the life cycle and the frame loop, scenes, time, the application, logging, touch
// input, physics raycasts and the camera. Unity can't run here; this is a plain replacement that
// lets the project's scripts run, and prints a line for each thing a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static T[] FindObjectsOfType<T>()
		{
			return PlayerLoop.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";
		public int layer;
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.Objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) {
				return;
			}
			active = value;
			if (!PlayerLoop.Building) {
				PlayerLoop.Print((value ? "shown: " : "hidden: ") + name);
				PlayerLoop.Refresh(transform.Hierarchy().Select(t => t.gameObject));
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (!PlayerLoop.Building) {
				PlayerLoop.Refresh(new[] { this });
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return transform.Hierarchy().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components).OfType<T>().ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, enableCalled, started;

		internal bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			if (PlayerLoop.Resume(coroutine)) {
				PlayerLoop.Coroutines.Add(coroutine);
			}
			return coroutine;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
	}

	public class ScriptableObject : Object
	{
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 oldPosition = position;
			Quaternion oldRotation = rotation;
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			}
			if (worldPositionStays) {
				position = oldPosition;
				rotation = oldRotation;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		internal IEnumerable<Transform> Hierarchy()
		{
			return new[] { this }.Concat(children.ToList().SelectMany(c => c.Hierarchy()));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class DisallowMultipleComponent : Attribute
	{
	}

	/// <summary>
	/// This attribute does nothing here, and AddComponent never adds the named component. Unity
	/// adds a missing required component along with the script.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}

	/// <summary>The frame loop that the host runs: one Step a frame.</summary>
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static bool Building;

		internal static void Print(string line)
		{
			Console.WriteLine(line);
		}

		internal static void Safe(Action action)
		{
			try {
				action();
			} catch (Exception e) {
				Debug.LogError((e is TargetInvocationException ? e.InnerException : e).ToString());
			}
		}

		public static void Step()
		{
			SceneManager.LoadPending();
			// Each frame moves time on by a fixed 1/targetFrameRate seconds, or 1/30 when that is
			// unset, not by real elapsed time as in Unity. At 15 frames a second, one frame is
			// about 0.067 s.
			Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Time.frameCount++;
			Input.NextFrame();
			Refresh(Objects.ToList());
			List<MonoBehaviour> scripts = Objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour script in scripts.Where(s => !s.started).ToList()) {
				if (script.isActiveAndEnabled) {
					script.started = true;
					Call(script, "Start");
				}
			}
			foreach (MonoBehaviour script in scripts) {
				if (script.started && script.isActiveAndEnabled) {
					Call(script, "Update");
				}
			}
			foreach (Coroutine coroutine in Coroutines.ToList()) {
				// A coroutine is dropped once its owner is disabled as well as when it is
				// inactive. Unity keeps coroutines running when only the script is disabled.
				if (!coroutine.owner.isActiveAndEnabled) {
					Coroutines.Remove(coroutine);
				} else if (!Waiting(coroutine.routine.Current) && !Resume(coroutine)) {
					Coroutines.Remove(coroutine);
				}
			}
			foreach (Animator animator in Objects.SelectMany(g => g.components).OfType<Animator>().ToList()) {
				if (animator.isActiveAndEnabled) {
					Safe(animator.Tick);
				}
			}
		}

		/// <summary>Awake and OnEnable for the behaviours that have become active.</summary>
		internal static void Refresh(IEnumerable<GameObject> objects)
		{
			foreach (Behaviour behaviour in objects.SelectMany(g => g.components).OfType<Behaviour>().ToList()) {
				if (behaviour.gameObject.activeInHierarchy && !behaviour.awoken) {
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
				if (!behaviour.isActiveAndEnabled) {
					behaviour.enableCalled = false;
				} else if (!behaviour.enableCalled) {
					behaviour.enableCalled = true;
					Call(behaviour, "OnEnable");
				}
			}
		}

		internal static void Unload()
		{
			foreach (GameObject gameObject in Objects) {
				gameObject.destroyed = true;
				gameObject.components.ForEach(c => c.destroyed = true);
			}
			Objects.Clear();
			Coroutines.Clear();
		}

		private static void Call(Behaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (method != null) {
				Safe(() => method.Invoke(behaviour, null));
			}
		}

		internal static bool Resume(Coroutine coroutine)
		{
			bool more = false;
			Safe(() => more = coroutine.routine.MoveNext());
			return more;
		}

		/// <summary>
		/// Only an unfinished AsyncOperation or WWW holds a coroutine back. Any other yielded
		/// value, a yielded Coroutine included, resumes it the next frame, while Unity waits for a
		/// yielded coroutine to finish.
		/// </summary>
		private static bool Waiting(object yielded)
		{
			AsyncOperation operation = yielded as AsyncOperation;
			WWW www = yielded as WWW;
			return (operation != null && !operation.isDone) || (www != null && !www.isDone);
		}
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum SystemLanguage
	{
		English,
		Japanese,
		Unknown
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>Where PlayerPrefs and the bundle cache are kept.</summary>
		public static string persistentDataPath = Path.Combine(Environment.CurrentDirectory, "playerdata");
		public static bool isQuitted;

		public static SystemLanguage systemLanguage
		{
			get {
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) {
				case "ja":
					return SystemLanguage.Japanese;
				case "en":
					return SystemLanguage.English;
				// Every language other than Japanese and English comes out as Unknown, where Unity
				// names many more.
				default:
					return SystemLanguage.Unknown;
				}
			}
		}

		public static NetworkReachability internetReachability
		{
			get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		/// <summary>
		/// This only sets isQuitted and prints, and frames still run if the host steps them; in
		/// Unity the player closes.
		/// </summary>
		public static void Quit()
		{
			isQuitted = true;
			PlayerLoop.Print("quit");
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount;
	}

	public static class Debug
	{
		public static void LogWarning(object message)
		{
			PlayerLoop.Print("warning: " + message);
		}

		public static void LogError(object message)
		{
			PlayerLoop.Print("error: " + message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
		{
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public enum TouchPhase
	{
		Began,
		Stationary
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		private static Vector2? finger;
		private static int frames;

		/// <summary>The host puts a finger down at a pixel, or lifts it with null.</summary>
		public static void SetTouch(Vector2? position)
		{
			finger = position;
			frames = -1;
		}

		internal static void NextFrame()
		{
			frames++;
		}

		/// <summary>
		/// There is at most one touch. It reads Began on the first frame after SetTouch and
		/// Stationary after that, and lifting it simply removes it, with no Ended phase as Unity
		/// reports.
		/// </summary>
		public static int touchCount { get { return finger != null && frames >= 0 ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			return new Touch { position = finger.Value, phase = frames == 0 ? TouchPhase.Began : TouchPhase.Stationary };
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			// Only SphereColliders can be hit here, where Unity tests every collider shape.
			foreach (SphereCollider sphere in Object.FindObjectsOfType<SphereCollider>()) {
				Vector3 offset = ray.origin - sphere.transform.position;
				float b = Vector3.Dot(offset, ray.direction);
				float discriminant = b * b - Vector3.Dot(offset, offset) + sphere.radius * sphere.radius;
				float distance = -b - (float)Math.Sqrt(Math.Max(discriminant, 0));
				if ((layerMask & (1 << sphere.gameObject.layer)) == 0 || discriminant < 0 || distance < 0 || distance > maxDistance) {
					continue;
				}
				if (hitInfo.collider == null || distance < hitInfo.distance) {
					hitInfo = new RaycastHit { collider = sphere, point = ray.origin + ray.direction * distance, distance = distance };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class LayerMask
	{
		private static readonly List<string> names = new List<string> { "Default" };

		/// <summary>
		/// An unknown layer name is added and given the next number, where Unity returns -1.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (!names.Contains(layerName)) {
				names.Add(layerName);
			}
			return names.IndexOf(layerName);
		}

		public static int GetMask(params string[] layerNames)
		{
			return layerNames.Aggregate(0, (mask, n) => mask | (1 << NameToLayer(n)));
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		/// <summary>
		/// The screen size is fixed at 1280 by 720, where Unity's follows the display.
		/// </summary>
		public int pixelWidth = 1280;
		public int pixelHeight = 720;

		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float height = (float)Math.Tan(fieldOfView * Math.PI / 360);
			float width = height * pixelWidth / pixelHeight;
			Vector3 local = new Vector3((position.x / pixelWidth * 2 - 1) * width, (position.y / pixelHeight * 2 - 1) * height, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single
	}

	public static class SceneManager
	{
		private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		private static string pending;
		private static AsyncOperation pendingOperation;

		/// <summary>The host registers what builds each scene, as the scene file would.</summary>
		public static void Register(string sceneName, Action build)
		{
			builders[sceneName] = build;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (sceneName == null || !builders.ContainsKey(sceneName)) {
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			pending = sceneName;
			return pendingOperation = new AsyncOperation();
		}

		internal static void LoadPending()
		{
			if (pending == null) {
				return;
			}
			string sceneName = pending;
			pending = null;
			PlayerLoop.Unload();
			Time.timeSinceLevelLoad = 0;
			PlayerLoop.Building = true;
			try {
				builders[sceneName]();
			} finally {
				PlayerLoop.Building = false;
			}
			PlayerLoop.Print("scene: " + sceneName);
			pendingOperation.isDone = true;
		}
	}
}

namespace UnityEngine.Networking
{
	/// <summary>Named by a using only.</summary>
	public class UnityWebRequest
	{
	}
}

namespace UnityEngine.Assertions
{
	/// <summary>Named by a using only.</summary>
	public static class Assert
	{
	}
}
