/*
 * Drives two on-screen hands over a keyboard, moving them by keyboard keys and by calls from other
 * scripts. keyMonitor turns a key press into a jump to a fixed x slot plus a "down" flag. Update
 * then eases each down hand toward its pressed height and key row. A hand that is up eases back to
 * rest height with a small bob along its elbow's up axis. Start reads each hand's scene position
 * as its rest height and white-key row, so both hands must start at rest. The public down/up
 * methods set the same flags that keyMonitor sets.
 */
using UnityEngine;

public class HandsController : MonoBehaviour {

    /// <summary>
    /// Only its playerSkinTone material is used: Start assigns it to the first child renderer of
    /// each hand.
    /// </summary>
    public customCharSkinController skinToneController;

    public GameObject leftHand;
    public GameObject rightHand;

    public GameObject leftElbow;
    public GameObject rightElbow;

    private float leftHandX;
    private float rightHandX;

    /// <summary>
    /// X of the left hand's first slot. The keys from a to g step 0.5 from it, so with leftHandMin
    /// 0, 'a' gives x 0, 'w' gives 0.5 and 'g' gives 4.
    /// </summary>
    public float leftHandMin;
    /// <summary>
    /// X of the right hand's 'h' slot. 'y' sits 0.5 below it and ';' sits 4 above it.
    /// </summary>
    public float rightHandMin;

    /// <summary>
    /// Public so KeyController can read the rows. Start overwrites all four row values, so
    /// Inspector values here are replaced at play.
    /// </summary>
    public float leftWhiteKeysZ;
    public float leftBlackKeysZ;

    public float rightWhiteKeysZ;
    public float rightBlackKeysZ;

    /// <summary>
    /// Set by keyMonitor or the public down methods. Cleared by the up methods, or in Update on the
    /// first frame Input.anyKey is false.
    /// </summary>
    private bool leftHandDown;
    private bool rightHandDown;

    private float handUpLeftY;
    private float handUpRightY;

    private float handDownLeftY;
    private float handDownRightY;

    /// <summary>
    /// While a hand is down, this picks its black-key row instead of the white one. It is reset
    /// whenever the hand is released.
    /// </summary>
    private bool leftBlack;
    private bool rightBlack;

    private Texture2D CursorTex;


    // Use this for initialization
    void Start () {
        // The white row is the hand's starting z. The black row is that z plus a fixed per-hand
        // offset.
        leftWhiteKeysZ = leftHand.transform.position.z;
        leftBlackKeysZ = leftWhiteKeysZ + 0.66f;

        rightWhiteKeysZ = rightHand.transform.position.z;
        rightBlackKeysZ = rightWhiteKeysZ + 1f;

        // The pressed height sits a fixed amount below the rest height; the left and right amounts
        // differ.
        handUpLeftY = leftHand.transform.position.y;
        handDownLeftY = handUpLeftY - 1f;

        handUpRightY = rightHand.transform.position.y;
        handDownRightY = handUpRightY - 0.63f;

        //assigning skin color to hands
        leftHand.transform.GetChild(0).gameObject.GetComponent<Renderer>().material = skinToneController.playerSkinTone;
        // Each hand needs a first child that has a Renderer, or GetComponent returns null and the
        // assignment throws.
        rightHand.transform.GetChild(0).gameObject.GetComponent<Renderer>().material = skinToneController.playerSkinTone;
    }

	
	// Update is called once per frame
	void Update () {

        // At 60 fps (deltaTime about 0.0167), the fast factor is 0.33 and the original one is 0.13
        // per frame. On a 0.1 s frame the fast factor becomes 2, which is clamped to 1 and snaps
        // the hand.
        float lerpFastSpeed = Mathf.Clamp01(Time.deltaTime * 20);
        float lerpOriginalSpeed = Mathf.Clamp01(Time.deltaTime * 8);

        // Two cycles per second with amplitude 0.1. The slower wave runs at about 0.26 cycles per
        // second, so the summed bob stays within plus or minus 0.2.
        float sinTime = Mathf.Sin(Time.time * Mathf.PI * 4) * 0.1f;
        // A slower sine, phase-shifted by 0.33.
        float slowSinTime = Mathf.Sin(Time.time * Mathf.PI * 0.5125f + 0.33f) * 0.1f;

        // Runs first, so a key pressed this frame has already placed and flagged the hand before
        // the pose step below.
        keyMonitor();

        // The hand keeps the x that keyMonitor or hover gave it. Only y and z ease toward the
        // pressed pose, and rotation eases back to identity.
        if (rightHandDown == true)
        {
            Vector3 newHandPos = rightHand.transform.position;

            if (rightBlack == false){
                newHandPos = new Vector3(rightHand.transform.position.x, handDownRightY, rightWhiteKeysZ);
                // Logs on every frame the hand stays down, not just once per press.
                print("white key right");

            }
            else
            {
                newHandPos = new Vector3(rightHand.transform.position.x, handDownRightY, rightBlackKeysZ);
                print("black key right");
            }

            rightHand.transform.position = Vector3.Lerp(rightHand.transform.position, newHandPos, lerpFastSpeed);
            rightHand.transform.rotation = Quaternion.Lerp(rightHand.transform.rotation, Quaternion.identity, lerpFastSpeed);

        }
        else
        {

            //creates vector of hand position
            //easy way to describe this line would be newHandPos.x = rightHand.transform.position.x, newhandPos.y = handUpRightY, newHandPos.z = rightHand.transform.position.z
            //however the oneliner vs multiliner doesn't really matter for functionality but for readability i chose one over the other
            Vector3 newHandPos = new Vector3(rightHand.transform.position.x, handUpRightY, rightHand.transform.position.z);

            //adds the elbow's up direction scaled by the idle wave and smooths it out with Lerp.
            newHandPos += rightElbow.transform.up * (sinTime + slowSinTime);

            // The rest pose eases at the slower factor, so releasing reads softer than pressing.
            rightHand.transform.position = Vector3.Lerp(rightHand.transform.position, newHandPos, lerpOriginalSpeed);

            // Pointing from elbow to hand, with the elbow's up as the up vector, makes a resting
            // hand face away from its elbow.
            Vector3 forwardVect = rightHand.transform.position - rightElbow.transform.position;

            rightHand.transform.rotation = Quaternion.Lerp(rightHand.transform.rotation, Quaternion.LookRotation(forwardVect.normalized, rightElbow.transform.up), lerpFastSpeed);
        }

        // Runs after the pose step. On the first frame nothing is held, the hand jumps straight to
        // rest height rather than easing up. Clearing the black flag makes the next press default
        // to the white row.
        if (Input.anyKey == false && rightHandDown == true)
        {
            rightHand.transform.position = new Vector3(rightHand.transform.position.x, handUpRightY, rightHand.transform.position.z);
            rightHandDown = false;
            rightBlack = false;
        }

        // Same as the right hand, using the left heights, rows and elbow.
        if (leftHandDown == true)
        {
            Vector3 newHandPos = leftHand.transform.position;

            if (leftBlack == false)
            {
                newHandPos = new Vector3(leftHand.transform.position.x, handDownLeftY, leftWhiteKeysZ);
                print("white key left");

            }
            else
            {
                newHandPos = new Vector3(leftHand.transform.position.x, handDownLeftY, leftBlackKeysZ);
                print("black key left");
            }

            leftHand.transform.position = Vector3.Lerp(leftHand.transform.position, newHandPos, lerpFastSpeed);
            leftHand.transform.rotation = Quaternion.Lerp(leftHand.transform.rotation, Quaternion.identity, lerpFastSpeed);
        }
        else
        {

            //creates vector of hand position
            //easy way to describe this line would be newHandPos.x = leftHand.transform.position.x, newhandPos.y = handUpLeftY, newHandPos.z = leftHand.transform.position.z
            //however the oneliner vs multiliner doesn't really matter for functionality but for readability i chose one over the other
            Vector3 newHandPos = new Vector3(leftHand.transform.position.x, handUpLeftY, leftHand.transform.position.z);

            //adds the elbow's up direction scaled by the idle wave and smooths it out with Lerp.
            newHandPos += leftElbow.transform.up * (sinTime + slowSinTime);

            leftHand.transform.position = Vector3.Lerp(leftHand.transform.position, newHandPos, lerpOriginalSpeed);

            Vector3 forwardVect = leftHand.transform.position - leftElbow.transform.position;

            leftHand.transform.rotation = Quaternion.Lerp(leftHand.transform.rotation, Quaternion.LookRotation(forwardVect.normalized, leftElbow.transform.up), lerpFastSpeed);
        }

        if (Input.anyKey == false && leftHandDown == true)
        {
            leftHand.transform.position = new Vector3(leftHand.transform.position.x, handUpLeftY, leftHand.transform.position.z);
            leftHandDown = false;
            leftBlack = false;

        }

    }//end update

    /// <summary>
    /// Leaves leftBlack untouched, so a black flag set earlier holds until leftUp or a release
    /// clears it.
    /// </summary>
    public void leftDown()
    {
        leftHandDown = true;
    }

    public void leftDownBlack()
    {
        leftBlack = true;
        leftHandDown = true;
    }

    /// <summary>
    /// Clears both flags, so Update returns the hand to rest on its next frame.
    /// </summary>
    public void leftUp()
    {
        leftBlack = false;
        leftHandDown = false;
    }

    public void rightDown()
    {
        rightHandDown = true;
    }

    public void rightDownBlack()
    {
        rightBlack = true;
        rightHandDown = true;
    }

    public void rightUp()
    {
        rightBlack = false;
        rightHandDown = false;
    }


    /// <summary>
    /// GetKeyDown fires once per press, not while held. Each match sets x and z at once but keeps
    /// the current y, so Update's lerp does the lowering. White keys set only the down flag; if a
    /// black flag is still set, Update moves the hand back to the black row. When several keys go
    /// down in the same frame, the last check in this order decides the position.
    /// </summary>
    private void keyMonitor()
    {

        // Example: with leftHandMin 2, 'a' puts the hand at x 2 on the white row, and 'r' would
        // put it at 4.5 on the black row.
        if (Input.GetKeyDown("a"))
        {
            leftHand.transform.position = new Vector3(leftHandMin, leftHand.transform.position.y, leftWhiteKeysZ);
            leftHandDown = true;
        }

        if (Input.GetKeyDown("w"))
        {
            leftHand.transform.position = new Vector3(leftHandMin + 0.5f, leftHand.transform.position.y, leftBlackKeysZ);
            leftHandDown = true;
            leftBlack = true;
        }

        if (Input.GetKeyDown("s"))
        {
            leftHand.transform.position = new Vector3(leftHandMin + 1f, leftHand.transform.position.y, leftWhiteKeysZ);
            leftHandDown = true;
        }

        if (Input.GetKeyDown("e"))
        {
            leftHand.transform.position = new Vector3(leftHandMin + 1.5f, leftHand.transform.position.y, leftBlackKeysZ);
            leftHandDown = true;
            leftBlack = true;
        }

        if (Input.GetKeyDown("d"))
        {
            leftHand.transform.position = new Vector3(leftHandMin + 2f, leftHand.transform.position.y, leftWhiteKeysZ);
            leftHandDown = true;
        }

        if (Input.GetKeyDown("r"))
        {
            leftHand.transform.position = new Vector3(leftHandMin + 2.5f, leftHand.transform.position.y, leftBlackKeysZ);
            leftHandDown = true;
            leftBlack = true;
        }

        if (Input.GetKeyDown("f"))
        {
            leftHand.transform.position = new Vector3(leftHandMin + 3f, leftHand.transform.position.y, leftWhiteKeysZ);
            leftHandDown = true;
        }

        if (Input.GetKeyDown("t"))
        {
            leftHand.transform.position = new Vector3(leftHandMin + 3.5f, leftHand.transform.position.y, leftBlackKeysZ);
            leftHandDown = true;
            leftBlack = true;
        }

        if (Input.GetKeyDown("g"))
        {
            leftHand.transform.position = new Vector3(leftHandMin + 4f, leftHand.transform.position.y, leftWhiteKeysZ);
            leftHandDown = true;

        }

        //right hand

        if (Input.GetKeyDown("y"))
        {
            // Only 'y' lies below rightHandMin, half a step left of the 'h' slot.
            rightHand.transform.position = new Vector3(rightHandMin - 0.5f, rightHand.transform.position.y, rightBlackKeysZ);
            rightHandDown = true;
            rightBlack = true;
        }

        if (Input.GetKeyDown("h"))
        {
            rightHand.transform.position = new Vector3(rightHandMin, rightHand.transform.position.y, rightWhiteKeysZ);
            rightHandDown = true;
        }

        if (Input.GetKeyDown("u"))
        {
            rightHand.transform.position = new Vector3(rightHandMin + 0.5f, rightHand.transform.position.y, rightBlackKeysZ);
            rightHandDown = true;
            rightBlack = true;
        }

        if (Input.GetKeyDown("j"))
        {
            rightHand.transform.position = new Vector3(rightHandMin + 1f, rightHand.transform.position.y, rightWhiteKeysZ);
            rightHandDown = true;
        }

        if (Input.GetKeyDown("i"))
        {
            rightHand.transform.position = new Vector3(rightHandMin + 1.5f, rightHand.transform.position.y, rightBlackKeysZ);
            rightHandDown = true;
            rightBlack = true;
        }

        if (Input.GetKeyDown("k"))
        {
            rightHand.transform.position = new Vector3(rightHandMin + 2f, rightHand.transform.position.y, rightWhiteKeysZ);
            rightHandDown = true;
        }

        if (Input.GetKeyDown("o"))
        {
            rightHand.transform.position = new Vector3(rightHandMin + 2.5f, rightHand.transform.position.y, rightBlackKeysZ);
            rightHandDown = true;
            rightBlack = true;
        }

        if (Input.GetKeyDown("l"))
        {
            rightHand.transform.position = new Vector3(rightHandMin + 3f, rightHand.transform.position.y, rightWhiteKeysZ);
            rightHandDown = true;
        }

        if (Input.GetKeyDown("p"))
        {
            rightHand.transform.position = new Vector3(rightHandMin + 3.5f, rightHand.transform.position.y, rightBlackKeysZ);
            rightHandDown = true;
            rightBlack = true;
        }

        if (Input.GetKeyDown(";"))
        {
            // The last right-hand slot, four whole units above rightHandMin.
            rightHand.transform.position = new Vector3(rightHandMin + 4f, rightHand.transform.position.y, rightWhiteKeysZ);
            rightHandDown = true;

        }

    }//end key monitor

}
