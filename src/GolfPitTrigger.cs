using UnityEngine;

public class GolfPitTrigger : MonoBehaviour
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
	/// Matches by the exact object name "ball", then tells the game the ball fell into a pit.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.name == "ball")
		{
			var game = GameObject.FindObjectOfType<GolfGame>();
			game.BallPit();
		}
	}
}
