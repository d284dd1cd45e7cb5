// Stand-in for the Unity engine: the player loop (lifecycle by reflection, coroutines, invokes,
// destruction, Instantiate) and scene loading through builders the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static partial class Engine
	{
		internal class Invocation { public string method; public float at, repeat; }
		internal class SceneRecord { public int handle, buildIndex; public string name; }

		public const int DontDestroyHandle = -1;
		static readonly List<GameObject> all = new List<GameObject>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		internal static readonly List<SceneRecord> scenes = new List<SceneRecord>();
		static readonly List<(string name, LoadSceneMode mode, AsyncOperation op)> pendingLoads = new List<(string, LoadSceneMode, AsyncOperation)>();
		static int nextHandle = 1, building, frame;
		internal static int ActiveHandle = 1;

		/// <summary>Scene builders by scene name, registered by the host: each builds what the scene holds.</summary>
		public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
		public static event Action FixedStep, PreUpdate;

		internal static int NewObjectHandle { get { return building != 0 ? building : ActiveHandle; } }

		static bool Live(GameObject g) { var h = g.transform.root.gameObject.sceneHandle; return h != 0 && !g.destroyed && scenes.Any(s => s.handle == h); }
		public static IEnumerable<GameObject> SceneObjects() { return all.Where(Live).ToList(); }
		internal static void Register(GameObject g) { all.Add(g); }

		/// <summary>Clears every object, scene, routine and clock, and opens an empty scene.</summary>
		public static void Reset()
		{
			foreach (var g in all.ToList()) if (g.transform.parent == null && g.sceneHandle != 0) DestroyNow(g);
			routines.Clear(); destroyQueue.Clear(); scenes.Clear(); pendingLoads.Clear();
			scenes.Add(new SceneRecord { handle = DontDestroyHandle, name = "DontDestroyOnLoad", buildIndex = -1 });
			scenes.Add(new SceneRecord { handle = nextHandle, name = "Untitled", buildIndex = -1 });
			ActiveHandle = nextHandle++;
			building = 0; frame = 0;
			Time.ResetClock();
			Input.ResetAll();
		}
		static Engine() { Reset(); }

		// ---- reflection calls ----
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static MethodInfo FindMethod(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var m)) return m;
			for (var bt = t; bt != null && m == null; bt = bt.BaseType)
				m = bt.GetMethods(Any).Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(t, name)] = m;
		}
		internal static bool Call(Object o, string name) { return Invoke(o, FindMethod(o.GetType(), name), null, false, out _); }
		static bool Invoke(Object o, MethodInfo m, object arg, bool hasArg, out object result)
		{
			result = null;
			if (m == null) return false;
			var ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { hasArg ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { result = m.Invoke(o, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			if (result is IEnumerator r && o is MonoBehaviour mb) StartCoroutine(mb, r);
			return true;
		}
		internal static void SendMessage(GameObject g, string method, object value, bool hasValue, SendMessageOptions o)
		{
			bool found = false;
			foreach (var c in g.components.ToList())
				if (c is MonoBehaviour && !c.destroyed)
				{
					var m = FindMethod(c.GetType(), method);
					if (m != null) found |= Invoke(c, m, value, hasValue, out _);
				}
			if (!found && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// ---- lifecycle ----
		static void Wake(Component c)
		{
			if (c.destroyed || c.awoken) return;
			c.awoken = true;
			Call(c, "Awake");
			if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
		}
		internal static void ComponentAdded(Component c)
		{
			if (building == 0 && Live(c.gameObject) && c.gameObject.activeInHierarchy) Wake(c);
		}
		internal static void Activate(GameObject g)
		{
			if (building != 0 || !Live(g)) return;
			foreach (var o in g.transform.Walk(false).ToList())
				foreach (var c in o.components.ToList())
				{
					if (!o.activeInHierarchy) break;
					if (!c.awoken) Wake(c);
					else if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
				}
		}
		internal static void Deactivate(GameObject g)
		{
			if (!Live(g)) return;
			foreach (var o in g.transform.Walk(false).ToList())
				foreach (var c in o.components.ToList())
				{
					if (c is Behaviour b && b.enabled && c.awoken) Call(c, "OnDisable");
					if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				}
		}
		internal static void QueueDestroy(Object o, float t) { destroyQueue.Add((o, Time.time + t)); }
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				bool active = g.activeInHierarchy && Live(g);
				foreach (var ch in g.transform.children.ToList()) DestroyNow(ch.gameObject);
				foreach (var c in g.components.ToList()) DestroyComponent(c, active);
				g.transform.parent?.children.Remove(g.transform);
				g.destroyed = true;
				all.Remove(g);
			}
			else if (o is Transform t) DestroyNow(t.gameObject);
			else if (o is Component c) { DestroyComponent(c, c.gameObject.activeInHierarchy && Live(c.gameObject)); c.gameObject.components.Remove(c); }
			else o.destroyed = true;
		}
		static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c.awoken)
			{
				if (active && c is Behaviour b && b.enabled) Call(c, "OnDisable");
				Call(c, "OnDestroy");
			}
			if (c is MonoBehaviour mb) mb.StopAllCoroutines();
			c.destroyed = true;
		}

		static List<Behaviour> Running()
		{
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().Where(b => !b.destroyed && b.awoken).ToList();
		}
		static void Each(string message)
		{
			foreach (var b in Running()) if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && (b.started || message == "Start")) Call(b, message);
		}

		/// <summary>Builds a prefab: it takes no part in the loop, and Instantiate copies it.</summary>
		public static GameObject Prefab(string name, Action<GameObject> fill)
		{
			int was = building;
			building = int.MinValue;
			try { var g = new GameObject(name); fill(g); g.sceneHandle = 0; return g; }
			finally { building = was; }
		}

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Step()
		{
			frame++;
			Time.Advance();
			Input.BeginFrame();
			LoadPending();
			RunStarts();
			Time.fixedAccum += Time.deltaTime;
			while (Time.fixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
			{
				Time.fixedAccum -= Time.fixedDeltaTime;
				Each("FixedUpdate");
				FixedStep?.Invoke();
			}
			PreUpdate?.Invoke();
			Each("Update");
			RunInvokes();
			RunRoutines(false);
			Each("LateUpdate");
			RunRoutines(true);
			foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList()) { destroyQueue.Remove(d); DestroyNow(d.obj); }
			Input.EndFrame();
		}
		static void RunStarts()
		{
			foreach (var b in Running())
				if (!b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
		}
		static void RunInvokes()
		{
			foreach (var mb in Running().OfType<MonoBehaviour>())
				foreach (var i in mb.invokes.ToList())
					if (i.at <= Time.time && mb.invokes.Contains(i))
					{
						if (i.repeat > 0) i.at += i.repeat; else mb.invokes.Remove(i);
						if (!mb.destroyed) Call(mb, i.method);
					}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator r)
		{
			var c = new Coroutine { owner = owner, routine = r };
			// A null routine here gives a Coroutine already marked done; Unity's
			// MonoBehaviour.StartCoroutine throws NullReferenceException for a null routine.
			if (r == null) { c.done = true; return c; }
			// Logs the same error as Unity, but returns a Coroutine marked done, where Unity
			// returns null.
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			c.stack.Push(r);
			owner.coroutines.Add(c);
			routines.Add(c);
			Advance(c);
			return c;
		}
		class Wait { public float until = -1; public int frame; public bool endOfFrame; public Func<bool> ready; }
		static void Advance(Coroutine c)
		{
			while (!c.stopped && !c.owner.destroyed)
			{
				var top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; c.stack.Clear(); }
				if (!more)
				{
					if (c.stack.Count > 0) c.stack.Pop();
					if (c.stack.Count == 0) break;
					continue;
				}
				var cur = top.Current;
				// Every yielded value not matched below, null included, resumes after Update on
				// the next frame; Unity resumes WaitForFixedUpdate after the next fixed step
				// instead.
				var w = new Wait { frame = frame + 1 };
				if (cur is WaitForSeconds s) w.until = Time.time + s.seconds;
				else if (cur is WaitForEndOfFrame) { w.endOfFrame = true; w.frame = frame; }
				else if (cur is Coroutine other) w.ready = () => other.done || other.stopped;
				else if (cur is AsyncOperation op) w.ready = () => op.isDone;
				else if (cur is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitingOn = w;
				return;
			}
			c.done = true;
			c.owner.coroutines.Remove(c);
			routines.Remove(c);
		}
		static void RunRoutines(bool endOfFrame)
		{
			foreach (var c in routines.ToList())
			{
				if (c.stopped || c.owner.destroyed) { c.owner.coroutines.Remove(c); routines.Remove(c); continue; }
				var w = (Wait)c.waitingOn;
				if (w.endOfFrame != endOfFrame || frame < w.frame) continue;
				if (w.until >= 0 && Time.time < w.until) continue;
				if (w.ready != null && !w.ready()) continue;
				Advance(c);
			}
		}

		// ---- scenes ----
		internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			pendingLoads.Add((name, mode, op));
			return op;
		}
		static void LoadPending()
		{
			foreach (var p in pendingLoads.ToList())
			{
				pendingLoads.Remove(p);
				LoadNow(p.name, p.mode);
				p.op.progress = 1f;
				p.op.isDone = true;
			}
		}
		/// <summary>Loads a scene at once: the builder registered under that name builds it.</summary>
		public static void LoadNow(string name, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (!SceneBuilders.TryGetValue(name, out var builder))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			if (mode == LoadSceneMode.Single)
			{
				foreach (var g in all.ToList()) if (g.transform.parent == null && g.sceneHandle != DontDestroyHandle && g.sceneHandle != 0) DestroyNow(g);
				scenes.RemoveAll(s => s.handle != DontDestroyHandle);
			}
			// The build index is the scene's place among the SceneBuilders keys, not a position in
			// build settings as in Unity.
			var rec = new SceneRecord { handle = nextHandle++, name = name, buildIndex = SceneBuilders.Keys.ToList().IndexOf(name) };
			scenes.Add(rec);
			if (mode == LoadSceneMode.Single) { ActiveHandle = rec.handle; Time.timeSinceLevelLoadStart = Time.time; }
			building = rec.handle;
			try { builder(); }
			finally { building = 0; }
			foreach (var g in all.ToList()) if (g.transform.parent == null && (g.sceneHandle == rec.handle || g.sceneHandle == DontDestroyHandle && g.components.Any(c => !c.awoken)) && g.activeSelf) Activate(g);
			var scene = new Scene(rec.handle);
			SceneManager.RaiseLoaded(scene, mode);
			foreach (var b in Running().OfType<MonoBehaviour>()) { var m = FindMethod(b.GetType(), "OnLevelWasLoaded"); if (m != null) Invoke(b, m, rec.buildIndex, true, out _); }
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				map[original] = copy;
				CopyFields(original, copy, map);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject root = CloneTree(src, map);
			foreach (var kv in map.ToList()) if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
			root.name = src.name + "(Clone)";
			root.sceneHandle = NewObjectHandle;
			if (parent != null) { root.transform.parentField = parent; parent.children.Add(root.transform); }
			if (pos.HasValue) root.transform.position = pos.Value;
			if (rot.HasValue) root.transform.rotation = rot.Value;
			if (root.activeInHierarchy) Activate(root);
			return (Object)map[original];
		}
		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var g = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
			g.activeSelfField = src.activeSelfField; g.tag = src.tag; g.layer = src.layer;
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (var c in src.components.Skip(1))
			{
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				g.AddInternal(nc);
				map[c] = nc;
			}
			foreach (var ch in src.transform.children)
			{
				var cg = CloneTree(ch.gameObject, map);
				cg.transform.parentField = g.transform;
				g.transform.children.Add(cg.transform);
			}
			return g;
		}
		static bool IsEngineType(Type t) { return t.Assembly == typeof(Engine).Assembly; }
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Any))
				{
					if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
					bool engine = IsEngineType(t);
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					var v = f.GetValue(src);
					if (!engine && v != null && !(v is Object) && !v.GetType().IsValueType && !(v is string) && !(v is Array) && !IsList(v) && !v.GetType().IsSerializable) continue;
					f.SetValue(dst, Remap(v, map));
				}
		}
		static bool IsList(object v) { return v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>); }
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
			if (map.TryGetValue(v, out var m)) return m;
			if (v is Object) return v;
			if (v is Array a)
			{
				var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && IsList(v))
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				map[v] = nl;
				foreach (var e in l) nl.Add(Remap(e, map));
				return nl;
			}
			if (v is IDictionary d)
			{
				var nd = (IDictionary)Activator.CreateInstance(v.GetType());
				map[v] = nd;
				foreach (DictionaryEntry e in d) nd[e.Key] = Remap(e.Value, map);
				return nd;
			}
			if (!v.GetType().IsSerializable && !IsEngineType(v.GetType())) return v;
			var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
			map[v] = copy;
			CopyFields(v, copy, map);
			return copy;
		}

		// ---- Find ----
		internal static GameObject Find(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			bool rooted = path.StartsWith("/");
			var parts = path.Trim('/').Split('/');
			foreach (var g in SceneObjects())
			{
				if (!g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
				var t = g.transform;
				int i = parts.Length - 1;
				while (i > 0 && t.parent != null && t.parent.gameObject.name == parts[i - 1]) { t = t.parent; i--; }
				if (i == 0 && (!rooted || t.parent == null)) return g;
			}
			return null;
		}
	}

	public partial class Component { [NonSerialized] internal bool awoken; }
	public partial class Behaviour { [NonSerialized] internal bool started; }
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int handle;
		internal Scene(int h) { handle = h; }
		Engine.SceneRecord Rec { get { var h = handle; return Engine.scenes.FirstOrDefault(s => s.handle == h); } }
		public string name { get { return Rec?.name; } }
		public GameObject[] GetRootGameObjects()
		{
			var h = handle;
			return Engine.SceneObjects().Where(g => g.transform.parent == null && g.sceneHandle == h).ToArray();
		}
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		internal static void RaiseLoaded(Scene s, LoadSceneMode m) { sceneLoaded?.Invoke(s, m); }
		public static Scene GetActiveScene() { return new Scene(Engine.ActiveHandle); }
		public static Scene GetSceneByName(string name) { var r = Engine.scenes.LastOrDefault(s => s.name == name); return new Scene(r?.handle ?? 0); }
		public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single) { Engine.QueueLoad(name, mode); }
		public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single) { return Engine.QueueLoad(name, mode); }
	}
}

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
}
