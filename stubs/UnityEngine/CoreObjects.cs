// Stand-in for the Unity engine: objects, game objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 52, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public partial class Object
	{
		static int nextId;
		[NonSerialized] internal int id = ++nextId;
		[NonSerialized] internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }
		public HideFlags hideFlags;

		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (!IsNull(o)) Engine.QueueDestroy(o, t); }
		public static void DestroyImmediate(Object o) { if (!IsNull(o)) Engine.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.sceneHandle = Engine.DontDestroyHandle;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, null, null); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			var t = (original as GameObject)?.transform ?? (original as Component)?.transform;
			return (T)Engine.Clone(original, parent, worldPositionStays ? t?.position : null, worldPositionStays ? t?.rotation : null);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, null, position, rotation); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type t)
		{
			if (t == typeof(GameObject)) return Engine.SceneObjects().Where(g => g.activeInHierarchy).ToArray();
			return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => t.IsInstanceOfType(c) && !c.destroyed).ToArray();
		}
	}

	public partial class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal int sceneHandle;
		internal bool activeSelfField = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			sceneHandle = Engine.NewObjectHandle;
			bool rect = types.Any(t => t == typeof(RectTransform));
			AddInternal(rect ? new RectTransform() : new Transform());
			Engine.Register(this);
			foreach (var t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}

		internal void AddInternal(Component c) { c.gameObjectField = this; components.Add(c); }

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy { get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == activeSelfField) return;
			bool was = activeInHierarchy;
			if (was && !value) Engine.Deactivate(this);
			activeSelfField = value;
			if (!was && activeInHierarchy) Engine.Activate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			if (t == typeof(RectTransform))
			{
				if (transform is RectTransform r) return r;
				var old = transform;
				var nt = new RectTransform();
				nt.gameObjectField = this;
				nt.CopyFrom(old);
				components[0] = nt;
				return nt;
			}
			var c = (Component)Activator.CreateInstance(t, true);
			AddInternal(c);
			foreach (RequireComponent req in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed); }
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.Walk(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray(); }
		public T GetComponentInParent<T>() { return GetComponentsInParent<T>().FirstOrDefault(); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			for (var t = transform; t != null; t = t.parent) if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
			return list.ToArray();
		}

		public static GameObject Find(string path) { return Engine.Find(path); }

		public void SendMessage(string method, SendMessageOptions o = SendMessageOptions.RequireReceiver) { Engine.SendMessage(this, method, null, false, o); }
		public void SendMessage(string method, object value, SendMessageOptions o = SendMessageOptions.RequireReceiver) { Engine.SendMessage(this, method, value, true, o); }
		/// <summary>
		/// The options argument is ignored in this stub and every object in the hierarchy is sent
		/// DontRequireReceiver, so a broadcast that nothing receives reports no error, unlike
		/// Unity, where RequireReceiver reports one.
		/// </summary>
		public void BroadcastMessage(string method, SendMessageOptions o = SendMessageOptions.RequireReceiver) { foreach (var g in transform.Walk(false).ToList()) Engine.SendMessage(g, method, null, false, SendMessageOptions.DontRequireReceiver); }
		public void BroadcastMessage(string method, object value, SendMessageOptions o = SendMessageOptions.RequireReceiver) { foreach (var g in transform.Walk(false).ToList()) Engine.SendMessage(g, method, value, true, SendMessageOptions.DontRequireReceiver); }
		/// <summary>
		/// The options argument is ignored here too and every ancestor gets DontRequireReceiver,
		/// unlike Unity, which honours RequireReceiver.
		/// </summary>
		public void SendMessageUpwards(string method, object value, SendMessageOptions o = SendMessageOptions.RequireReceiver) { for (var t = transform; t != null; t = t.parent) Engine.SendMessage(t.gameObject, method, value, true, SendMessageOptions.DontRequireReceiver); }
	}

	public partial class Component : Object
	{
		[NonSerialized] internal GameObject gameObjectField;
		public GameObject gameObject { get { return gameObjectField; } }
		public Transform transform { get { return gameObjectField.transform; } }
		public override string name { get { return gameObjectField != null ? gameObjectField.name : base.name; } set { if (gameObjectField != null) gameObjectField.name = value; else base.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string t) { return gameObject.tag == t; }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string m, SendMessageOptions o = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(m, o); }
		public void SendMessage(string m, object v, SendMessageOptions o = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(m, v, o); }
		public void BroadcastMessage(string m, SendMessageOptions o = SendMessageOptions.RequireReceiver) { gameObject.BroadcastMessage(m, o); }
		public void BroadcastMessage(string m, object v, SendMessageOptions o = SendMessageOptions.RequireReceiver) { gameObject.BroadcastMessage(m, v, o); }
		public void SendMessageUpwards(string m, object v, SendMessageOptions o = SendMessageOptions.RequireReceiver) { gameObject.SendMessageUpwards(m, v, o); }
	}

	public partial class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObjectField != null && gameObjectField.activeInHierarchy && awoken) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}

	public partial class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();
		[NonSerialized] internal List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopCoroutine(Coroutine c) { if (c != null) c.stopped = true; }
		public void StopCoroutine(IEnumerator r) { foreach (var c in coroutines) if (c.routine == r) c.stopped = true; }
		public void StopAllCoroutines() { foreach (var c in coroutines) c.stopped = true; }

		public void Invoke(string method, float time) { invokes.Add(new Engine.Invocation { method = method, at = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating(string method, float time, float repeatRate) { invokes.Add(new Engine.Invocation { method = method, at = Time.time + time, repeat = repeatRate }); }
		public static void print(object message) { Debug.Log(message); }
	}

	public partial class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type t)
		{
			var o = (ScriptableObject)Activator.CreateInstance(t, true);
			Engine.Call(o, "Awake");
			Engine.Call(o, "OnEnable");
			return o;
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal IEnumerator routine;
		internal object waitingOn;
		internal bool stopped, done;
	}
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float s) { seconds = s; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public partial class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentField;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void CopyFrom(Transform o)
		{
			localPosition = o.localPosition; localRotation = o.localRotation; localScale = o.localScale;
			parentField = o.parentField; children = o.children;
			foreach (var c in children) c.parentField = this;
			if (parentField != null) parentField.children[parentField.children.IndexOf(o)] = this;
		}

		internal IEnumerable<GameObject> Walk(bool includeInactive)
		{
			if (!includeInactive && !gameObject.activeInHierarchy) yield break;
			yield return gameObject;
			foreach (var c in children.ToList()) foreach (var g in c.Walk(includeInactive)) yield return g;
		}

		public Transform parent { get { return parentField; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentField) return;
			Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
			bool was = gameObject.activeInHierarchy;
			if (parentField != null) parentField.children.Remove(this);
			else if (p != null) gameObject.sceneHandle = 0;
			if (p == null) gameObject.sceneHandle = Engine.ActiveHandle;
			parentField = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			bool now = gameObject.activeInHierarchy;
			if (was && !now) Engine.Deactivate(gameObject);
			if (!was && now) Engine.Activate(gameObject);
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Transform root { get { var t = this; while (t.parentField != null) t = t.parentField; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		/// <summary>
		/// A root transform gives 0 in this stub, and SetSiblingIndex on a root does nothing; in
		/// Unity, root objects have their own order among the scene's roots, which both methods
		/// read and change.
		/// </summary>
		public int GetSiblingIndex() { return parentField == null ? 0 : parentField.children.IndexOf(this); }
		public void SetSiblingIndex(int i) { if (parentField == null) return; var l = parentField.children; l.Remove(this); l.Insert(Math.Max(0, Math.Min(i, l.Count)), this); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		public Vector3 position
		{
			get { return parentField == null ? localPosition : parentField.TransformPoint(localPosition); }
			set { localPosition = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
			set { localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(Vector3 d, Space s) { position += s == Space.World ? d : TransformDirection(d); }
		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
		public void Rotate(Vector3 euler, Space s)
		{
			var q = Quaternion.Euler(euler);
			if (s == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 p) { if (p != position) rotation = Quaternion.LookRotation(p - position); }
	}

	public partial class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100, 100);
		/// <summary>
		/// Anchors, pivot and the parent's rect play no part here, so this is just the x and y of
		/// localPosition; in Unity it is measured from the anchor reference point, so it matches
		/// localPosition only in some layouts.
		/// </summary>
		public Vector2 anchoredPosition { get { return new Vector2(localPosition.x, localPosition.y); } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
		public Vector2 offsetMin { get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); } set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); } }
	}
}
