/*
 * Gives a "Ball(Clone)" object entering this trigger an upward impulse equal to that ball's
 * SkeeballBall.ballForce.
 */
using UnityEngine;

public class Ramp : MonoBehaviour {
	public Vector3 rampForce;

	public bool randomForce;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(randomForce == true)
        {
			// While randomForce is set, rampForce is rerolled every frame to an upward value
			// between 2.5 and 5.5.
			rampForce = new Vector3(0, Random.Range(2.50f, 5.50f), 0);	
		}
	}

    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name== "Ball(Clone)")
        {
            float tmpForce;
            tmpForce = other.gameObject.GetComponent<SkeeballBall>().ballForce;
            other.gameObject.GetComponent<Rigidbody>().AddForce(0,tmpForce,0, ForceMode.Impulse);
		}
    }	
}
