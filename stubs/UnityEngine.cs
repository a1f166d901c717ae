// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement).
// Unity is a whole engine and is not rebuilt: this holds only what the scripts in src/ call, with the
// engine's order of messages, frames, destroys and scene loads (../shared/DESIGN.md, "The engine").
// Nothing is drawn: a renderer is a flag and a sprite reference. Events go to EngineHost's report.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string _name = string.Empty;

		public virtual string name { get { return _name; } set { _name = value; } }

		internal virtual bool IsGone { get { return destroyed; } }

		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.IsGone; }

		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : false; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Scene.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Scene.Clone(original); }
		public static void Destroy(Object obj) { if (obj) Scene.destroyQueue.Add(obj); }
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Scene.objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t) return t;
			return null;
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			while (go != null && go.transform.parent != null) go = go.transform.parent.gameObject;
			if (go != null) go.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;
		internal bool keep;
		internal bool active = true;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { go = this };
			components.Add(transform);
			if (!Scene.prefabMode)
			{
				inScene = true;
				Scene.objects.Add(this);
			}
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			if (value && !Scene.building) Scene.AwakePending();
		}

		public T AddComponent<T>() where T : Component { return (T)Scene.AddComponent(this, typeof(T)); }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb) Scene.Invoke(mb, methodName);
		}

		internal string Path { get { return transform.parent == null ? name : transform.parent.gameObject.Path + "/" + name; } }

		public static GameObject Find(string name)
		{
			string[] want = name.Split('/');
			foreach (GameObject go in Scene.objects)
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = want.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == want[i]) { t = t.parent; i--; }
				if (i < 0) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Scene.objects.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		internal override bool IsGone { get { return destroyed || go.destroyed; } }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Scene.Message(GetType(), methodName).Invoke(this, null));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Scene.Routine r = new Scene.Routine { owner = this, it = routine };
			Scene.routines.Add(r);
			Scene.Step(r);
			return new Coroutine();
		}
	}

	public class Transform : Component, IEnumerable
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 local;

		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
		public Vector3 localEulerAngles { get; set; }

		public Vector3 position
		{
			// The parent's scale and rotation are ignored here: world position is only the
			// parent's position plus the local offset, unlike Unity, which applies the parent's
			// rotation and scale.
			get { return _parent == null ? local : _parent.position + local; }
			set { local = _parent == null ? value : value - _parent.position; }
		}

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p;
			}
		}

		public void Rotate(Vector3 axis, float angle)
		{
			Vector3 e = localEulerAngles + axis * angle;
			// This only adds axis * angle to the Euler angles and wraps each one into [0, 360),
			// unlike Unity, which composes a real rotation about the axis.
			localEulerAngles = new Vector3((e.x % 360f + 360f) % 360f, (e.y % 360f + 360f) % 360f, (e.z % 360f + 360f) % 360f);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}

	/// <summary>A named blank placeholder: there is no art.</summary>
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	/// <summary>Plays nothing.</summary>
	public class Animator : Behaviour { }

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class AudioClip : Object { }

	/// <summary>The sound device: each play is reported with the clip's name.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop, even for a clip that is not looping, unlike Unity,
		/// where it turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; Played(clip, loop); }
		public void PlayOneShot(AudioClip oneShot) { Played(oneShot, false); }
		public void Stop()
		{
			if (isPlaying) EngineHost.Report("sound stopped: " + clip.name);
			isPlaying = false;
		}

		static void Played(AudioClip c, bool looping)
		{
			if (c == null) return;
			EngineHost.Report("sound: " + c.name + (looping ? " (loop)" : "") + (AudioListener.volume == 0f ? " (muted)" : ""));
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public static class Resources
	{
		/// <summary>A prefab the host registered under the path, else a file under Resources/ beside the program.</summary>
		public static Object Load(string path)
		{
			GameObject prefab;
			if (Scene.prefabs.TryGetValue(path, out prefab)) return prefab;
			Object asset;
			if (Scene.assets.TryGetValue(path, out asset)) return asset;
			string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = System.IO.Path.GetFileName(path);
			if (File.Exists(file + ".json")) asset = new TextAsset(File.ReadAllText(file + ".json")) { name = name };
			else if (File.Exists(file + ".txt")) asset = new TextAsset(File.ReadAllText(file + ".txt")) { name = name };
			else if (File.Exists(file + ".wav")) asset = new AudioClip { name = name };
			if (asset != null) Scene.assets[path] = asset;
			return asset;
		}
	}

	public enum RuntimePlatform { OSXEditor, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

	public enum SystemLanguage { English, Japanese }

	public enum KeyCode { None, Return, Escape, Space, RightShift }

	public static class Application
	{
		internal static RuntimePlatform? platformSet;
		internal static SystemLanguage? languageSet;
		internal static string dataPathSet;

		/// <summary>
		/// With no value set by the host, this is always Android, unlike Unity, which reports the
		/// device the game runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return platformSet ?? RuntimePlatform.Android; } }

		public static SystemLanguage systemLanguage
		{
			get
			{
				if (languageSet.HasValue) return languageSet.Value;
				// The language comes only from the LANG environment variable, and anything not
				// starting with "ja" is English, unlike Unity, which asks the operating system.
				string lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
				return lang.StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
			}
		}

		public static string persistentDataPath
		{
			get { return dataPathSet ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TapRpg"); }
		}

		public static void LoadLevel(string name) { Scene.pendingLevel = name; }

		public static void OpenURL(string url) { EngineHost.Report("address opened: " + url); }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Scene.keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Scene.keysUp.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Report("log: " + message); }
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random(1);
		/// <summary>
		/// The generator is seeded with 1 and reset by the host, so runs repeat. NextDouble never
		/// returns 1, unlike Unity, whose value can be 1 and whose seed differs from run to run.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The engine's state and its frame: messages, destroys, coroutines, scene loads.</summary>
	internal static class Scene
	{
		internal const float FrameTime = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		internal static bool prefabMode;
		internal static bool building;
		internal static string pendingLevel;
		internal static int frame;

		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator it;
			internal int resumeFrame;
		}

		/// <summary>The first declaration of the message from the type up through its script base types.</summary>
		internal static MethodInfo Message(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (messages.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			messages[key] = m;
			return m;
		}

		internal static void Invoke(MonoBehaviour mb, string name)
		{
			MethodInfo m = Message(mb.GetType(), name);
			if (m == null) return;
			try { m.Invoke(mb, null); }
			catch (TargetInvocationException e) { Error(mb.GetType().Name + "." + name, e.InnerException); }
		}

		static void Error(string where, Exception e)
		{
			string at = (e.StackTrace ?? string.Empty).Split('\n')[0].Trim();
			EngineHost.Report("exception in " + where + ": " + e.GetType().Name + ": " + e.Message + " " + at);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.go = go;
			go.components.Add(c);
			if (c is MonoBehaviour mb)
			{
				InspectorDefaults(mb);
				if (go.inScene) Awake(mb);
			}
			return c;
		}

		/// <summary>What the inspector gives a public field left null: "" for a string, an empty array.</summary>
		static void InspectorDefaults(MonoBehaviour mb)
		{
			for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(mb) != null) continue;
					if (f.FieldType == typeof(string)) f.SetValue(mb, string.Empty);
					else if (f.FieldType.IsArray) f.SetValue(mb, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				}
		}

		/// <summary>At once while frames run on an active object, else when the frame starts or the object is activated.</summary>
		static void Awake(MonoBehaviour mb)
		{
			if (building || !mb.gameObject.activeInHierarchy) { awakeQueue.Add(mb); return; }
			mb.awoken = true;
			Invoke(mb, "Awake");
		}

		internal static void AwakePending()
		{
			foreach (MonoBehaviour mb in awakeQueue.ToArray())
			{
				if (!mb || !mb.gameObject.activeInHierarchy || !awakeQueue.Remove(mb)) continue;
				mb.awoken = true;
				Invoke(mb, "Awake");
			}
		}

		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? (original as Component).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<MonoBehaviour> made = new List<MonoBehaviour>();
			GameObject root = CloneTree(src, null, map, made);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform))
				{
					// Every instance field is copied, private ones included, unlike Unity, which
					// copies only serialized fields.
					CopyFields(from, (Component)pair.Value, map);
					if (from is MonoBehaviour b) ((MonoBehaviour)pair.Value).enabled = b.enabled;
				}
			foreach (MonoBehaviour mb in made) if (root.inScene) Awake(mb);
			return original is GameObject ? (Object)root : map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<MonoBehaviour> made)
		{
			GameObject dst = new GameObject(src.name) { tag = src.tag };
			dst.active = src.activeSelf;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.parent = parent;
			dst.transform.local = src.transform.local;
			dst.transform.localScale = src.transform.localScale;
			dst.transform.localEulerAngles = src.transform.localEulerAngles;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy.go = dst;
				dst.components.Add(copy);
				map[c] = copy;
				if (copy is MonoBehaviour mb) made.Add(mb);
			}
			foreach (Transform child in src.transform.children.ToArray()) CloneTree(child.gameObject, dst.transform, map, made);
			return dst;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					if (v is Object o && map.ContainsKey(o)) v = map[o];
					else if (v is Array a)
					{
						Array copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object e && map.ContainsKey(e)) copy.SetValue(map[e], i);
						v = copy;
					}
					f.SetValue(to, v);
				}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		static bool Runs(MonoBehaviour mb) { return !mb.IsGone && mb.started && mb.enabled && mb.gameObject.activeInHierarchy; }

		/// <summary>One frame: Awakes and Starts due, FixedUpdate, Update, coroutines, time, destroys, scene load.</summary>
		internal static void Frame()
		{
			AwakePending();
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.IsGone && mb.awoken && !mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					Invoke(mb, "Start");
				}
			// FixedUpdate runs exactly once per frame, before Update, unlike Unity, where the
			// fixed timestep can give it zero or several calls in one frame.
			foreach (MonoBehaviour mb in Behaviours()) if (Runs(mb)) Invoke(mb, "FixedUpdate");
			foreach (MonoBehaviour mb in Behaviours()) if (Runs(mb)) Invoke(mb, "Update");
			keysUp.Clear();
			foreach (Routine r in routines.ToArray())
				if (r.resumeFrame <= frame && routines.Contains(r)) Step(r);
			frame++;
			DestroyDue();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null && !go.keep) DestroyTree(go);
				Build(level);
			}
		}

		internal static void Step(Routine r)
		{
			if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); return; }
			bool more;
			try { more = r.it.MoveNext(); }
			catch (Exception e) { Error(r.owner.GetType().Name + " coroutine", e); more = false; }
			if (!more) { routines.Remove(r); return; }
			int frames = 1;
			// Time advances a fixed 0.02 seconds per frame, so a wait becomes a count of frames,
			// at least 1. For example, 0.5 seconds gives 0.5 / 0.02 - 0.0001 = 24.9999, rounded up
			// to 25 frames.
			if (r.it.Current is WaitForSeconds w) frames = Math.Max(1, (int)Math.Ceiling(w.seconds / FrameTime - 0.0001));
			r.resumeFrame = frame + frames;
		}

		static void DestroyDue()
		{
			Object[] due = destroyQueue.ToArray();
			destroyQueue.Clear();
			foreach (Object o in due)
			{
				if (o is GameObject go) DestroyTree(go);
				else if (o is Component c && !c.destroyed)
				{
					c.destroyed = true;
					c.go.components.Remove(c);
				}
			}
		}

		internal static void DestroyTree(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent = null;
			objects.Remove(go);
			awakeQueue.RemoveAll(mb => mb.go == go);
			routines.RemoveAll(r => r.owner.go == go);
		}

		internal static void Build(string level)
		{
			Action build;
			building = true;
			// A scene name that was never registered builds nothing but is still reported as
			// loaded, unlike Unity, which logs an error and loads nothing.
			try { if (scenes.TryGetValue(level, out build)) build(); }
			finally { building = false; }
			EngineHost.Report("scene loaded: " + level);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = string.Empty;
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Empty: the scripts only name this namespace.</summary>
	public static class SceneManager { }
}
