using UnityEngine;

public class HoleTrigger : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Matches by the exact object name "ball", then reports the ball entering the hole to the
	/// game.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "ball")
		{
			var game = GameObject.FindObjectOfType<GolfGame>();
			game.BallEnter();
		}
	}
}
