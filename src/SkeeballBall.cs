using UnityEngine;

public class SkeeballBall : MonoBehaviour {
	/// <summary>
	/// The upward impulse a Ramp gives this ball.
	/// </summary>
	public float ballForce;

		// Use this for initialization
		void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
