using UnityEngine;

/// <summary>
/// Hides this object after timeUntilHide seconds; the timer resets first so it runs the full length
/// again when the object is reactivated.
/// </summary>
public class TextController : MonoBehaviour {

    public float timeUntilHide;
    private float hideTimeStart;
    
	// Use this for initialization
	void Start () {
        hideTimeStart = timeUntilHide;
	}
	
	// Update is called once per frame
	void Update () {
        timeUntilHide -= Time.deltaTime;

        if (timeUntilHide <= 0)
        {
            timeUntilHide = hideTimeStart;

            this.gameObject.SetActive(false);
        }
	}
}
