/*
 * Makes each piano key respond to a hand collider entering its trigger. It tilts the key's child,
 * plays a star burst, then plays a note. On woof or meow keys it instead plays a random animal
 * sound with a one-in-five chance. While the mouse hovers over a key, it eases the chosen hand
 * toward that key using HandsController's row values. It presses or lifts that hand through
 * HandsController's public methods, depending on Fire1. The random values are rolled in Update
 * each frame and read when a trigger happens.
 */
using UnityEngine;

public class KeyController : MonoBehaviour {

    public HandsController handsController;

    private float startingRotationX;
    private float pressedRotationX;

    private GameObject keyChildObj;

    public AudioSource noteToPlay;
    public AudioClip clipToPlay;

    public bool blackKey;

    /// <summary>
    /// Chooses whether hovering over this key steers the left hand or the right one.
    /// </summary>
    public bool lefty; //hand

    public GameObject leftHand;
    public GameObject rightHand;

    public bool woofKey;
    public bool meowKey;

    /// <summary>
    /// Indexes are drawn from Range(0, 2), which gives 0 or 1, so each array needs at least two
    /// entries.
    /// </summary>
    public AudioSource[] meows;
    public AudioSource[] woofs;

    /// <summary>
    /// Range(0, 5) gives 0 to 4, and a sound plays only on 0: one chance in five. These are
    /// rerolled only on woof or meow keys.
    /// </summary>
    private int meowOdds;
    private int woofOdds;

    private int randomWoof;
    private int randomMeow;

    public ParticleSystem starParticle;

    public Texture2D CursorTexOn;
    public Texture2D CursorTexOff;
    // Use this for initialization
    void Start () {
        // The key's first child is the part that tilts; the key needs one.
        keyChildObj = gameObject.transform.GetChild(0).gameObject;

        // The press tilts the key 6 degrees about x from its starting angle.
        startingRotationX = keyChildObj.transform.localEulerAngles.x;
        pressedRotationX = startingRotationX + 6f;

    }
	
	// Update is called once per frame
	void Update () {

        if (woofKey == true || meowKey == true)
        {
            meowOdds = Random.Range(0, 5);
            woofOdds = Random.Range(0, 5);
        }

        randomWoof = Random.Range(0, 2);
        randomMeow = Random.Range(0, 2);

    }

    private void OnTriggerEnter(Collider other)
    {
        // Only colliders named exactly "hand left" or "hand right" press a key.
        if (other.gameObject.name == "hand left" || other.gameObject.name == "hand right") {
            // Sets x to an absolute angle, so repeated entries don't add up past the 6-degree
            // tilt.
            keyChildObj.transform.localEulerAngles = new Vector3(pressedRotationX, keyChildObj.transform.localEulerAngles.y, keyChildObj.transform.localEulerAngles.z);


            // The particle is moved to the key's position, 1 unit back along z, before it plays.
            starParticle.gameObject.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z - 1f);
            starParticle.Play();


            // If both flags are set, woof wins and the meow branch is never reached.
            if (woofKey == true)
            {
                if(woofOdds == 0)
                {
                    woofs[randomWoof].Play();
                    print("play woof");
                }

            }else if (meowKey == true)
            {
                if (meowOdds == 0)
                {
                    meows[randomMeow].Play();
                    print("play meow");
                }

            }
            else
            {
                // PlayOneShot lets quick repeated presses overlap instead of cutting off the last
                // note.
                noteToPlay.PlayOneShot(clipToPlay, 1f);
                print("play note");
            }
        }
    }


    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "hand left" || other.gameObject.name == "hand right")
        {
            keyChildObj.transform.localEulerAngles = new Vector3(startingRotationX, keyChildObj.transform.localEulerAngles.y, keyChildObj.transform.localEulerAngles.z);
        }
    }

    private void OnMouseOver()
    {

        if (lefty == true)
        {
            Vector3 newHandPos = leftHand.transform.position;

            if (blackKey == false)
            {
                newHandPos = new Vector3(gameObject.transform.position.x, leftHand.transform.position.y, handsController.leftWhiteKeysZ);
            }
            else
            {
                newHandPos = new Vector3(gameObject.transform.position.x, leftHand.transform.position.y, handsController.leftBlackKeysZ);
            }

            // The factor is not clamped. At 60 fps it is about 0.083 per frame. Only x and z are
            // steered; y stays under HandsController's control.
            leftHand.transform.position = Vector3.Lerp(leftHand.transform.position, newHandPos, Time.deltaTime * 5f);

            // Runs every hover frame. Holding Fire1 keeps calling the down method, and releasing
            // it calls the up method on the next frame.
            if (Input.GetButton("Fire1"))
            {
                if(blackKey == false)
                {
                    handsController.leftDown();
                }
                else
                {
                    handsController.leftDownBlack();
                }
            }

            if (Input.GetButton("Fire1") == false)
            {
                handsController.leftUp();
            }

        }
        else
        {

            Vector3 newHandPos = rightHand.transform.position;

            if (blackKey == false)
            {
                newHandPos = new Vector3(gameObject.transform.position.x, rightHand.transform.position.y, handsController.rightWhiteKeysZ);
            }
            else
            {
                newHandPos = new Vector3(gameObject.transform.position.x, rightHand.transform.position.y, handsController.rightBlackKeysZ);
            }

            rightHand.transform.position = Vector3.Lerp(rightHand.transform.position, newHandPos, Time.deltaTime * 5f);

            if (Input.GetButton("Fire1"))
            {
                if (blackKey == false)
                {
                    handsController.rightDown();
                }
                else
                {
                    handsController.rightDownBlack();
                }
            }

            if (Input.GetButton("Fire1") == false)
            {
                handsController.rightUp();
            }

        }


        // Reapplied on every hover frame.
        Cursor.SetCursor(CursorTexOn, Vector2.zero, CursorMode.Auto);
    }

    /// <summary>
    /// Lifting on exit stops a hand from staying down after the cursor leaves while Fire1 is still
    /// held.
    /// </summary>
    private void OnMouseExit()
    {
        Cursor.SetCursor(CursorTexOff, Vector2.zero, CursorMode.Auto);

        if (lefty == true)
        {
            handsController.leftUp();
        }
        else
        {
            handsController.rightUp();
        }
    }
}
