/*
 * Scrolls a UI element at a constant speed in anchored units per second, snapping it back to its
 * starting position once it travels 3353 units along x in the direction of speed.x.
 */
using UnityEngine;

public class ContinuousMove : MonoBehaviour
{
	public Vector2 speed;
	Vector2 startPos;
	Vector2 resetPos;
	
	RectTransform rect;

	void Awake() {
	    rect = GetComponent<RectTransform>();
	    startPos = rect.anchoredPosition;
	    float resetSign = speed.x < 0 ? -1f : 1f;
		resetPos = new Vector2(startPos.x + 3353f * resetSign, 0);
	}

	void Update ()
	{
	    rect.anchoredPosition = new Vector2(
	        rect.anchoredPosition.x + speed.x * Time.deltaTime, 
	        rect.anchoredPosition.y + speed.y *Time.deltaTime);
	    
	    // When speed.x is zero, neither test can pass, so the element never snaps back and drifts
	    // only along y.
	    if (speed.x > 0 && rect.anchoredPosition.x >= resetPos.x || (speed.x < 0 && rect.anchoredPosition.x <= resetPos.x)) {
	    	rect.anchoredPosition = startPos;
	    }
	}
}
