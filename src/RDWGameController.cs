/*
 * Runs the whittling game's intro and counters: it hides the knife, shows a banner and the
 * announcer at 1.5 seconds, then at 3.5 seconds shows the knife and sets knifeAvailable, which
 * KnifeController checks before opening. It also toggles the "you made" display and keeps the
 * count of finished objects that WhittleWoodController reads to pick the next piece.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RDWGameController : MonoBehaviour {

    public WhittleSFX whittleSFX;
    public WhittleWoodController whittleWoodController;

    public GameObject[] youMadeStuff;
    public GameObject[] currentObj;
    private GameObject lastObj;
    public int currentObjIndex = 0;

    public Text youMadeText;
    private bool youMadeActive = false;

    public Text totalMadeText;
    public int totalMadeInt = 0;

    public MatchText totalNumMatchText;

    public GameObject bannerKnifeThatStick;

    public bool knifeAvailable = false;

    public GameObject knifeObj;

    public AudioSource announcer;


    private float timeSinceStart = 0;
    /// <summary>
    /// Intro step: 0 hide knife, 1 waiting for the banner, 2 waiting to reveal the knife, 3 done;
    /// each step runs once because it increments the count.
    /// </summary>
    private int stepCount = 0;

    public float timeUntilGameOver = 60f;


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
        timeUntilGameOver -= Time.deltaTime;
        if (timeUntilGameOver <= 0)
        {
        }

        timeSinceStart += Time.deltaTime;

        // Steps are checked against total time since start, so the knife appears at 3.5 seconds,
        // two seconds after the banner, and at most one step advances per frame.
        if (stepCount == 0)
        {
            Debug.Log("Starting whittling");
            knifeObj.SetActive(false);
            stepCount++;
        } else if(timeSinceStart > 1.5f & stepCount == 1)
        {
            Debug.Log("Whittling announce");
            bannerKnifeThatStick.SetActive(true);
            announcer.Play();
            stepCount++;
        } else if(timeSinceStart > 3.5f & stepCount == 2)
        {
            Debug.Log("Whittling announce off");
            bannerKnifeThatStick.SetActive(false);
            knifeObj.SetActive(true);
            knifeAvailable = true;
            stepCount++;
        }

        if (Input.GetKeyDown("space"))
        {
        }

	}
    
    /// <summary>
    /// Shows or hides every "you made" object and the finished object at
    /// whittleWoodController.lastRandomObj; turning on requests the sound once per element, but
    /// WhittleSFX lets at most one through per 3 seconds.
    /// </summary>
    public void youMadeA(bool onOff, string nameOfWoodObj)
    {
        for (int i = 0; i < youMadeStuff.Length; i++)
        {
            youMadeStuff[i].SetActive(onOff);
            
            if (onOff)
            {
                whittleSFX.playYouMadeItSound();
            }
        }
        youMadeText.text = String.Empty + nameOfWoodObj + "!";
        currentObj[whittleWoodController.lastRandomObj].SetActive(onOff);
    }

    /// <summary>
    /// WhittleWoodController.resetWood picks the next piece from this total, so the count must rise
    /// before the reset.
    /// </summary>
    public void updateCounter()
    {
        totalMadeInt++;
        totalNumMatchText.setText(String.Empty+totalMadeInt);
    }
}
