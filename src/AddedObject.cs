using UnityEngine;

// Coconut screen shake and gum handling
public class AddedObject : MonoBehaviour
{
    ItemPickup coconutItemPickup;

    public screenShake screenShaker;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    // An armed coconut shakes the screen when it hits something
    void OnTriggerEnter(Collider other)
    {
        // Matching is by exact GameObject name, so renamed items are ignored.
        if (other.gameObject.name == "coconut")
        {
            coconutItemPickup = other.gameObject.GetComponent<ItemPickup>(); // If you name the item "coconut" it will shake the screen...

            // Shakes once per throw: coconutShakeDone disarms it until it is held again.
            if(coconutItemPickup.coconutArmed == true && coconutItemPickup.coconut == true)
            {
                screenShaker.shakeAmount = 0.02f;
                screenShaker.shake = 0.1f;

                coconutItemPickup.coconutShakeDone();
            }
        }

        if (other.gameObject.name == "gum") // Disable picking up the gum...
        {
            // Freezing the gum and turning off its ItemPickup makes it stick where it landed.
            other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            other.gameObject.GetComponent<ItemPickup>().enabled = false;
        }
    }
}
