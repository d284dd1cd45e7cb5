// Replacement for the LeanTween tween library: move, scale and rotate tweens run over time on the frame loop with easing.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutCubic, easeOutSine }

public class LTDescr
{
	internal UnityEngine.Object owner;
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	internal Vector3 from, to;
	internal float time, elapsed;
	internal bool started;
	internal LeanTweenType ease = LeanTweenType.linear;
	public LTDescr setEase(LeanTweenType e) { ease = e; return this; }

	internal float Ease(float p)
	{
		string n = ease.ToString();
		Func<float, float> f = n.Contains("Sine") ? x => 1 - Mathf.Cos(x * Mathf.PI / 2) : n.Contains("Cubic") ? x => x * x * x : (Func<float, float>)null;
		return f == null ? p : 1 - f(1 - p);
	}
}

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static LeanTween() { Engine.PreUpdate += Tick; }

	static LTDescr Add(UnityEngine.Object owner, Func<Vector3> get, Action<Vector3> set, Vector3 to, float time)
	{
		var d = new LTDescr { owner = owner, get = get, set = set, to = to, time = time };
		tweens.Add(d);
		return d;
	}
	public static LTDescr move(RectTransform r, Vector3 to, float time) { return Add(r, () => r.anchoredPosition3D, v => r.anchoredPosition3D = v, to, time); }
	public static LTDescr scale(RectTransform r, Vector3 to, float time) { return Add(r, () => r.localScale, v => r.localScale = v, to, time); }
	public static LTDescr moveLocal(GameObject g, Vector3 to, float time) { return Add(g, () => g.transform.localPosition, v => g.transform.localPosition = v, to, time); }
	public static LTDescr rotateLocal(GameObject g, Vector3 to, float time) { return Add(g, () => g.transform.localEulerAngles, v => g.transform.localEulerAngles = v, to, time); }

	static void Tick()
	{
		foreach (var d in tweens.ToArray())
		{
			if (d.owner == null) { tweens.Remove(d); continue; }
			if (!d.started) { d.from = d.get(); d.started = true; }
			d.elapsed += Time.deltaTime;
			float p = d.time > 0 ? Mathf.Clamp01(d.elapsed / d.time) : 1;
			d.set(Vector3.LerpUnclamped(d.from, d.to, d.Ease(p)));
			if (p >= 1) tweens.Remove(d);
		}
	}
}
