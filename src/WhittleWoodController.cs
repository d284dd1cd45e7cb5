/*
 * Manages the wood being whittled: rotation by mouse drag or keys, spawning each new object under
 * the first child, and the result cycle after all five zones are cut. WhittleZone sets the piece
 * flags; checkWood turns a full set into youMadeAState 1, and processResults waits 1.2 seconds,
 * runs the flowchart block for the current object and hides the knife. WaitAndReset, started
 * through waitandReset, drops the finished object, updates the counter and calls resetWood, which
 * spawns the next object or, once eight are made, runs "END GAME".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fungus;
using UnityEngine;

public class WhittleWoodController : MonoBehaviour {

    public Flowchart gameFlowChart;

    public WhittleSFX whittleSFX;

    public RDWGameController gameController;

    public FadeAndChangeScene fadeAndChangeScene;

    public KnifeController knifeController;

    public IMadeA iMadeA;

    public Vector2 hotSpot = Vector2.zero;
    public Texture2D cursorRotate;
    public CursorMode cursorMode = CursorMode.Auto;

    public float turnSpeed;

    public bool turning = false;

    public GameObject woodObj;

    public bool mouseOver = false;

    public float cursorHideTimer = 0.5F;
    float cursorHideTimerStart;

    public GameObject[] whittleObjs;

    public WhittleZone[] whittleZones;
    private float timeUntilClearUI = 2f;

    public GameObject currentWhittleObj;

    public GameObject lastWhittleObj1;
    public GameObject lastWhittleObj2;

    bool whittleLastMatch = false;

    /// <summary>
    /// Index into whittleObjs of the current object; it starts at 0 and rises by one on every
    /// resetWood, so whittleObjs needs an entry for each object spawned.
    /// </summary>
    int orderedWhittleObj = 0;
    int randomWhittleObj;
    public int lastRandomObj;

    /// <summary>
    /// Set when a complete object is detected, so checkWood fires once per object until resetWood
    /// clears it.
    /// </summary>
    bool gonnaReset = false;

    /// <summary>
    /// processResults also sets 4 after showing the results and does nothing further in that state.
    /// </summary>
    public int youMadeAState = 0; //0 neutral (empty), 1  clear wood, 2 waiting, 3 youMade

    bool lastWhittleToggle = false;
    string currentObjName;

    float timeUntilClearUIStart;

    public bool piece1Done = false;
    public bool piece2Done = false;
    public bool piece3Done = false;
    public bool piece4Done = false;
    public bool piece5Done = false;

    bool gameOver;

    // Use this for initialization
    void Start () {
        randomWhittleObj = UnityEngine.Random.Range(0, 6);
        cursorHideTimerStart = cursorHideTimer;
        // The first object is whittleObjs[0], placed at its prefab's position and rotation and
        // parented under this object's first child.
        var tmpObj = Instantiate(whittleObjs[orderedWhittleObj], whittleObjs[orderedWhittleObj].transform.position, whittleObjs[orderedWhittleObj].transform.rotation);

        tmpObj.transform.parent = gameObject.transform.GetChild(0);

        currentWhittleObj = tmpObj;

        lastRandomObj = orderedWhittleObj;

        timeUntilClearUIStart = timeUntilClearUI;
    }
	
	// Update is called once per frame
	void Update () {

        print("you made a state is " + youMadeAState);
        randomWhittleObj = UnityEngine.Random.Range(0, 6);

        // checkWood runs before processResults so a change to state 1 is handled in the same
        // frame.
        checkWood();

        processResults();

        if (Input.GetButtonUp("Fire1"))
        {
            turning = false;
            // The next turn shows the cursor for the full delay again before hiding it.
            cursorHideTimer = cursorHideTimerStart;
        }

        if (Input.GetKeyDown("space"))
        {
        }


        // A mouse drag turns the wood at turnSpeed degrees per second about z; the cursor shows
        // for cursorHideTimer seconds, then hides.
        if (turning==true)
        {
            woodObj.transform.Rotate(new Vector3(0, 0, turnSpeed * Time.deltaTime));
            cursorHideTimer -= Time.deltaTime;
            if (cursorHideTimer > 0)
            {
                Cursor.visible = true;
            }
            else if (cursorHideTimer <= 0)
            {
                Cursor.visible = false;
            }
        }

    }

    /// <summary>
    /// Keys turn twice as fast as a drag; this one turns by negative z.
    /// </summary>
    public void rotateLeft()
    {
        woodObj.transform.Rotate(new Vector3(0, 0, -turnSpeed * Time.deltaTime*2));
    }

    public void rotateRight()
    {
        woodObj.transform.Rotate(new Vector3(0, 0, turnSpeed * Time.deltaTime*2));
    }

    void OnMouseEnter()
    {
        Cursor.visible = true;
        Cursor.SetCursor(cursorRotate, hotSpot, cursorMode);
        
    }

    void OnMouseOver()
    {
        mouseOver = true;
        if (Input.GetButtonDown("Fire1"))
        {
            turning = true;
        }

    }

    void OnMouseExit()
    {
        mouseOver = false;

        if (turning == false)
        {
            Cursor.visible = true;
            Cursor.SetCursor(null, Vector2.zero, cursorMode);
        }
    }

    

    /// <summary>
    /// Runs after updateCounter, so totalMadeInt already includes the finished object: up to 5 made
    /// gives the normal zone reset, 6 and 7 the 5-hit big reset, and 8 runs the end block once
    /// instead of spawning.
    /// </summary>
    public void resetWood()
    {
        whittleSFX.newWoodSound.Play();

        // Incremented before spawning, so the k-th finished object leads to whittleObjs[k], and
        // lastRandomObj follows it for the result lookup.
        orderedWhittleObj++;

        if (gameController.totalMadeInt <= 5)
        {
            for (int i = 0; i < whittleZones.Length; i++)
            {
                whittleZones[i].resetPiece();
            }
            var tmpObj = Instantiate(whittleObjs[orderedWhittleObj], whittleObjs[orderedWhittleObj].transform.position, whittleObjs[orderedWhittleObj].transform.rotation);

            tmpObj.transform.parent = gameObject.transform.GetChild(0);

            currentWhittleObj = tmpObj;
        }
        else if (gameController.totalMadeInt == 6)
        {
            for (int i = 0; i < whittleZones.Length; i++)
            {
                whittleZones[i].resetPieceBig();
            }
            randomWhittleObj = 6;

            var tmpObj = Instantiate(whittleObjs[orderedWhittleObj], whittleObjs[orderedWhittleObj].transform.position, whittleObjs[orderedWhittleObj].transform.rotation);

            tmpObj.transform.parent = gameObject.transform.GetChild(0);

            currentWhittleObj = tmpObj;
        }
        else if (gameController.totalMadeInt == 7)
        {
            for (int i = 0; i < whittleZones.Length; i++)
            {
                whittleZones[i].resetPieceBig();
            }
            randomWhittleObj = 7;

            var tmpObj = Instantiate(whittleObjs[orderedWhittleObj], whittleObjs[orderedWhittleObj].transform.position, whittleObjs[orderedWhittleObj].transform.rotation);

            tmpObj.transform.parent = gameObject.transform.GetChild(0);

            currentWhittleObj = tmpObj;
        } else if (gameController.totalMadeInt == 8 && !gameOver)
        {
            StopCoroutine(WaitAndReset());
            StopCoroutine(WaitAndShowUI());
            gameFlowChart.ExecuteBlock("END GAME");
            gameOver = true;
        }

        lastRandomObj = orderedWhittleObj;

        gonnaReset = false;
        

    }

    public void checkWood()
    {
        // Zones still marked done set these flags again every frame until resetWood resets them,
        // so gonnaReset is what keeps this from triggering twice.
        if (piece1Done == true && piece2Done == true && piece3Done == true && piece4Done == true && piece5Done == true && gonnaReset == false)
        {
            piece1Done = false;
            piece2Done = false;
            piece3Done = false;
            piece4Done = false;
            piece5Done = false;

            for (int i = 0; i < whittleZones.Length; ++i)
            {

            }
            youMadeAState = 1; //show you did it screen etc.

            gonnaReset = true;
        }

    }

    

    /// <summary>
    /// Maps lastRandomObj 0 to 7 onto the flowchart blocks numbered 1 to 8; any other value runs no
    /// block.
    /// </summary>
    public void resultsRobertCheck()
    {
        print("run resultsRobertCheck()");
        if(lastRandomObj == 0)
        {
            gameFlowChart.ExecuteBlock("ROBERT1");
        } else if(lastRandomObj == 1)
        {
            gameFlowChart.ExecuteBlock("ROBERT2");
        }
        else if (lastRandomObj == 2)
        {
            gameFlowChart.ExecuteBlock("ROBERT3");
        }
        else if (lastRandomObj == 3)
        {
            gameFlowChart.ExecuteBlock("ROBERT4");
        }
        else if (lastRandomObj == 4)
        {
            gameFlowChart.ExecuteBlock("ROBERT5");
        }
        else if (lastRandomObj == 5)
        {
            gameFlowChart.ExecuteBlock("ROBERT6");
        }
        else if (lastRandomObj == 6)
        {
            gameFlowChart.ExecuteBlock("ROBERT7");
        }
        else if (lastRandomObj == 7)
        {
            gameFlowChart.ExecuteBlock("ROBERT8");
        }
    }

    /// <summary>
    /// State 0 hides the "you made" display every frame; state 1 starts one WaitAndShowUI, and
    /// state 3, reached 1.2 seconds later, shows the results once and moves to 4.
    /// </summary>
    public void processResults()
    {
        //0 neutral (empty), 1  clear wood, 2 waiting, 3 youMade
        if (youMadeAState == 0)
        {
            //nothing to display yet
            gameController.youMadeA(false, String.Empty);
        }
        else if (youMadeAState == 1)
        {
            //clear wood
            //start waiting. THEN youMade state.
            StartCoroutine(WaitAndShowUI());
        }
        else if (youMadeAState == 3)
        {
            resultsRobertCheck();
            iMadeA.hideKnife();

            print("check the results");
            youMadeAState = 4;
        }
    }


    public void updateLastRandomObj()
    {

    }


    public void updateYouMadeAScreen()
    {
    }

    IEnumerator WaitAndShowUI()
    {
        // Set before the first yield, which StartCoroutine runs at once, so processResults cannot
        // start a second copy on the next frame.
        youMadeAState = 2;
        yield return new WaitForSeconds(1.2f);
        youMadeAState = 3;
    }

    IEnumerator WaitAndReset()
    {
        yield return new WaitForSeconds(0.5f);

        // Half a second in, the object stops being kinematic so physics drops it, and the knife
        // becomes available again.
        currentWhittleObj.GetComponent<Rigidbody>().isKinematic = false;
        knifeController.knifeAvailable = true;
        whittleSFX.playRandomWoodFall();

        yield return new WaitForSeconds(1.0f);
        // The counter rises a second before resetWood, which chooses the next piece from the new
        // total.
        gameController.updateCounter();

        yield return new WaitForSeconds(1.0f);

        resetWood();
    }

    public void waitandReset()
    { 
        StartCoroutine(WaitAndReset());
    }

    void OnDestroy()
    {
        StopCoroutine(WaitAndReset());
        StopCoroutine(WaitAndShowUI());
    }

}
