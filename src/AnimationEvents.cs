/*
 * Gives animation events a method that switches off this game object.
 */
using UnityEngine;

public class AnimationEvents : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void DeactivateSelf()
    {
        gameObject.SetActive(false);
    }
}
