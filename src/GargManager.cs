/*
 * Runs one round of a piece-fitting puzzle. If timer starts below zero, it shows a countdown
 * banner first, then a minutes:seconds clock measured against End, and finally requests the
 * victory or fail scene once through the shared TransitionManager. Fire or the down key either
 * fires the selected, unlocked piece through its GargPiece, or raycasts to select a new piece.
 * PieceFit, called when a piece locks, moves the static correctPiece from gPiece1 to gPiece3 and
 * raises the shared lock and start heights. Each frame, Update also chooses between the system
 * cursor with a custom texture and on-screen rotate or grab sprites placed at the selected piece.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GargManager : MonoBehaviour
{
    /// <summary>
    /// Number of pieces locked so far. PieceFit compares it with 1, 2 and 3, which float increments
    /// of one reach exactly.
    /// </summary>
    public float correctCount;
    public bool gargTry;
    /// <summary>
    /// Transform last hit by the raycast in Fire. Update and Fire read its GargPiece for selected,
    /// isLocked and isTrying.
    /// </summary>
    Transform currentPiece;

    /// <summary>
    /// These are static so pieces can read them. lockPointY is the height a piece moves to when
    /// fitted or tried, and startPointY is where a selected piece waits. Statics outlive scene
    /// loads, so Start resets them.
    /// </summary>
    public static float lockPointY;
    public static float startPointY;

    //handle flip/switch mode here
    public static bool mouseMove;

    //pieces
    public GameObject gPiece1;

    public GameObject gPiece2;

    public GameObject gPiece3;

    /// <summary>
    /// The piece that must be fitted next. GargMover.gargFire compares instance IDs against it.
    /// </summary>
    public static GameObject correctPiece;

    public AudioSource TryPieceFailSFX;
    public AudioSource TryPieceWinSFX;
    public AudioSource WinSFX;
    public AudioSource EndSFX;

    public AudioSource WooshSFX;

    public GameObject CursorParent;
    public GameObject RotSprite;
    public GameObject PointerSprite;
    public GameObject GrabSprite;

    public int timertext;
    //end timer
    public float End = 666;
    /// <summary>
    /// Seconds since the scene started, added to whatever value it begins with. A negative starting
    /// value produces the countdown in Update.
    /// </summary>
    public float timer;


    public MatchText bannerText;

    public MatchText timeText;

    public bool gamestart;

    bool win;
    bool gotEnd;
    public string VictoryScene;
    public string VictoryBlock;

    public string FailScene;
    public string FailBlock;
    /// <summary>
    /// Ensures only one SwipeIn transition is requested, whether for victory or failure.
    /// </summary>
    bool loadedScene;

    public Texture2D CursorTex;

    /// <summary>
    /// Used only to push the cursor sprites toward the viewer; the raycasts go through Camera.main.
    /// </summary>
    public Camera camera;

    public void TurnOnCursor(bool on)
    {
        if (on)
        {
            // A hotspot of Vector2.zero puts the click point at the texture's top-left corner.
            // Passing null below restores the system cursor.
            Cursor.SetCursor(CursorTex, Vector2.zero, CursorMode.Auto);
        }
        else
        {
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        }
    }
    // Use this for initialization
    void Start()
    {
        // Multiplies rather than sets, so a pitch of 1 becomes 0.5.
        TryPieceWinSFX.pitch *= .5f;

        //matching variables
        mouseMove = true;
        startPointY = -.75f;
        lockPointY = -1.5f;
        correctPiece = gPiece1;
        timeText.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // All cursor visuals are switched off at the start of each frame, so only the branch below
        // that applies turns its parts back on.
        RotSprite.SetActive(false);
        PointerSprite.SetActive(false);
        GrabSprite.SetActive(false);

        TurnOnCursor(false);

        if (currentPiece != null)
        {
            GargPiece currentPiecePlus = currentPiece.GetComponent<GargPiece>();

            if (currentPiecePlus != null && currentPiecePlus.selected && !currentPiecePlus.isLocked)
            {
                if (!currentPiecePlus.isTrying)
                {
                    RotSprite.SetActive(true);
                    PointerSprite.SetActive(true);
                }
                else
                {
                    GrabSprite.SetActive(true);
                }
                // Centres the sprites on the piece, then moves them 2 units toward the camera so
                // they draw in front of it.
                CursorParent.transform.position = currentPiecePlus.transform.position;

                Vector3 pos = camera.transform.position - CursorParent.transform.position;
                CursorParent.transform.position += pos.normalized * 2;


                // The system cursor is hidden and locked while a piece is being handled, because
                // the mouse then drives the piece and the sprites stand in for the pointer.
                Cursor.visible = false;
                Cursor.lockState = CursorLockMode.Locked;
            }
            else
            {
                // The custom texture appears only while the pointer is over some collider within
                // 100 units.
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                bool ishit = Physics.Raycast(ray, out hit, 100f);
                if (ishit)
                {
                    TurnOnCursor(true);
                }


                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
            }
        }
        else
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            bool ishit = Physics.Raycast(ray, out hit, 100f);
            if (ishit)
            {
                TurnOnCursor(true);
            }


            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }

        timer += Time.deltaTime;
        // Countdown bands by timer: below -3 nothing shows, from -3 to -1 the intro banner, from
        // -1 to 0 START!!, then play begins. A timer starting at -4 gives one blank second, then
        // two seconds and one second of banners.
        if(!gamestart)
        {
            if(timer < -3f)
            {
                gamestart = false;
                bannerText.gameObject.SetActive(false);
            }
            else if(timer < -1f)
            {
                gamestart = false;
                bannerText.gameObject.SetActive(true);
                bannerText.setText("FIX THAT GARG!!");
            }
            else if(timer < 0f)
            {
                bannerText.setText("START!!");
            }
            else
            {
                bannerText.gameObject.SetActive(false);
                gamestart = true;
            }
        }
        if(gamestart)
        {
            timeText.gameObject.SetActive(true);

            var timeleft = End - timer;

            // Once time runs out, the clock stays at 0:00 instead of going negative.
            if(timeleft > 0)
            {
                // With timeleft = 125, minutes = 2 and seconds = 5, so the text shows "2:05".
                int minutes = (int)(timeleft / 60f);
                int seconds = (int)(timeleft % 60f);

                timeText.setText(minutes+":"+seconds.ToString("00"));
            }
            else
            {
                timeText.setText("0:00");
            }

            // Input is read only after the countdown ends, so early presses select nothing.
            if ((Input.GetButtonDown("Fire1") ||Input.GetButtonDown("MainAction")) || Input.GetKeyDown("down"))
            {
                StartCoroutine(Fire());
            }
        }

        // Win takes precedence: once it is set, the timer reaching End no longer triggers the fail
        // transition.
        if(win)
        {
            if(!gotEnd)
            {
                if(!loadedScene)
                {
                    loadedScene = true;
                    Cursor.visible = true;
                    Cursor.lockState = CursorLockMode.None;
                    TurnOnCursor(false);
                    // Scene and block names come from the inspector fields, and loadedScene keeps
                    // this from repeating on later frames.
                    SingletonPrefab<TransitionManager>.Instance.SwipeIn(VictoryScene, true, VictoryBlock,0,true);
                    WinSFX.Play();
                }

                gotEnd = true;
            }
            
        }
        else
        {
            // Fails when timer reaches End without a win. With End at 666 and timer starting at 0,
            // that happens after 666 seconds.
            if(timer >= End)
            {
                if (!loadedScene)
                {
                    loadedScene = true;
                    EndSFX.Play();
                    Cursor.visible = true;
                    Cursor.lockState = CursorLockMode.None;
                    TurnOnCursor(false);
                    SingletonPrefab<TransitionManager>.Instance.SwipeIn(FailScene, true, FailBlock, 0, true);
                }
            }
        }

    }

    /// <summary>
    /// Handles one press. If the current piece is selected and unlocked, it fires that piece.
    /// Otherwise the pointer ray picks a new piece, so a locked current piece simply lets the next
    /// one be chosen.
    /// </summary>
    public IEnumerator Fire()
    {

        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        bool objectHit = false;

        if (currentPiece != null)
        {
            GargPiece currentPiecePlus = currentPiece.GetComponent<GargPiece>();

            if (currentPiecePlus != null && currentPiecePlus.isLocked)
            {
            }
            else
            {
                if (currentPiecePlus != null && currentPiecePlus.selected)
                {
                    // Pitch is drawn from 0.9 to 1.1 so repeated woosh sounds vary.
                    WooshSFX.pitch = UnityEngine.Random.Range(.9f, 1.1f);
                    WooshSFX.Play();
                    StartCoroutine(currentPiece.GetComponent<GargPiece>().gargFire());
                    objectHit = true;
                }
            }
        }

        if (!objectHit)
        {
            if (Physics.Raycast(ray, out hit, 100f))
            {
                WooshSFX.pitch = UnityEngine.Random.Range(.9f, 1.1f);
                WooshSFX.Play();
                Debug.Log("selected " + hit.transform.name);
                // The hit object becomes the current piece, and its GargPiece component receives
                // gargSelected.
                currentPiece = hit.transform;
                StartCoroutine(currentPiece.GetComponent<GargPiece>().gargSelected());
            }
        }

            yield return null;

    }

    /// <summary>
    /// Called once per lock. Counts 1 and 2 choose the next correct piece, and 3 ends the round
    /// with a win.
    /// </summary>
    public IEnumerator PieceFit()
    {
        correctCount++;

        if (correctCount == 1)
        {
            correctPiece = gPiece2;
        }
        else if (correctCount == 2)
        {
            correctPiece = gPiece3;
        }
        else if (correctCount == 3)
        {
            print("YOU WIN MOTHER FISHER");
            bannerText.setText("SUCCESS!!");
            bannerText.gameObject.SetActive(true);
            win = true;
        }

        // Both heights rise by 0.54 per fit so the next piece stacks above. After the first fit,
        // lockPointY goes from -1.5 to -0.96 and startPointY from -0.75 to -0.21.
        lockPointY += .54f;
        startPointY += .54f;


        yield break;
    }

    //reset button
    public IEnumerator Restart()
    {
        // Reloading the Gargoyle scene rebuilds every scene object. Only the statics carry over,
        // and Start resets them.
        Application.LoadLevel ("Gargoyle");
        yield break;
    }


    //force reset on quit
    void OnDestroy()
    {
        // Restores the system cursor, visible and unlocked, so leaving the scene mid-selection
        // does not leave it hidden or locked.
        TurnOnCursor(false);
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }
}
