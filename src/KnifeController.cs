/*
 * Drives the whittling knife: each frame it reads arrow-key input, slides the knife between minY
 * and maxY, follows the mouse vertically while Fire1 is held on the knife, and swaps cursor images
 * and visibility. Once the game controller sets knifeAvailable, a first click or key press plays
 * the open animation, raises knifeState and activates the wood two seconds later. The knife's
 * child is aimed toward the Elbow each frame with a small jiggle plus an upward kick from hitWood,
 * which WhittleZone raises on each cut, and WhittleZone also reads movingUp from here.
 */
using System;
using System.Collections;
using UnityEngine;

public class KnifeController : MonoBehaviour {

    public WhittleSFX whittleSFX;

    public RDWGameController gameController;

    public WhittleWoodController whittleWoodController;

    public Vector2 hotSpot = Vector2.zero;
    public Texture2D cursorHandOpen;
    public Texture2D cursorHandClosed;
    public Texture2D cursorInvisible;
    public CursorMode cursorMode = CursorMode.Auto;

    /// <summary>
    /// Set by a Fire1 press over an opened knife and cleared on any Fire1 release; while it and
    /// knifeAvailable are true, moveKnife runs each frame.
    /// </summary>
    public bool holding = false;
    /// <summary>
    /// True when the knife child rose since last frame; WhittleZone counts a cut only while this
    /// and holding are true.
    /// </summary>
    public bool movingUp = false;

    public float lastKnifePosY;

    public GameObject knifeObj;
    public Transform knifeObjSub;
    public float knifeSpeed;

    float currentMouseY = 0;
    float lastMouseY = 0;

    float currentMouseY2 = 0;
    float lastMouseY2 = 0;


    //new
    public float minY;
    public float maxY;
    public float cursorHideTimer = 0.5F;
    float cursorHideTimerStart;
    bool overKnife;
    bool knifingUp = false;
    bool knifingDown = false;
    public Animator knifeAnim;
    /// <summary>
    /// 0 while the knife is closed; a click raises it at once, the keyboard path one second later
    /// through WaitAndOpenKnife, and any value above 0 allows holding and arrow travel.
    /// </summary>
    int knifeState = 0;
    public GameObject woodObj;
    public bool knifeAvailable = false;

    /// <summary>
    /// Seconds since the last arrow-key input; keyboard use resets it, and Update restores the
    /// default cursor only once it reaches 3.
    /// </summary>
    public float hiddenMouseTimer = 0;

    bool knifeOpenPlayed = false;
    bool firstNewWoodSoundPlayed = false;

    public GameObject Elbow;
    /// <summary>
    /// Stab kick amount: WhittleZone adds 1 per cut, it decays at 4 per second, and it tilts the
    /// knife aim upward.
    /// </summary>
    public float hitWood = 0;

    // Use this for initialization
    void Start () {
        // Kept so cursorHideTimer can be restored to its inspector value on Fire1 release or mouse
        // exit.
        cursorHideTimerStart = cursorHideTimer;
    }
	
	// Update is called once per frame
	void Update () {

        // Keyboard input runs first so the flags set by knifeToggle this frame are acted on by
        // knifeUp and knifeDown right after.
        keyBoardControls(); //NEW

        knifeUp(); //NEW
        knifeDown(); //NEW
        mouseCursorTrack();

        if (Input.GetButtonUp("Fire1"))
        {
            holding = false;
            cursorHideTimer = cursorHideTimerStart;
        }

        if (holding == true && knifeAvailable == true)
        {
            // Counts down only while dragging: the closed hand shows for cursorHideTimer seconds,
            // 0.5 by default, then the cursor stays hidden for the rest of the drag.
            cursorHideTimer -= Time.deltaTime;
            if (cursorHideTimer > 0)
            {
                Cursor.visible = true;
                Cursor.SetCursor(cursorHandClosed, hotSpot, cursorMode);
            }
            else if (cursorHideTimer <= 0)
            {
                Cursor.visible = false;
            }
            moveKnife();
        }
        else if (holding == false && whittleWoodController.mouseOver == false && whittleWoodController.turning == false && overKnife == false && hiddenMouseTimer >= 3.0f)
        {
            // Skipped while arrow keys keep the cursor hidden (see keyBoardControls).
            Cursor.visible = true;
            Cursor.SetCursor(null, Vector2.zero, cursorMode);
        }

        if (knifeAvailable == true && holding == false)
        {
            // When not held, the knife eases toward y = 0 and keeps its x and z; Lerp by deltaTime
            // closes about 1.7% of the gap per frame at 60 fps.
            Vector3 knifeDestination = knifeObj.transform.position;
            knifeDestination.y = 0;
            knifeObj.transform.position = Vector3.Lerp(knifeObj.transform.position, knifeDestination, Time.deltaTime);
        }

        // Decay, then clamp: a value above 1 snaps to 0, so a cut landing while the kick is still
        // at 0.5 gives 1.5 and resets to 0.
        if (hitWood> 0) hitWood -= Time.deltaTime*4;

        if (hitWood > 1) hitWood = 0;

        // At hitWood = 1 this adds 2 units of up to the aim direction, so a cut briefly tips the
        // blade.
        var stabDir = Vector3.up * hitWood * 2;

        // Three sines at slightly different rates and phases give a wobble of at most 0.1 per
        // axis; with t = time × π the middle one repeats every 2 seconds.
        float t = Time.time * Mathf.PI;
        var jiggle = new Vector3(Mathf.Sin(t * .95f + .333f), Mathf.Sin(t), Mathf.Sin(t * 1.05f + 1.224f)) * 0.1f;

        // The forward axis points from the knife child toward the Elbow, bent by jiggle and stab;
        // LookRotation takes world down as its up hint, and the Lerp at 10 per second smooths the
        // turn.
        var dir = -(knifeObjSub.transform.position- Elbow.transform.position)+ jiggle + stabDir;

        dir.Normalize();

        var rotTarget = Quaternion.LookRotation(dir, -Vector3.up);
        knifeObjSub.transform.rotation = Quaternion.Lerp(knifeObjSub.transform.rotation, rotTarget, Time.deltaTime*10);

        // Compared before lastKnifePosY is overwritten, so movingUp reflects this frame's change
        // of the child, from mouse and key movement alike.
        movingUp = lastKnifePosY < knifeObjSub.transform.position.y;



        lastKnifePosY = knifeObjSub.transform.position.y;

    }

    void OnMouseEnter()
    {
        if (holding == false)
        {
            Cursor.visible = true;
            Cursor.SetCursor(cursorHandOpen, hotSpot, cursorMode);
        }
    }

    void OnMouseOver()
    {
        overKnife = true;
        if (Input.GetButtonDown("Fire1"))
        {
            // Once the knife is open a click grabs it; the opening click itself leaves holding
            // false until a later click.
            if (knifeState > 0)
            {
                holding = true;
            }
            else if (knifeState == 0 && gameController.knifeAvailable == true)
            {
                knifeAnim.SetBool("open", true);
                // The wood appears two seconds after opening, and the open sound plays only the
                // first time because knifeOpenPlayed stays set.
                StartCoroutine(WaitAndWood(2.0f));
                knifeState++;
                if (knifeOpenPlayed == false)
                {
                    whittleSFX.knifeOpenSound.Play();
                    knifeOpenPlayed = true;
                }
                
            }
        }
       
        if(Input.GetButtonUp("Fire1"))
        {
            Cursor.visible = true;
            Cursor.SetCursor(cursorHandOpen, hotSpot, cursorMode);
        }

    }

    void OnMouseExit()
    {
        overKnife = false;
        if (holding == false)
        {
            Cursor.visible = true;
            Cursor.SetCursor(null, Vector2.zero, cursorMode);
            cursorHideTimer = cursorHideTimerStart;
        }
    }

    void moveKnife()
    {
        lastMouseY = currentMouseY;
        // Adding 5 on z puts the screen point 5 units into the scene; only the resulting y is
        // applied, so the knife slides vertically under the cursor.
        Vector3 knifeDestination = Camera.main.ScreenToWorldPoint((Input.mousePosition + Vector3.forward * 5));
        Vector3 knifeMover = knifeObj.transform.position;
        knifeMover.y = knifeDestination.y;
        knifeObj.transform.position = knifeMover;
    }

    //NEW
    void knifeToggle(bool isKnifeUp)
    {  
        // The up and down flags are kept mutually exclusive, so a key press reverses any travel in
        // progress.
        if (isKnifeUp)
        {
            knifingUp = true;
            knifingDown = false;
        }
        else if (isKnifeUp==false)
        {
            knifingUp = false;
            knifingDown = true;
        }
    }

    void knifeUp()
    {
        if (knifingUp)
        {
            knifingDown = false;
            // Travels at knifeSpeed units per second and ends the travel once y reaches maxY.
            if (knifeObj.transform.position.y < maxY)
            {
                knifeObj.transform.Translate(0f, knifeSpeed * Time.deltaTime, 0f);
            }
            else {knifingUp = false;}
        }
    }

    void knifeDown()
    {
        if (knifingDown)
        {
            knifingUp = false;
            if (knifeObj.transform.position.y > minY)
            {
                knifeObj.transform.Translate(0f, -knifeSpeed * Time.deltaTime, 0f);
            }
            else {knifingDown = false;}
        }
    }

    void mouseCursorTrack()
    {
        lastMouseY2 = currentMouseY2;
        currentMouseY2 = Input.mousePosition.y;
        // Any vertical mouse movement re-shows a cursor hidden by key input or dragging;
        // horizontal movement alone does not.
        if (lastMouseY2 != currentMouseY2)
        {
            Cursor.visible = true;
        }
    }

    public void keyBoardControls()
    {
        //new
        if (Input.GetAxis("Vertical") != 0 || Input.GetAxis("Horizontal") != 0)
        {
            // Any arrow input hides the cursor and restarts the 3-second count before it may
            // return.
            Cursor.visible = false;
            hiddenMouseTimer = 0;
        }
        else
        {
            hiddenMouseTimer += Time.deltaTime;
            if (hiddenMouseTimer >= 3.0f) {Cursor.visible = true;}
        }
        //end new

        if (Input.GetAxis("Vertical")>0)
        {
            // Each direction first tries to open the knife; vertical keys start travel only once
            // knifeState is above 0, while horizontal keys rotate the wood in any state.
            openKnifeKeys();
            if (knifeState > 0)
            {
                knifeToggle(true);
            }
        }
        if (Input.GetAxis("Vertical")<0)
        {
            openKnifeKeys();
            if (knifeState> 0)
            {
                knifeToggle(false);
            }   
        }
        if (Input.GetAxis("Horizontal")>0)
        {
            openKnifeKeys();
            whittleWoodController.rotateLeft();
        }
        if (Input.GetAxis("Horizontal")<0)
        {
            openKnifeKeys();
            whittleWoodController.rotateRight();
        }
    }


    void openKnifeKeys()
    {
        if (knifeState == 0 && gameController.knifeAvailable == true)
        {
            knifeAnim.SetBool("open", true);
            // Unlike the click path, knifeState rises only after a one-second delay, so arrow keys
            // cannot move the knife during that second.
            StartCoroutine(WaitAndOpenKnife());
            StartCoroutine(WaitAndWood(2.0f));
            if (knifeOpenPlayed == false)
            {
                whittleSFX.knifeOpenSound.Play();
                knifeOpenPlayed = true;
            }
        }
    }

    IEnumerator WaitAndOpenKnife()
    {
        yield return new WaitForSeconds(1.0f);
        knifeState++;
    }

    IEnumerator WaitAndWood(float woodTime)
    {
        yield return new WaitForSeconds(woodTime);
        woodObj.SetActive(true);
        if (firstNewWoodSoundPlayed == false)
        {
            whittleSFX.newWoodSound.Play();
            firstNewWoodSoundPlayed = true;
        }
    }
}
