/*
 * Controls a student and a door: the door opens at Start, and studentRise is triggered from
 * elsewhere. A money projectile shows the money, plays "get money" and is destroyed. WaitAndFade
 * then runs a timed sequence: hands become unavailable at once, the student fades after 1 s, the
 * door closes after 2 s, and gotMoney is set after 4 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StudentScript : MonoBehaviour {

    public GameFlow gameFlow;

    public GameObject money;
    public Animator studentAnim;
    public Animator doorAnim;

    public bool gotMoney;

    public bool hideHand;


	// Use this for initialization
	void Start () {
        doorAnim.SetBool("open", true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.name == "Projectile Hand Money(Clone)")
        {
            money.SetActive(true);

            studentAnim.SetBool("get money", true);

            Destroy(other.gameObject);

            // Each money hit starts its own sequence, so two hits would run two overlapping
            // timelines.
            StartCoroutine(WaitAndFade());
        }
    }

    public void studentRise()
    {
        studentAnim.SetBool("rise", true);
    }
    
    IEnumerator WaitAndFade()
    {
        gameFlow.handsAvailable = false;

        yield return new WaitForSeconds(1);
        studentAnim.SetBool("fade", true);

        yield return new WaitForSeconds(1);
        doorAnim.SetBool("open", false);

        yield return new WaitForSeconds(2);
        // Set last, 4 seconds after the hit, once the fade and door close have run.
        gotMoney = true;
    }
}
