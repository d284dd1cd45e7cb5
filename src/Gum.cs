using UnityEngine;

// gum sounds
public class Gum : MonoBehaviour
{
    public ItemPickup itemPickup;
    public AudioSource gumSoundSource;
    public AudioClip[] gumSounds;
    private int randomGumSound;

	void Start()
	{
		
	}
	
	void Update()
	{
		// Re-rolled every frame. gumSounds must not be empty, or the click lookup fails.
		randomGumSound = Random.Range(0, gumSounds.Length);
	}

    // Once the gum can no longer be picked up, let touching rigidbodies move again
    void OnTriggerEnter(Collider other)
    {
        // Once its ItemPickup is disabled (stuck gum), touched kinematic rigidbodies are let go
        // again.
        if (itemPickup.enabled != true && other.gameObject.GetComponent<Rigidbody>() != null)
        {
            other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }
    }

    void OnMouseOver()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            gumSoundSource.PlayOneShot(gumSounds[randomGumSound]); // It will change every frame, so we only reference it when the button is down...
        }
    }
}
