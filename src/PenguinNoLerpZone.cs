/*
 * While a penguin (matched by name) stays in this trigger and gameFlow.studentScript.hideHand is
 * true, this clears its movement flags on every physics step, holding it still.
 */
using UnityEngine;

public class PenguinNoLerpZone : MonoBehaviour {

    public GameFlow gameFlow;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.name == "Penguin" || other.gameObject.name == "Penguin(Clone)")
        {
            if(gameFlow.studentScript.hideHand == true)
            {
                other.gameObject.GetComponent<PenguinController>().doLerp = false;
                other.gameObject.GetComponent<PenguinController>().lerpStarted = false;
                other.gameObject.GetComponent<PenguinController>().escaping = false;
            }
        }
    }
}
