// Stand-in for the Unity engine: Animator with parameters and a small state graph the host builds in code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

	public class AnimatorControllerParameter
	{
		public string name;
		public AnimatorControllerParameterType type;
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		/// <summary>True for the state's name, with or without the "Base Layer." prefix.</summary>
		public bool IsName(string n) { return name != null && (n == name || n == "Base Layer." + name); }
	}

	/// <summary>A state: its clip length in seconds (0: untimed, it never ends), whether it loops, and the
	/// animation events its clip sends (method, time in seconds, optional argument).</summary>
	[Serializable]
	public class AnimatorState
	{
		public string name;
		public float length;
		public bool loop;
		public List<(string method, float time, object arg)> events = new List<(string, float, object)>();
		public AnimatorState Event(string method, float time, object arg = null) { events.Add((method, time, arg)); return this; }
	}

	/// <summary>From a state (null: any state) to another. Conditions: "Name" a trigger (consumed when the
	/// transition fires), "Name=true", "Name=3", "Name>0.5", "Name<0.5". With no condition, or with
	/// hasExitTime, it waits for the end of a timed state.</summary>
	[Serializable]
	public class AnimatorTransition
	{
		public string from, to;
		public string[] conditions;
		public bool hasExitTime;
	}

	public partial class Animator : Behaviour
	{
		[Serializable]
		class Param { public AnimatorControllerParameterType type; public float value; }

		public float speed = 1f;
		[SerializeField] List<AnimatorState> states = new List<AnimatorState>();
		[SerializeField] List<AnimatorTransition> transitions = new List<AnimatorTransition>();
		[SerializeField] Dictionary<string, Param> pars = new Dictionary<string, Param>();
		AnimatorState current;
		float stateTime;
		bool resetPending;

		// ---- graph building (host) ----
		/// <summary>Adds a state; the first one added is the default, entered at once.</summary>
		public AnimatorState AddState(string name, float length = 0f, params (string method, float time)[] events)
		{
			var s = new AnimatorState { name = name, length = length };
			foreach (var e in events) s.Event(e.method, e.time);
			states.Add(s);
			if (current == null) { current = s; stateTime = 0f; }
			return s;
		}

		public AnimatorTransition AddTransition(string from, string to, params string[] conditions)
		{
			foreach (var c in conditions)
			{
				var (n, op, v) = Split(c);
				var type = op == null ? AnimatorControllerParameterType.Trigger : v == "true" || v == "false" ? AnimatorControllerParameterType.Bool
					: op == "=" && int.TryParse(v, out _) ? AnimatorControllerParameterType.Int : AnimatorControllerParameterType.Float;
				if (!pars.ContainsKey(n)) pars[n] = new Param { type = type };
			}
			var t = new AnimatorTransition { from = from, to = to, conditions = conditions, hasExitTime = conditions.Length == 0 };
			transitions.Add(t);
			return t;
		}

		static (string name, string op, string value) Split(string c)
		{
			int i = c.IndexOfAny(new[] { '=', '>', '<' });
			return i < 0 ? (c, null, null) : (c.Substring(0, i).Trim(), c[i].ToString(), c.Substring(i + 1).Trim());
		}

		// ---- parameters ----
		public AnimatorControllerParameter[] parameters { get { return pars.Select(p => new AnimatorControllerParameter { name = p.Key, type = p.Value.type }).ToArray(); } }

		float Get(string name) { CheckReset(); return pars.TryGetValue(name, out var p) ? p.value : 0f; }
		void Set(string name, AnimatorControllerParameterType type, float v)
		{
			CheckReset();
			if (!pars.TryGetValue(name, out var p)) pars[name] = p = new Param { type = type };
			p.value = v;
		}
		public void SetBool(string name, bool v) { Set(name, AnimatorControllerParameterType.Bool, v ? 1 : 0); }
		public bool GetBool(string name) { return Get(name) != 0; }
		public void SetInteger(string name, int v) { Set(name, AnimatorControllerParameterType.Int, v); }
		public int GetInteger(string name) { return (int)Get(name); }
		public void SetFloat(string name, float v) { Set(name, AnimatorControllerParameterType.Float, v); }
		public float GetFloat(string name) { return Get(name); }
		public void SetTrigger(string name) { Set(name, AnimatorControllerParameterType.Trigger, 1); }

		// ---- states ----
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			CheckReset();
			if (current == null) return new AnimatorStateInfo();
			return new AnimatorStateInfo { name = current.name };
		}

		void Enter(AnimatorState s) { current = s; stateTime = 0f; }
		/// <summary>The current state's name, for the host's `show`.</summary>
		public string CurrentStateName { get { CheckReset(); return current?.name; } }

		// Unity sets an Animator back to its default state and parameter values when its object is
		// re-enabled; here that happens at its first use after the re-enable (reads while disabling still see the values).
		bool disabled;
		void OnDisable() { disabled = true; }
		void OnEnable() { resetPending = disabled; disabled = false; }
		void CheckReset()
		{
			if (!resetPending || !isActiveAndEnabled) return;
			resetPending = false;
			foreach (var p in pars.Values) p.value = 0;
			if (states.Count > 0) Enter(states[0]);
		}

		void Update()
		{
			CheckReset();
			if (current == null) return;
			float prev = stateTime;
			stateTime += Time.deltaTime * speed;
			var s = current;
			if (s.loop && s.length > 0)
			{
				float a = prev % s.length, b = a + (stateTime - prev);
				SendEvents(s, a, Mathf.Min(b, s.length));
				if (b >= s.length) SendEvents(s, 0f, b - s.length);
			}
			else SendEvents(s, prev, s.length > 0 && prev < s.length && stateTime >= s.length ? Mathf.Max(stateTime, s.length + 1e-4f) : stateTime);
			if (current != s) return;
			bool ended = s.length > 0 && stateTime >= s.length;
			foreach (var t in transitions)
			{
				if (t.from != null && t.from != s.name || t.from == null && t.to == s.name) continue;
				if (t.hasExitTime && !ended || !t.conditions.All(Holds)) continue;
				foreach (var c in t.conditions) if (pars[Split(c).name].type == AnimatorControllerParameterType.Trigger) pars[Split(c).name].value = 0;
				var to = states.FirstOrDefault(x => x.name == t.to);
				if (to != null) Enter(to);
				break;
			}
		}

		void SendEvents(AnimatorState s, float from, float to)
		{
			foreach (var e in s.events.ToList())
				if (e.time >= from && e.time < to && current == s && isActiveAndEnabled)
				{
					if (e.arg == null) gameObject.SendMessage(e.method);
					else gameObject.SendMessage(e.method, e.arg);
				}
		}

		bool Holds(string c)
		{
			var (n, op, v) = Split(c);
			float x = Get(n);
			if (op == null) return x != 0;
			float want = v == "true" ? 1 : v == "false" ? 0 : float.Parse(v, CultureInfo.InvariantCulture);
			return op == "=" ? x == want : op == ">" ? x > want : x < want;
		}
	}
}
