// Stand-in for Unity's engine (UnityEngine): the host's side of it. Host is not a Unity name: it holds
// the scene's objects and the frame loop, and takes what a device would give (screen, touches, keys, time).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		internal static string pendingLevel;
		internal static bool inFixedUpdate;

		// What the host sets.
		public static int ScreenWidth = 960, ScreenHeight = 640;
		public static float DeltaTime = 0.02f, FixedDeltaTime = 0.02f;
		/// <summary>Touches, key and button presses of the next frame; cleared after it, as they last one frame.</summary>
		public static Touch[] Touches = new Touch[0];
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>(), KeysUp = new HashSet<KeyCode>();
		public static readonly HashSet<int> MouseDown = new HashSet<int>(), MouseUp = new HashSet<int>();
		/// <summary>Keys, mouse buttons and named buttons held until the host lets them go.</summary>
		public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
		public static readonly HashSet<int> MouseHeld = new HashSet<int>();
		public static readonly HashSet<string> ButtonsHeld = new HashSet<string>();
		public static Vector3 MousePosition;

		// What the game asked of the host.
		public static bool QuitRequested;
		public static string OpenedURL;
		public static TouchScreenKeyboard Keyboard;

		/// <summary>Empties the scene, the registry, the settings and the input, and puts time back to zero.</summary>
		public static void Reset()
		{
			scene.Clear();
			Physics.touching.Clear();
			toDestroy.Clear();
			resources.Clear();
			prefs.Clear();
			pendingLevel = null;
			Application.loadedLevelName = "";
			Touches = new Touch[0];
			KeysDown.Clear(); KeysUp.Clear(); MouseDown.Clear(); MouseUp.Clear();
			KeysHeld.Clear(); MouseHeld.Clear(); ButtonsHeld.Clear();
			MousePosition = Vector3.zero;
			QuitRequested = false;
			OpenedURL = null;
			Keyboard = null;
			Time.time = 0f;
			Random.seed = 0;
		}

		/// <summary>Puts an asset where Resources.Load finds it; a GameObject becomes a prefab, out of the scene.</summary>
		public static void AddResource(string path, Object asset)
		{
			if (asset is GameObject go) go.MarkAsset(true);
			resources[path] = asset;
		}

		/// <summary>Runs one frame: pending Starts, FixedUpdate and the physics step, Update, LateUpdate, then the end of the frame.</summary>
		public static void Frame()
		{
			MonoBehaviour[] live = RunStarts();
			inFixedUpdate = true;
			foreach (MonoBehaviour mb in live) if (Runs(mb)) Send(mb, "FixedUpdate");
			Physics.Step();
			inFixedUpdate = false;
			foreach (MonoBehaviour mb in live) if (Runs(mb)) Send(mb, "Update");
			foreach (MonoBehaviour mb in live) if (Runs(mb)) Send(mb, "LateUpdate");
			EndOfFrame();
		}
		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
		/// <summary>Runs frames until the given seconds of game time have passed.</summary>
		public static void Run(float seconds)
		{
			float end = Time.time + seconds - DeltaTime * 0.5f;
			while (Time.time < end) Frame();
		}

		static bool Runs(MonoBehaviour mb) { return mb && mb.enabled && mb.started && mb.gameObject.activeInHierarchy; }

		static MonoBehaviour[] Behaviours()
		{
			return SceneObjects().Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
		}

		static MonoBehaviour[] RunStarts()
		{
			MonoBehaviour[] pending;
			while ((pending = Behaviours().Where(mb => mb.enabled && !mb.started).ToArray()).Length > 0)
				foreach (MonoBehaviour mb in pending)
					if (!mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
					{
						mb.Wake();
						mb.started = true;
						Send(mb, "Start");
					}
			return Behaviours();
		}

		static void EndOfFrame()
		{
			foreach (var item in toDestroy.Where(d => d.Value <= Time.time + DeltaTime * 0.5f).ToArray())
			{
				toDestroy.Remove(item);
				DestroyNow(item.Key);
			}
			if (pendingLevel != null)
			{
				foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad)) DestroyNow(go);
				Application.loadedLevelName = pendingLevel;
				pendingLevel = null;
			}
			Touches = new Touch[0];
			KeysDown.Clear(); KeysUp.Clear(); MouseDown.Clear(); MouseUp.Clear();
			Time.time += DeltaTime;
		}

		internal static void ScheduleDestroy(Object o, float when) { toDestroy.Add(new KeyValuePair<Object, float>(o, when)); }

		static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
				scene.Remove(go);
			}
			else if (o is Component c && !(o is Transform)) c.gameObject.components.Remove(c);
			o.destroyed = true;
		}

		internal static void Register(GameObject go) { scene.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(go => !go.isAsset && !go.destroyed).ToArray(); }

		/// <summary>Calls a script's message by name, as Unity does, if the script has it.</summary>
		internal static void Send(Component target, string message, params object[] args)
		{
			Type t = target.GetType();
			string key = t.FullName + ":" + message + ":" + args.Length;
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type s = t; m == null && s != null && s != typeof(MonoBehaviour); s = s.BaseType)
					m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			m?.Invoke(target, args);
		}

		internal static Type FindType(string name)
		{
			if (!types.TryGetValue(name, out Type t))
			{
				t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
				types[name] = t;
			}
			return t;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return Host.inFixedUpdate ? Host.FixedDeltaTime : Host.DeltaTime; } }
		/// <summary>
		/// Returns game time, which advances only as frames run; in Unity it is real time since
		/// startup.
		/// </summary>
		public static float realtimeSinceStartup { get { return time; } }
	}

	public static class Screen
	{
		public static int width { get { return Host.ScreenWidth; } }
		public static int height { get { return Host.ScreenHeight; } }
		/// <summary>
		/// Only stored; in Unity setting it changes how soon the device screen dims.
		/// </summary>
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		/// <summary>
		/// Only raises QuitRequested; Unity closes the running player.
		/// </summary>
		public static void Quit() { Host.QuitRequested = true; }
		/// <summary>
		/// Only records the address in OpenedURL; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Host.OpenedURL = url; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message ?? "Null"); }
		/// <summary>
		/// Empty bodies, so nothing is drawn, while Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in Host.prefs in memory and Reset clears them; Unity writes PlayerPrefs to
		/// device storage, so they outlast the run.
		/// </summary>
		static T Get<T>(string key, T defaultValue) { return Host.prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Host.prefs[key] = value; }
		public static void SetString(string key, string value) { Host.prefs[key] = value; }
		public static bool HasKey(string key) { return Host.prefs.ContainsKey(key); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>The registered asset, or the component of that type on a registered prefab; missing art comes back blank.</summary>
		public static Object Load(string path, Type type)
		{
			if (Host.resources.TryGetValue(path, out Object asset))
			{
				if (type.IsInstanceOfType(asset)) return asset;
				if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
				return null;
			}
			// A path with nothing registered gives a new blank asset here, or null for
			// ScriptableObject and abstract types, whereas Unity returns null.
			return Placeholder(path, type);
		}

		static Object Placeholder(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (typeof(ScriptableObject).IsAssignableFrom(type)) return null;
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var go = new GameObject(name);
				go.MarkAsset(true);
				if (typeof(Component).IsAssignableFrom(type) && type != typeof(Transform)) return go.AddComponent(type);
				return type == typeof(Transform) ? (Object)go.transform : go;
			}
			if (type.IsAbstract) return null;
			var blank = (Object)Activator.CreateInstance(type, true);
			blank.name = name;
			return blank;
		}

		/// <summary>The registered assets of a folder and its subfolders, in path order.</summary>
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type type)
		{
			string folder = path.TrimEnd('/') + "/";
			return Host.resources.Where(r => r.Key.StartsWith(folder, StringComparison.OrdinalIgnoreCase))
				.OrderBy(r => r.Key, StringComparer.OrdinalIgnoreCase)
				.Select(r => type.IsInstanceOfType(r.Value) ? r.Value : (r.Value as GameObject)?.GetComponent(type))
				.Where(o => o != null).ToArray();
		}
	}
}
