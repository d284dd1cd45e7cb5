// Replacement for the iTween tween library: MoveTo, ShakePosition and RotateBy (in full turns) run over time on the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
	class Tween { public GameObject go; public char kind; public Hashtable args; public Vector3 from, to, last; public float time, delay, elapsed, done; public bool started; }
	static readonly List<Tween> tweens = new List<Tween>();
	static iTween() { Engine.PreUpdate += Tick; }

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}
	public static void MoveTo(GameObject go, Hashtable args) { Add(go, 'm', args); }
	public static void ShakePosition(GameObject go, Hashtable args) { Add(go, 's', args); }
	public static void RotateBy(GameObject go, Vector3 amount, float time) { Add(go, 'r', Hash("amount", amount, "time", time)); }

	static float Get(Hashtable h, string k, float d) { return h.ContainsKey(k) ? Convert.ToSingle(h[k]) : d; }
	static void Add(GameObject go, char kind, Hashtable h)
	{
		tweens.Add(new Tween { go = go, kind = kind, args = h, time = Get(h, "time", 1), delay = Get(h, "delay", 0) });
	}

	static void Begin(Tween w)
	{
		var h = w.args;
		var p = w.go.transform.position;
		w.started = true;
		if (w.kind == 'r') w.to = (Vector3)h["amount"] * 360;
		else if (w.kind == 's') w.to = new Vector3(Get(h, "x", 0), Get(h, "y", 0), Get(h, "z", 0));
		else
		{
			tweens.RemoveAll(o => o != w && o.go == w.go && o.kind == 'm' && o.started);
			w.from = p;
			w.to = h.ContainsKey("position") ? (Vector3)h["position"] : new Vector3(Get(h, "x", p.x), Get(h, "y", p.y), Get(h, "z", p.z));
		}
	}

	static void Tick()
	{
		foreach (var w in tweens.ToArray())
		{
			if (w.go == null) { tweens.Remove(w); continue; }
			if (!tweens.Contains(w)) continue;
			w.elapsed += Time.deltaTime;
			if (w.elapsed < w.delay) continue;
			if (!w.started) Begin(w);
			// Every tween uses this ease-out quadratic curve, and any easetype or oncomplete
			// argument is ignored, whereas iTween honours both.
			float p = w.time > 0 ? Mathf.Clamp01((w.elapsed - w.delay) / w.time) : 1, e = 1 - (1 - p) * (1 - p);
			var t = w.go.transform;
			if (w.kind == 'm') t.position += (w.to - w.from) * (e - w.done);
			else if (w.kind == 'r') t.Rotate(w.to * (e - w.done));
			else
			{
				var s = p < 1 ? Vector3.Scale(w.to, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * (1 - p) : Vector3.zero;
				t.position += s - w.last;
				w.last = s;
			}
			w.done = e;
			if (p >= 1) tweens.Remove(w);
		}
	}
}
