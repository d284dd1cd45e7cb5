// Stand-in for the Unity engine: UnityEvent and UnityAction (runtime listeners, and inspector-style calls that Instantiate re-points).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string method;
		public object arg;
		public bool hasArg;

		internal void Run(object[] value)
		{
			if (target == null) return;
			object[] a = hasArg ? new[] { arg } : value;
			MethodInfo m = null;
			for (int n = a.Length; n >= 0 && m == null; n--)
				for (var t = target.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == method && x.GetParameters().Length == n);
			if (m == null) { Debug.LogError("UnityEvent: " + target.GetType().Name + " has no method " + method); return; }
			// A throwing method is logged and the remaining calls and listeners still run in this
			// stub, unlike Unity, where the exception leaves Invoke.
			try { m.Invoke(target, m.GetParameters().Length == 0 ? null : a); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		List<PersistentCall> m_Calls = new List<PersistentCall>();
		List<PersistentCall> Calls { get { return m_Calls ?? (m_Calls = new List<PersistentCall>()); } }

		/// <summary>An inspector-wired call: the target's method by name, with a fixed argument or the event's value.</summary>
		public void AddCall(Object target, string method) { Calls.Add(new PersistentCall { target = target, method = method }); }
		public void AddCall(Object target, string method, object arg) { Calls.Add(new PersistentCall { target = target, method = method, arg = arg, hasArg = true }); }
		protected void RunCalls(params object[] value) { foreach (var c in Calls.ToList()) c.Run(value); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		[NonSerialized] List<UnityAction> actions;
		List<UnityAction> Actions { get { return actions ?? (actions = new List<UnityAction>()); } }
		public void AddListener(UnityAction a) { Actions.Add(a); }
		public void RemoveAllListeners() { Actions.Clear(); }
		public void Invoke()
		{
			RunCalls();
			foreach (var a in Actions.ToList()) a();
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized] List<UnityAction<T0>> actions;
		List<UnityAction<T0>> Actions { get { return actions ?? (actions = new List<UnityAction<T0>>()); } }
		public void AddListener(UnityAction<T0> a) { Actions.Add(a); }
		public void Invoke(T0 arg0)
		{
			RunCalls(arg0);
			foreach (var a in Actions.ToList()) a(arg0);
		}
	}
}
