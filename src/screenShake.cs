using UnityEngine;

/// <summary>
/// Shakes its object for shake seconds by up to shakeAmount, then puts it back where it was.
/// </summary>
public class screenShake : MonoBehaviour
{
	public float shake;
	public float shakeAmount;

	Vector3 originalPos;

	void OnEnable()
	{
		originalPos = transform.localPosition;
	}

	void Update()
	{
		if (shake > 0)
		{
			transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			shake -= Time.deltaTime;
		}
		else
		{
			shake = 0;
			transform.localPosition = originalPos;
		}
	}
}
