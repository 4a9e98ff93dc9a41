// Stand-in for the Unity engine's runtime: the frame loop (Awake, OnEnable, Start, Update, LateUpdate, OnGUI,
// coroutines, end-of-frame Destroy), scene loading through a host-supplied builder, and the static services the
// scripts call (Application, SceneManager, Time, Screen, Debug, Input, PlayerPrefs, Resources). Plain .NET, no
// rendering: what the engine would show or play is printed to Engine.Out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<Coroutine> running = new List<Coroutine>();
		static readonly List<(Object obj, float at)> toDestroy = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> magic = new Dictionary<(Type, string), MethodInfo>();
		static int order, suspended;
		static string pendingScene;

		/// <summary>Where logs, sounds, scene loads and opened URLs are printed.</summary>
		public static TextWriter Out = Console.Out;
		/// <summary>The host builds the named scene's objects; it answers false for a scene it has no builder for.</summary>
		public static Func<string, bool> SceneBuilder;
		/// <summary>Exceptions thrown by scripts; the engine logs them and goes on, as Unity does.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static string ActiveScene { get; private set; } = "";

		internal static int NextOrder() => ++order;
		internal static void Register(GameObject g) => all.Add(g);
		public static List<GameObject> Objects => all.Where(g => !g.destroyed).ToList();
		public static void Print(string kind, object text) => Out.WriteLine(kind + ": " + text);
		/// <summary>Every line the scripts logged.</summary>
		public static readonly List<string> Logs = new List<string>();
		internal static void Log(string kind, object text)
		{
			Logs.Add(kind + ": " + text);
			Print(kind, text);
		}

		/// <summary>Holds back Awake/OnEnable while a scene or a copy is being put together, as Unity
		/// deserializes a whole scene before it wakes its scripts.</summary>
		public static void Build(Action build)
		{
			suspended++;
			try { build(); }
			finally { suspended--; }
			if (suspended == 0) foreach (GameObject g in Objects.Where(o => o.transform.parent == null)) Refresh(g);
		}

		internal static void Refresh(GameObject g)
		{
			if (suspended > 0 || g.destroyed) return;
			bool live = g.activeInHierarchy;
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
			{
				if (mb.destroyed) continue;
				if (live && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
				bool on = live && mb.enabled && !mb.destroyed;
				if (on && !mb.enableSent) { mb.enableSent = true; Call(mb, "OnEnable"); }
				else if (!on && mb.enableSent)
				{
					mb.enableSent = false;
					Call(mb, "OnDisable");
					if (!live) mb.StopAllCoroutines();
				}
			}
			foreach (Transform child in g.transform.children.ToList()) Refresh(child.gameObject);
		}

		static MethodInfo Magic(Type t, string name)
		{
			if (!magic.TryGetValue((t, name), out MethodInfo m))
			{
				for (Type k = t; k != null && m == null && k != typeof(MonoBehaviour); k = k.BaseType)
					m = k.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				magic[(t, name)] = m;
			}
			return m;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Magic(mb.GetType(), name);
			if (m == null) return;
			try
			{
				if (m.Invoke(mb, null) is IEnumerator routine) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Fail(e.InnerException); }
		}

		internal static void Fail(Exception e)
		{
			Errors.Add(e);
			Print("error", e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}

		/// <summary>The method a message of that name reaches: one taking the value when it fits, else one taking none.</summary>
		internal static MethodInfo FindMessage(Type t, string name, object value)
		{
			for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
			{
				var ms = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToList();
				MethodInfo one = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
				MethodInfo none = ms.FirstOrDefault(m => m.GetParameters().Length == 0);
				if (value != null && one != null) return one;
				if (none != null) return none;
				if (one != null) return one;
			}
			return null;
		}

		// ---- the frame loop ----

		/// <summary>Runs one frame.</summary>
		public static void Tick()
		{
			// Time moves by the fixed deltaTime on each Tick, where Unity measures the real length
			// of each frame; FixedUpdate is never called here, while Unity calls it on its own
			// fixed step.
			Time.frameCount++;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live.Where(b => !b.started).ToList())
			{
				if (!mb.isActiveAndEnabled || mb.destroyed) continue;
				mb.started = true;
				Call(mb, "Start");
			}
			foreach (MonoBehaviour mb in live) if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "Update");
			ResumeCoroutines(false);
			foreach (MonoBehaviour mb in live) if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "LateUpdate");
			// OnGUI runs once per frame here, where Unity calls it once for each GUI event, often
			// several times a frame.
			foreach (MonoBehaviour mb in live) if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "OnGUI");
			ResumeCoroutines(true);
			foreach (var d in toDestroy.Where(d => d.at <= Time.time).ToList())
			{
				toDestroy.Remove(d);
				DestroyNow(d.obj);
			}
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadSceneNow(name);
			}
			Input.EndFrame();
		}

		static List<MonoBehaviour> Behaviours() =>
			Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed && b.enabled).ToList();

		// ---- scenes ----

		public static void LoadScene(string name) => pendingScene = name;

		/// <summary>Drops the active scene's objects and has the host build the named one.</summary>
		public static void LoadSceneNow(string name)
		{
			foreach (GameObject g in Objects.Where(o => o.transform.parent == null && !o.keep)) DestroyNow(g);
			running.Clear();
			toDestroy.Clear();
			ActiveScene = name;
			Print("scene", name);
			bool built = false;
			Build(() => built = SceneBuilder != null && SceneBuilder(name));
			// A scene with no builder still replaces the old one here, as an empty scene, where
			// Unity logs an error and keeps the current scene.
			if (!built) Print("scene", name + " is not in this code: it loads as an empty scene");
		}

		internal static void Keep(Object o)
		{
			GameObject g = o is GameObject go ? go : ((Component)o).gameObject;
			g.transform.root.gameObject.keep = true;
		}

		// ---- destroy and copy ----

		internal static void Destroy(Object o, float delay)
		{
			if (o) toDestroy.Add((o, Time.time + delay));
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (Component c in g.components.ToList()) Unhook(c);
				g.destroyed = true;
				g.transform.parent?.children.Remove(g.transform);
				all.Remove(g);
			}
			else if (o is Component c)
			{
				Unhook(c);
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void Unhook(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable"); }
				if (mb.awoken) Call(mb, "OnDestroy");
				mb.StopAllCoroutines();
			}
			c.destroyed = true;
		}

		/// <summary>Deep copy of an object with its children and components, named "(Clone)"; references that
		/// point inside the original point at the copy.</summary>
		internal static Object Instantiate(Object original)
		{
			GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Build(() =>
			{
				copy = Copy(source, null, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = source.transform.position;
				copy.transform.localRotation = source.transform.rotation;
				foreach (var pair in map) if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			});
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { active = source.active, tag = source.tag, layer = source.layer };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
			{
				Component clone = c.Clone();
				copy.Attach(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform.children.ToList()) Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					// Events are not copied, as Unity does not serialize them.
					if (v is Delegate) f.SetValue(c, null);
					else if (v is Object u && map.TryGetValue(u, out Object mapped)) f.SetValue(c, mapped);
					else if (v is Array arr && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
					{
						Array a = (Array)arr.Clone();
						for (int i = 0; i < a.Length; i++) if (a.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) a.SetValue(m, i);
						f.SetValue(c, a);
					}
					else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
					{
						IList l = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) l.Add(e is Object o && map.TryGetValue(o, out Object m) ? m : e);
						f.SetValue(c, l);
					}
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			owner.coroutines.Add(c);
			Step(c);
			if (!c.done) running.Add(c);
			return c;
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in running.ToList())
			{
				if (c.done || c.stopped || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { running.Remove(c); continue; }
				if (c.Ready(endOfFrame)) Step(c);
				if (c.done) running.Remove(c);
			}
		}

		static void Step(Coroutine c)
		{
			while (!c.stopped && c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Fail(e); c.stack.Clear(); break; }
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.Wait(y);
				return;
			}
			c.done = true;
			c.owner.coroutines.Remove(c);
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done, stopped;
		object waitFor;
		float until;
		int frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		internal void Wait(object y)
		{
			waitFor = y;
			frame = Time.frameCount;
			if (y is WaitForSeconds w) until = Time.time + w.seconds;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (waitFor is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (frame == Time.frameCount) return false;
			if (waitFor is WaitForSeconds) return Time.time >= until - 1e-4f;
			if (waitFor is Coroutine other) return other.done || other.stopped;
			if (waitFor is WWW www) return www.isDone;
			return true;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public static class Time
	{
		/// <summary>Each frame lasts this long.</summary>
		public static float deltaTime = 1f / 30f;
		public static float time;
		public static int frameCount;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 here, where Unity reports the real screen or window size.
		/// </summary>
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Log("log", message);
		public static void LogWarning(object message) => Engine.Log("warning", message);
		public static void LogError(object message) => Engine.Log("error", message);
		public static void LogException(Exception e) => Engine.Fail(e);
	}

	public static class Application
	{
		/// <summary>
		/// A relative path here, where Unity gives an absolute path to the build's streaming assets
		/// folder; persistentDataPath likewise sits under the system temp folder rather than a
		/// per-app data folder.
		/// </summary>
		public static string streamingAssetsPath = "StreamingAssets";
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "persistent");
		/// <summary>Every URL the scripts opened, in order.</summary>
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;

		public static void LoadLevel(string name) => Engine.LoadScene(name);
		/// <summary>
		/// Only sets QuitRequested and prints here, where Unity closes the player; OpenURL below
		/// records and prints the URL instead of opening it.
		/// </summary>
		public static void Quit()
		{
			QuitRequested = true;
			Engine.Print("app", "quit");
		}
		public static void OpenURL(string url)
		{
			OpenedUrls.Add(url);
			Engine.Print("url", url);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		/// <summary>
		/// Kept in a key=value text file under persistentDataPath, where Unity uses the platform's
		/// own store, such as the registry, a plist or shared preferences.
		/// </summary>
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int eq = line.IndexOf('=');
							if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
				}
				return values;
			}
		}

		/// <summary>Forgets what was read, so the next call reads the file again (a restart of the app).</summary>
		public static void Reload() => values = null;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value.ToString();
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Resources
	{
		/// <summary>What the host registered under each path.</summary>
		public static readonly Dictionary<string, Object> Registered = new Dictionary<string, Object>();
		/// <summary>
		/// Finds only what the host put in Registered, where Unity loads assets from the project's
		/// Resources folders; an unknown path gives null in both.
		/// </summary>
		public static Object Load(string path) => Registered.TryGetValue(path, out Object o) ? o : null;
		public static Object Load(string path, Type type) => Load(path) is Object o && type.IsInstanceOfType(o) ? o : null;
		/// <summary>
		/// Does nothing here, where Unity unloads unreferenced assets and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	/// <summary>Pointer input, fed by the host: one finger, which the mouse follows as on a touch screen.</summary>
	public static class Input
	{
		static Touch[] current = new Touch[0];
		static bool held, down, up;
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;

		public static int touchCount => current.Length;
		public static Touch[] touches => (Touch[])current.Clone();
		public static Touch GetTouch(int index) => current[index];
		/// <summary>
		/// Only button 0 exists here, so the right and middle buttons always read false, unlike
		/// Unity.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && (held || down);
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;

		/// <summary>Sets the touches for the next frame; the mouse takes the first one's place and phase.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			current = touches;
			if (touches.Length == 0) return;
			Touch t = touches[0];
			mousePosition = new Vector3(t.position.x, t.position.y, 0);
			down = t.phase == TouchPhase.Began;
			up = t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled;
			held = !up;
		}

		internal static void EndFrame()
		{
			current = current.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
				.Select(t => { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; return t; }).ToArray();
			down = up = false;
			held = current.Length > 0;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
	}
}

namespace UnityEngine.UI
{
	/// <summary>Two scripts import this namespace and use none of it; one type makes it exist.</summary>
	public class Text : Behaviour { }
}
