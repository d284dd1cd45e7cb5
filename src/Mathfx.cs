using UnityEngine;

public static class Mathfx
{
	/// <summary>
	/// Maps value from the in range onto the out range, clamped to the out range. An empty in
	/// range gives outMin.
	/// </summary>
	public static float clampedMap(float value, float inMin, float inMax, float outMin, float outMax)
	{
		return Mathf.Lerp(outMin, outMax, Mathf.InverseLerp(inMin, inMax, value));
	}
}
