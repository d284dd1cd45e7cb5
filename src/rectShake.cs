/*
 * Shakes a UI RectTransform around the anchoredPosition it had at Start. Shake adds intensity.
 * Each frame the rect is offset randomly within a circle of radius intensity times 0.25, and
 * intensity drops by shake_decay per second. At zero or below, or while the time scale is zero,
 * the rect snaps back to its origin. CenterForAsec forces one recenter in the next LateUpdate.
 */
using UnityEngine;

public class rectShake : MonoBehaviour {

	public float shake_decay;
	public float shake_intensity;

	private RectTransform rect; 
	private Vector2 originPosition;
	private Quaternion originRotation;
	private bool centerForAsec;
	private void Start() {
		rect = this.GetComponent<RectTransform> ();
		// The origin is captured once, so later layout moves of the rect are not followed, and a
		// shake pulls the rect back to this spot.
		originPosition = rect.anchoredPosition;
	}

	private void Update() {
		if (shake_intensity > 0.0f && Time.timeScale > 0f) {
			rect.anchoredPosition = originPosition + Random.insideUnitCircle * (shake_intensity * 0.25f);
			// For example, intensity 4 with decay 2 starts at radius 1 and stops after about 2
			// seconds.
			shake_intensity -= shake_decay * Time.deltaTime;
		} else {
			if (rect.anchoredPosition != originPosition) {
				rect.anchoredPosition = originPosition;
			}
		}
	}

	private void LateUpdate(){
		if (centerForAsec) {
			rect.anchoredPosition = originPosition;
			centerForAsec = false;
		}
	}

	public void Shake(float intensity){
		// Calls add up, so repeated shakes raise both the size and the length of the jitter.
		shake_intensity = shake_intensity+intensity;
	}

	private void setPosition(Vector3 pos ){
		originPosition = pos;
		rect.anchoredPosition = pos;

	}
	public void CenterForAsec(){
		centerForAsec = true;
	}
}
