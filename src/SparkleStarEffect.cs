using UnityEngine;

public class SparkleStarEffect : MonoBehaviour {
    
	public ParticleSystem sparkle;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Plays the sparkle each time space is pressed, independent of any game state.
		if (Input.GetKeyDown("space"))
        {
            sparkle.Play();
        }
	}
}
