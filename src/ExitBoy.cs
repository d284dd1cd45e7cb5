/*
 * Quits the application on any frame the Escape key is held.
 */
using UnityEngine;

public class ExitBoy : MonoBehaviour 
{
	void Update () 
	{
		if (Input.GetKey("escape"))
		{
			Application.Quit();
		}
	}
}
