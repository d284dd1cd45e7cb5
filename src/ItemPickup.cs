using UnityEngine;

public class ItemPickup : MonoBehaviour
{
	public PlayerController playerController; // Reference to the PlayerController
	public RadioSFXPlayer radioSFXPlayer; // For playing sounds...

	public bool pitchBend; // Randomise the hit sound pitch
	public bool holding;
	public bool coin;
	public bool coconut;
    public bool coconutArmed;
	public AudioSource hitSound;

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
    {
        if (holding == true)
        {
            playerController.holdingSomething = true; // Tell the player controller it has something...

            // If it is a coconut and it is held - its armed and can shake the camera...
            if (coconut == true)
            {
                // Stays armed after release until AddedObject reports a hit through
                // coconutShakeDone.
                coconutArmed = true;
            }

            // The position is overwritten every frame at depth 0.7 in front of the camera, so a
            // held item stays on the cursor.
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.7f)); // Attach to mouse...
        }

		// Any Fire1 release drops the item, even when the cursor is not over it.
		if(Input.GetButtonUp("Fire1"))
        {
			if(holding == true && coin == true)
            {
				// Only coins get an upward, slightly forward flip with spin on release. This needs
				// a Rigidbody.
				gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(0, 3, 0.5f), ForceMode.Impulse);
				gameObject.GetComponent<Rigidbody>().AddTorque(new Vector3(10, 0, 0), ForceMode.Impulse);
			}
            
			holding = false;
        }
    }

    // Hold it if it is clicked
    void OnMouseOver()
    {
        if(Input.GetButtonDown("Fire1"))
        {
            holding = true;
        }
    }

    // Disable coconut shake when the item eventually hits something
    public void coconutShakeDone()
    {
        coconutArmed = false;
    }

    public void OnTriggerEnter(Collider other) 
	{
        // Sounds play only when touching an object tagged Player. The radio clip is chosen by this
        // object's exact name.
        if (other.gameObject.tag == "Player")
        {
            if (gameObject.name == "coin" || gameObject.name == "screw")
            {
                print("coin or screw");
                radioSFXPlayer.playRandomCoinScrew();
            }
            else if (gameObject.name == "wire")
            {
                radioSFXPlayer.playRandomWire();
            }
            else if (gameObject.name == "duck")
            {
                radioSFXPlayer.playRandomDuck();
            }
            else if (gameObject.name == "charger")
            {
                radioSFXPlayer.playRandomCharger();
            }

            if (hitSound)
            {
                if (pitchBend)
                {
                    // Float Random.Range includes both ends, so the pitch lies between 0.9 and
                    // 1.11.
                    hitSound.pitch = Random.Range(0.9f, 1.11f);
                }
                else
                {
                    // Forces normal pitch whatever the source was left at.
                    hitSound.pitch = 1f;
                }
                hitSound.Play();
            }
        }
    }
}
