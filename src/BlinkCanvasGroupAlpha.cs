/*
 * Toggles the CanvasGroup between fully visible and fully hidden once every blinkRate seconds,
 * timed from Start.
 */
using UnityEngine;

public class BlinkCanvasGroupAlpha : MonoBehaviour {
	private CanvasGroup canvasGroup;
	public float blinkRate = 1;
	private float lastBlinkTime;
	
	void Start() {
		canvasGroup = GetComponent<CanvasGroup>();
		lastBlinkTime = Time.time;
	}
	
	void Update() {
		if (Time.time - lastBlinkTime >= blinkRate){
			canvasGroup.alpha = (canvasGroup.alpha > 0.5?  0 : 1);
			
			lastBlinkTime = Time.time;
		}
		
	}
}
