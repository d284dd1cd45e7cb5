/*
 * Starts a swipe transition to the named scene once and ignores any later calls.
 */
using UnityEngine;

public class TransitionToScene : MonoBehaviour 
{

	public string sceneName;

	bool transitioning=false;
	// Use this for initialization
	public void StartTransition () 
	{
		if (!transitioning)
		{
			transitioning = true;
			TransitionManager.Instance.SwipeIn (sceneName, true);
		}
	}
	
}
