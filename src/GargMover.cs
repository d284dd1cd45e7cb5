/*
 * Drives one puzzle piece whose Child starts at a random yaw and, half the time, flipped. While
 * selected, Update turns the piece with the mouse's horizontal position, or, after a key turn,
 * waits for a large mouse move before doing so again; it also handles flips and quarter turns.
 * gargFire locks the piece only when it is GargManager.correctPiece, unflipped and within 45
 * degrees of 180; any other case plays gargTry. Positions come from GargManager's static heights,
 * and a lock reports back through PieceFit on the gargManager object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GargMover : MonoBehaviour
{
    public GameObject Child;

    Vector3 v3;
    /// <summary>
    /// Holds the mouse point in world space, then is reused as the Euler angles applied in switch
    /// mode.
    /// </summary>
    Vector3 Output;

    public float rotY;
    public float randRotY;

    /// <summary>
    /// Distance of the child's world yaw from 180 degrees. It is refreshed each selected frame and
    /// checked by gargFire.
    /// </summary>
    public float rotYdiff;

    public Vector3 startPos;

    public GameObject Piece1;
    public GameObject Piece2;

    public bool isLocked;

    public bool selected;

    public GameObject gargManager;

    public bool flipped;

    /// <summary>
    /// World x of the mouse when switch mode last ran; flip mode measures movement from it.
    /// </summary>
    float lastY;
    float compareY;

    public float rotYDiv;

    void Awake()
    {
        // The int overload returns a whole number from 0 to 359.
        randRotY = UnityEngine.Random.Range(0, 360);
        startPos = transform.position;
        selected = false;
        isLocked = false;

        Child.transform.Rotate(0, randRotY, 0);

        // Even chance of either starting flipped instantly or being sent to startPos through
        // gargReturn, which also enables the collider.
        bool rand = UnityEngine.Random.value > .5f;

        if (rand)
        {
            StartCoroutine(FlipQuick());
        }
        else { 
            StartCoroutine(gargReturn());
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (selected)
        {
            if(GargManager.mouseMove)
            {
                //switch mode
                Vector3 mousePos = Input.mousePosition;
                // A z of 10 projects the pointer onto a plane 10 units in front of the camera.
                mousePos.z = 10f;
                Output = Camera.main.ScreenToWorldPoint(mousePos);
                Output.z = 0;
                // Only mouse x matters: it becomes the yaw, scaled by -50, so a world x of 0.6
                // gives a local rotation of (0, -30, 0).
                Output.y = Output.x;
                lastY = Output.x;
                Output.x = 0;
                transform.localEulerAngles = Output * -50;
            }
            else
            {
                //flip mode
                Vector3 mousePos = Input.mousePosition;
                mousePos.z = 10f;
                Output = Camera.main.ScreenToWorldPoint(mousePos);
                // Switch mode resumes once the pointer is 5 or more world units sideways from
                // lastY.
                compareY = Mathf.Abs(Output.x - lastY);

                if (compareY >= 5)
                {
                    GargManager.mouseMove = true;
                }
            }


            // eulerAngles.y lies between 0 and 360. A child yaw of 200 gives rotYdiff 20 and
            // counts as aligned, while 10 gives 170.
            rotY = Child.transform.eulerAngles.y;

            rotYdiff = Mathf.Abs(rotY - 180);


            if (Input.GetMouseButtonDown(1))
            {
                StartCoroutine(Flip());
            }

            if (Input.GetKeyDown("up"))
            {
                StartCoroutine(Flip());
            }

            if (Input.GetKeyDown("left"))
            {
                StartCoroutine(TurnLeft());
            }

            if (Input.GetKeyDown("right"))
            {
                StartCoroutine(TurnRight());
            }

        }
    }

    /// <summary>
    /// Every check must pass to lock: same GameObject as correctPiece by instance ID, not already
    /// locked, not flipped, and rotYdiff at most 45. Each failing case falls through to gargTry.
    /// </summary>
    public IEnumerator gargFire()
    {
        if (GargManager.correctPiece.GetInstanceID() == gameObject.gameObject.GetInstanceID())
        {
            if (!isLocked)
            {
                if (!flipped)
                {
                    if (rotYdiff <= 45)
                    {
                        StartCoroutine(Lock());
                    }
                    else
                    {
                        StartCoroutine(gargTry());
                    }
                }
                else
                {
                    StartCoroutine(gargTry());
                }
            }
            else
            {
                StartCoroutine(gargTry());
            }
        }
        else
        {
            StartCoroutine(gargTry());
        }

        yield break;
    }

    IEnumerator Lock()
    {
        isLocked = true;
        print("YEA GAMER");

        // Undoes the random yaw from Awake and faces this transform to 180, so the fitted piece
        // settles in an exact pose however close the player got.
        Child.transform.Rotate(0, -randRotY, 0);

        gameObject.transform.eulerAngles = new Vector3(0, 180, 0);

        // Without a collider, the raycast in GargManager.Fire can no longer pick this piece.
        gameObject.GetComponent <BoxCollider>().enabled = false;

                // The tween reads lockPointY before PieceFit raises it, so the order of these two
                // calls matters.
                iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", GargManager.lockPointY, "z", 0, "time", 0.4f));

        StartCoroutine(gargManager.GetComponent<GargManager>().PieceFit());

        // Disabling GargMover stops its Update from reading input for this piece.
        gameObject.GetComponent<GargMover>().enabled = false;

        yield return StartCoroutine(Locked());
    }

    IEnumerator Locked()
    {
        yield break;
    }

    public IEnumerator gargSelected()
    {

        // Selecting this piece sends the two other pieces back to their start positions.
        StartCoroutine(Piece1.GetComponent<GargPiece>().gargReturn());
        StartCoroutine(Piece2.GetComponent<GargPiece>().gargReturn());

        // The collider stays off while selected, so the raycast no longer hits this piece;
        // gargReturn turns it back on.
        gameObject.GetComponent<BoxCollider>().enabled = false;

        iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", GargManager.startPointY, "z", 0, "time", 0.4f));

        selected = true;

        yield return null;
    }

    public IEnumerator gargReturn()
    {
        // A locked piece stays where Lock put it.
        if (!isLocked)
        {
            selected = false;
            gameObject.GetComponent<BoxCollider>().enabled = true;
            print("THIS ONE HAS RETURNED WOW");

            iTween.MoveTo(gameObject, iTween.Hash("position", startPos, "time", 0.4f));
        }

        yield return null;
    }

    public IEnumerator gargTry()
    {
        print("NAH GAMER");
        if (!isLocked)
        {
            // Three timed tweens: to the lock height over 0.4 s, a shake starting at 0.2 s and
            // lasting 0.2 s, then from 0.5 s back to startPointY.
            iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", GargManager.lockPointY, "z", 0, "time", 0.4f));
            iTween.ShakePosition(gameObject, iTween.Hash("delay", 0.2f, "x", 0.1f, "y", 0.6f, "z", 0, "time", 0.2f));
            iTween.MoveTo(gameObject, iTween.Hash("delay", 0.5f, "x", 0, "y", GargManager.startPointY, "z", 0, "time", 0.4f));
        }

        yield return null;
    }

    IEnumerator Flip()
    {
        print("FLIPT");
        // iTween counts RotateBy amounts in full turns, so 0.5 is a half turn about z over 0.2 s.
        // flipped tracks that state.
        iTween.RotateBy(Child, new Vector3(0, 0, 0.5f), .2f);
        flipped = !flipped;

        yield break;
    }

    IEnumerator FlipQuick()
    {
        print("FLIPT");
        // Same half turn with zero time, used by Awake to start a piece flipped.
        iTween.RotateBy(Child, new Vector3(0, 0, 0.5f), 0f);
        flipped = !flipped;

        yield break;
    }


    IEnumerator TurnLeft()
    {

        // Turning off mouse control keeps Update from overwriting the turn; a large mouse move
        // turns it back on.
        GargManager.mouseMove = false;
        rotY = Child.transform.eulerAngles.y;

        //trying to match, so assuming flip is correct?
        if (Mathf.Abs(Mathf.DeltaAngle(0, rotY)) <= 45)
        {
            // Rotates by the gap to the nearest quarter angle. For example, rotY 100 falls in the
            // 90 branch and rotates by -10. The first test uses DeltaAngle, so 330 counts as near
            // 0.
            transform.Rotate(new Vector3(0, 0 - rotY, 0));
        }
        else if (Mathf.Abs(90f - rotY) <= 45)
        {
            transform.Rotate(new Vector3(0, 90f - rotY, 0));
        }
        else if (Mathf.Abs(180f - rotY) <= 45)
        {
            transform.Rotate(new Vector3(0, 180f - rotY, 0));
        }
        else if (Mathf.Abs(270f - rotY) <= 45)
        {
            transform.Rotate(new Vector3(0, 270f - rotY, 0));
        }
        print(Child.transform.eulerAngles);
        print(gameObject.transform.eulerAngles);
        // Then turns a further 0.25 of a full turn, which is 90 degrees, about y over 0.1 s.
        iTween.RotateBy(gameObject, new Vector3(0, .25f, 0), .1f);

        yield return null;

    }

    IEnumerator TurnRight()
    {
        GargManager.mouseMove = false;
        rotY = Child.transform.eulerAngles.y;

        //trying to match, so assuming flip is correct?
        if (Mathf.Abs(Mathf.DeltaAngle(0, rotY)) <= 45)
        {
            transform.Rotate(new Vector3(0, 0 - rotY, 0));
        }
        else if (Mathf.Abs(90f - rotY) <= 45)
        {
            transform.Rotate(new Vector3(0, 90f - rotY, 0));
        }
        else if (Mathf.Abs(180f - rotY) <= 45)
        {
            transform.Rotate(new Vector3(0, 180f - rotY, 0));
        }
        else if (Mathf.Abs(270f - rotY) <= 45)
        {
            transform.Rotate(new Vector3(0, 270f - rotY, 0));
        }
        print(Child.transform.eulerAngles);
        print(gameObject.transform.eulerAngles);
        // Same snapping as TurnLeft, but the final turn is -90 degrees.
        iTween.RotateBy(gameObject, new Vector3(0, -.25f, 0), .1f);

        yield return null;

    }
}
