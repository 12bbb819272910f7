// Stands in for the Unity player: the frame loop (Awake/OnEnable/Start/Update/coroutines/
// FixedUpdate/LateUpdate/destroys), Time, Input, the on-screen keyboard, coroutines, scene loading,
// and Host, the console host's and the tests' handle on the player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		public static void Reset(string persistentDataPath)
		{
			Directory.CreateDirectory(persistentDataPath);
			Application.persistentDataPath = persistentDataPath;
			foreach (var r in Engine.roots.ToArray()) Engine.DestroyNow(r);
			DropDeadHandlers();
			Engine.roots.Clear();
			Engine.coroutines.Clear();
			Engine.pendingDestroys.Clear();
			Engine.pendingLoads.Clear();
			Engine.scenes.Clear();
			Physics2D.contacts.Clear();
			Resources.cache.Clear();
			Time.Reset();
			Random.InitState(0);
			Input.Reset();
			TouchScreenKeyboard.current = null;
			RenderTexture.active = null;
			Screen.SetSize(640, 1136);
			PlayerPrefs.Load(persistentDataPath);
		}

		// a new process starts with no handlers: static events of the game drop those of destroyed objects
		static void DropDeadHandlers()
		{
			var engine = typeof(Object).Assembly;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
				if (asm == engine || asm.GetReferencedAssemblies().Any(a => a.Name == engine.GetName().Name))
					foreach (var t in asm.GetTypes())
						foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsInitOnly && !t.ContainsGenericParameters && f.GetValue(null) is Delegate d)
								f.SetValue(null, d.GetInvocationList().Where(h => !(h.Target is Object o && o.destroyed)).Aggregate((Delegate)null, Delegate.Combine));
		}

		public static void RegisterScene(int buildIndex, Action build) => Engine.scenes[buildIndex] = build;
		public static void LoadScene(int buildIndex) => SceneManager.LoadScene(buildIndex);

		public static void Step()
		{
			Engine.inFrame = true;
			Time.Advance();
			Input.BeginFrame();
			var list = Engine.Behaviours();
			// as in Unity, what a Start makes or enables gets its own Start before any Update
			while (list.Any(mb => mb.enableSent && !mb.started && !mb.destroyed))
			{
				foreach (var mb in list)
					if (mb.enableSent && !mb.started && !mb.destroyed) { mb.started = true; Engine.Call(mb, "Start"); }
				list = Engine.Behaviours();
			}
			try { UICamera.Dispatch(); } catch (Exception e) { Engine.LogException(e); }
			Engine.CallAll(list, "Update");
			Engine.RunCoroutines();
			// FixedUpdate runs once per frame here, after Update and coroutines, and only when
			// scaled time moves; Unity runs it before Update, zero or more times per frame in
			// fixedDeltaTime steps.
			if (Time.deltaTime > 0)
			{
				Engine.CallAll(list, "FixedUpdate");
				Physics2D.Contacts();
			}
			Engine.CallAll(list, "LateUpdate");
			Engine.EndOfFrame();
			Engine.inFrame = false;
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds * 60 - 0.001); n > 0; n--) Step();
		}

		public static void Touch(float x, float y) { Input.fingerDown = true; Input.fingerPos = new Vector2(x, y); }
		public static void Move(float x, float y) => Input.fingerPos = new Vector2(x, y);
		public static void Release() => Input.fingerDown = false;

		public static void Click(GameObject go) => UICamera.Click(go);

		public static void Key(KeyCode key) => Input.pendingKeys.Add(key);

		public static void SetKeyboardText(string text) { if (TouchScreenKeyboard.current != null) TouchScreenKeyboard.current.text = text; }
		public static void CloseKeyboard()
		{
			if (TouchScreenKeyboard.current != null) TouchScreenKeyboard.current.active = false;
			TouchScreenKeyboard.current = null;
		}

		public static void ApplicationPause(bool paused)
		{
			var list = Engine.Behaviours().Where(mb => mb.awoken).ToList();
			if (!paused) Engine.CallAll(list, "OnApplicationPause", false, true);
			Engine.CallAll(list, "OnApplicationFocus", !paused, true);
			if (paused) Engine.CallAll(list, "OnApplicationPause", true, true);
		}

		public static void Save() => PlayerPrefs.Save();
	}

	internal static class Engine
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
		internal static readonly List<(int index, LoadSceneMode mode, AsyncOperation op)> pendingLoads = new List<(int, LoadSceneMode, AsyncOperation)>();
		internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static bool inFrame;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static List<MonoBehaviour> Behaviours() =>
			roots.ToArray().SelectMany(r => r.Tree(false)).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		internal static void LogException(Exception e)
		{
			if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
			var at = e.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => !l.StartsWith("at System."));
			Debug.LogError($"{e.GetType().Name}: {e.Message} {at}");
		}

		static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		internal static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			var m = Find(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (Exception e) { LogException(e); }
			return true;
		}

		internal static void CallAll(List<MonoBehaviour> list, string name, object arg = null, bool all = false)
		{
			foreach (var mb in list)
				if (all ? !mb.destroyed && mb.gameObject.activeInHierarchy : mb.enableSent && mb.started) Call(mb, name, arg);
		}

		internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (var g in targets.ToList())
				if (g.activeInHierarchy)
					foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
						found |= Call(mb, name, value);
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {name} has no receiver!");
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Blank.Wire(mb);
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.enableSent && mb.gameObject.activeInHierarchy) SetEnabledState(mb, true);
		}

		internal static void SetEnabledState(MonoBehaviour mb, bool on)
		{
			if (mb.enableSent == on) return;
			mb.enableSent = on;
			Call(mb, on ? "OnEnable" : "OnDisable");
		}

		internal static void ActiveChanged(GameObject g, bool was)
		{
			if (g.activeInHierarchy != was) SetActiveTree(g, !was);
		}

		static void SetActiveTree(GameObject g, bool on)
		{
			foreach (var c in g.components.ToList())
			{
				if (g.activeInHierarchy != on) return;
				if (on) Wake(c);
				else if (c is MonoBehaviour mb)
				{
					SetEnabledState(mb, false);
					foreach (var co in coroutines) if (co.owner == mb) co.done = true;
				}
			}
			foreach (var child in g.transform.children.ToList())
				if (child.gameObject.activeSelf && g.activeInHierarchy == on) SetActiveTree(child.gameObject, on);
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (var c in g.components.ToList()) Kill(c);
				g.destroyed = true;
				foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				else roots.Remove(g);
			}
			else if (o is Component c && !(c is Transform))
			{
				Kill(c);
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void Kill(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				SetEnabledState(mb, false);
				if (mb.awoken) Call(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		internal static void Advance(Coroutine c)
		{
			c.frame = Time.frameCount;
			while (c.stack.Count > 0)
			{
				var top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); break; }
				if (!more) { c.stack.Pop(); continue; }
				if (top.Current is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.wait = top.Current;
				if (c.wait is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
				return;
			}
			c.done = true;
		}

		internal static void RunCoroutines()
		{
			foreach (var c in coroutines.ToList())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
				bool ready = c.wait switch
				{
					WaitForSeconds _ => Time.time >= c.resumeAt,
					AsyncOperation op => op.isDone,
					_ => true
				};
				if (ready && c.frame < Time.frameCount) Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void EndOfFrame()
		{
			List<(Object obj, float at)> due;
			while ((due = pendingDestroys.Where(p => p.at <= Time.time).ToList()).Count > 0)
			{
				pendingDestroys.RemoveAll(due.Contains);
				foreach (var p in due) DestroyNow(p.obj);
			}
			while (pendingLoads.Count > 0)
			{
				var load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				try { LoadNow(load.index, load.mode); } catch (Exception e) { LogException(e); }
				load.op.isDone = true;
			}
		}

		internal static void LoadNow(int index, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
				foreach (var r in roots.ToArray()) if (!r.keep) DestroyNow(r);
			scenes[index]();
		}

		internal static RectTransform ReplaceTransform(GameObject go, RectTransform rt)
		{
			var old = go.transform;
			rt.localPosition = old.localPosition;
			rt.localRotation = old.localRotation;
			rt.localScale = old.localScale;
			rt.parentTransform = old.parentTransform;
			if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
			rt.children.AddRange(old.children);
			foreach (var c in rt.children) c.parentTransform = rt;
			go.components[0] = rt;
			go.transform = rt;
			return rt;
		}

		internal static Object Clone(Object original, Transform parent, Vector3? position = null, Quaternion? rotation = null)
		{
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			var root = CloneTree(src, map);
			foreach (var pair in map)
				if (pair.Key is Component from) Blank.CopyFields(from, (Component)pair.Value, map);
			foreach (var g in map.Values.OfType<GameObject>()) g.isAsset = false;
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position ?? src.transform.position;
			root.transform.localRotation = rotation ?? src.transform.rotation;
			root.transform.SetParent(parent, true, false);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var g = GameObject.Asset(src.name);
			g.activeSelf = src.activeSelf;
			map[src] = g;
			if (src.transform is RectTransform) ReplaceTransform(g, new RectTransform { gameObject = g });
			map[src.transform] = g.transform;
			foreach (var c in src.components.Skip(1))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = g;
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in src.transform.children)
				CloneTree(child.gameObject, map).transform.SetParent(g.transform, false);
			return g;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public class WWW
	{
		public readonly byte[] bytes;
		public readonly string error;
		public WWW(string url)
		{
			var path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (File.Exists(path)) bytes = File.ReadAllBytes(path);
			else { bytes = new byte[0]; error = "cannot open " + url; }
		}
		public void Dispose() { }
		public int bytesDownloaded => bytes.Length;
		public Texture2D texture => bytes.Length >= 24
			? new Texture2D(bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19], bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23])
			: new Texture2D(8, 8);
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; }
		public static float fixedDeltaTime { get; set; }

		internal static void Reset()
		{
			time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0;
			frameCount = 0;
			timeScale = 1;
			fixedDeltaTime = 0.02f;
		}

		internal static void Advance()
		{
			frameCount++;
			// Every frame lasts exactly 1/60 s here, so realtimeSinceStartup and time follow the
			// frame count, unlike Unity, which measures real elapsed time; with timeScale 0.5 a
			// frame adds 1/120 s to time.
			unscaledDeltaTime = 1 / 60f;
			realtimeSinceStartup += unscaledDeltaTime;
			deltaTime = unscaledDeltaTime * timeScale;
			time += deltaTime;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static bool fingerDown;
		internal static Vector2 fingerPos;
		internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool wasDown;
		static Vector2 lastPos;

		/// <summary>
		/// At most one touch exists here, built from the host's single finger, while Unity reports
		/// every finger on the screen.
		/// </summary>
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static Vector3 mousePosition => lastPos;
		public static bool GetMouseButton(int button) => button == 0 && touchCount > 0 && touches[0].phase != TouchPhase.Ended;
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		/// <summary>
		/// Same as GetKey here, unlike Unity, where GetKeyDown is true only on the frame a key goes
		/// down; a host key lasts one frame, so both read alike.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

		internal static void Reset()
		{
			fingerDown = wasDown = false;
			pendingKeys.Clear();
			keys.Clear();
			touches = new Touch[0];
		}

		internal static void BeginFrame()
		{
			keys.Clear();
			keys.UnionWith(pendingKeys);
			pendingKeys.Clear();
			if (fingerDown || wasDown)
			{
				var phase = !fingerDown ? TouchPhase.Ended : !wasDown ? TouchPhase.Began : fingerPos != lastPos ? TouchPhase.Moved : TouchPhase.Stationary;
				touches = new[] { new Touch { position = fingerPos, phase = phase } };
			}
			else touches = new Touch[0];
			wasDown = fingerDown;
			lastPos = fingerPos;
		}
	}

	public enum TouchScreenKeyboardType { ASCIICapable }

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;
		public static bool hideInput;
		public string text;
		public bool active;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure)
		{
			Debug.Log("Keyboard opened");
			return current = new TouchScreenKeyboard { text = text, active = true };
		}
	}

	public static partial class Application
	{
		public static void LoadLevel(int index) => SceneManager.LoadScene(index);

		public static void CaptureScreenshot(string path)
		{
			// Writes a fresh texture of screen size, not the rendered frame as Unity does.
			File.WriteAllBytes(path, new Texture2D(Screen.width, Screen.height).EncodeToPNG());
			Debug.Log("Screenshot " + path);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static void LoadScene(int index, LoadSceneMode mode = LoadSceneMode.Single)
		{
			// Outside a frame the scene loads at once here, while Unity always finishes the load
			// on a later frame.
			if (Engine.inFrame) Engine.pendingLoads.Add((index, mode, new AsyncOperation()));
			else Engine.LoadNow(index, mode);
		}

		public static AsyncOperation LoadSceneAsync(int index, LoadSceneMode mode = LoadSceneMode.Single)
		{
			// The load runs whole at the end of the current frame, or of the next Step when called
			// outside one, unlike Unity, which loads in the background over several frames.
			var op = new AsyncOperation();
			Engine.pendingLoads.Add((index, mode, op));
			return op;
		}
	}
}
