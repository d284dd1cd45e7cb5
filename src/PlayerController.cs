using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public bool holdingSomething; // Is the player holding something?
    public GameObject bannerMacgyver;
    private float gravityStart;
    public AudioSource announcer;
    public float gravityAQM = -9.81f;

	// Use this for initialization
	void Start()
	{
        // Captured before the coroutine replaces Physics.gravity.
        gravityStart = Physics.gravity.y;
        StartCoroutine(WaitAndHideBanner());
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}

    // Display the banner for a bit and play a sound...
    IEnumerator WaitAndHideBanner()
    {
        // Physics.gravity is global, so this affects every rigidbody in the scene.
        Physics.gravity = new Vector3(0, gravityAQM, 0);
        yield return new WaitForSeconds(1.0f);
        // The banner shows from one to three seconds after start, with the announcer starting as
        // it appears.
        bannerMacgyver.SetActive(true);
        announcer.Play();
        yield return new WaitForSeconds(2.0f);
        bannerMacgyver.SetActive(false);
    }
}
