/*
 * Handles one cuttable segment of the wood. A blade entering the zone counts as a cut only when
 * the zone is ready and the knife is held and moving up; each cut spawns a chip, plays a sound,
 * lowers hp and kicks the knife. At hp 0 the zone hides its wood piece, marks itself done and sets
 * its piece flag on WhittleWoodController, and a zone whose neighbor is done becomes ready, so the
 * cuts go in chain order. The reset methods restore hp, ready and the wood for the next object.
 */
using UnityEngine;

public class WhittleZone : MonoBehaviour
{

    public WhittleSFX whittleSFX;

    /// <summary>
    /// Cuts needed: 2 by default, 5 after resetPieceBig; Start saves the inspector value for
    /// resetPiece.
    /// </summary>
    public int hp = 2;
    int hpStart;
    public bool knifeInZone = false;
    public GameObject associatedWood;
    public GameObject[] woodChips;
    int randomWoodChip;
    public bool done=false;
    /// <summary>
    /// A zone that starts not ready becomes ready only once whittleZoneNeighbor is done; the reset
    /// methods restore the starting value.
    /// </summary>
    public bool ready=false;
    public WhittleZone whittleZoneNeighbor;
    public WhittleWoodController whittleWoodController;
    public KnifeController knifeController;
    bool readyStart;
    /// <summary>
    /// 0 to 4 selects which of the five piece flags this zone sets and clears; any other value
    /// touches no flag.
    /// </summary>
    public int pieceNumber;

    // Use this for initialization
    void Start ()
    {
        hpStart = hp;
        readyStart = ready;
	}
	
	// Update is called once per frame
	void Update ()
    {
        randomWoodChip = UnityEngine.Random.Range(0, woodChips.Length);
        if (hp <= 0)
        {
            // The active check makes the final chip spawn once, while done and the piece flag are
            // set again on every frame that hp stays at or below 0.
            if(associatedWood.activeInHierarchy == true)
            {
                associatedWood.SetActive(false);
                makeChip();
            }

            updateParentWhenDone();
            done = true;
        }

        if (whittleZoneNeighbor)
        {
            if (whittleZoneNeighbor.done)
            {
                ready = true;
            }
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.name == "Blade")
        {
            knifeInZone = true;

            // hp still drops after done, but no chip or sound is made then.
            if(ready == true && knifeController.holding == true && knifeController.movingUp == true)
            {
                if (done == false)
                {
                    makeChip();
                    whittleSFX.playRandomWhittleSound();
                }
                hp--;
                knifeController.hitWood++;
            }

        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name == "Blade")
        {
            knifeInZone = false;
        }
    }

    void makeChip()
    {
        Instantiate(woodChips[randomWoodChip],gameObject.transform.position, Quaternion.identity);
    }

    public void resetPiece()
    {
        hp = hpStart;
        done = false;
        // With done now false this clears the zone's piece flag on the controller.
        updatePieceDone();
        ready = readyStart;
        associatedWood.SetActive(true);
    }

    public void resetPieceBig()
    {
        // Used for the sixth and seventh objects: five cuts, and the wood piece scaled to half
        // height on y.
        hp = 5;
        done = false;
        updatePieceDone();
        ready = readyStart;
        associatedWood.SetActive(true);
        associatedWood.transform.localScale = new Vector3(1f,0.5f,1f);
    }

    public void updateParentWhenDone()
    {
        if (done == true)
        {
            if (pieceNumber == 0)
            {
                whittleWoodController.piece1Done = true;
            }
            else if (pieceNumber == 1)
            {
                whittleWoodController.piece2Done = true;
            }
            else if (pieceNumber == 2)
            {
                whittleWoodController.piece3Done = true;
            }
            else if (pieceNumber == 3)
            {
                whittleWoodController.piece4Done = true;
            }
            else if (pieceNumber == 4)
            {
                whittleWoodController.piece5Done = true;
            }
        }
    }

    public void updatePieceDone()
    {
        if (done == false)
        {
            if (pieceNumber == 0)
            {
                whittleWoodController.piece1Done = false;
            }
            else if (pieceNumber == 1)
            {
                whittleWoodController.piece2Done = false;
            }
            else if (pieceNumber == 2)
            {
                whittleWoodController.piece3Done = false;
            }
            else if (pieceNumber == 3)
            {
                whittleWoodController.piece4Done = false;
            }
            else if (pieceNumber == 4)
            {
                whittleWoodController.piece5Done = false;
            }
        }
    }

}
