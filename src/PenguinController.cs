/*
 * Moves a penguin in two legs: first to a halfway spot picked by the PenguinCatcher on
 * endTransform, then to the end. Motion is a time-based lerp. escape() or resetLerp() capture the
 * start time, start position and distance, and Update advances the lerp while doLerp is set and
 * gameFlow.gameActive is true. A plain hand projectile halts the penguin, counts one hit, and
 * plays a slap and a squeak. Once a projectile leaves, a one-second cooldown sets escaping again.
 * A money projectile also makes it take the money and dance. idleCheck can pause motion for idle
 * animations.
 */
using UnityEngine;

public class PenguinController : MonoBehaviour {

    public GameFlow gameFlow;
    public PenguinSFX penguinSFX;

    public Rigidbody2D penguinRigid;
    /// <summary>
    /// While true, Update calls escape each frame. The lerpStarted guard inside escape means a new
    /// leg starts only once.
    /// </summary>
    public bool escaping;

    public float maxSpeed = 50;

    public float speed;

    private float startTime;
    private float journeyLength;
    private float fracJourney;

    Vector3 startPosition;
    Vector3 endPosition;
    public Transform halfwayTransform;
    public Transform endTransform;

    public bool doLerp;
    public bool lerpStarted;

    /// <summary>
    /// Counts down after a projectile leaves. cooldownTimeStart keeps the value it resets to.
    /// </summary>
    private float cooldownTime = 1f;
    private bool cooldown;
    private float cooldownTimeStart;

    public GameObject money;
    public bool gotMoney;

    public int penguinSpawnNumber;

    public int spotState;
    // 0 is at halfway point, 1 is at end point

    public Animator penguinAnim;


    /// <summary>
    /// Makes gameFlow.hits rise only once per penguin, however many times it is hit.
    /// </summary>
    private bool gaveHits;

    private AudioSource penguinAudioSource;
    public AudioClip[] waddleSounds;
    private int randomWaddleSound;

    private float stepSoundInterval;
    private float stepSoundIntervalStart;

    public AudioClip[] squeaks;
    private int randomSqueak;

    /// <summary>
    /// These two are re-armed when the cooldown ends, so each new hit sequence plays one squeak and
    /// one slap.
    /// </summary>
    private bool squeakAvailable = true;

    private bool slapsPlayed;


    private float idleCheckTimerStart;

    public float idleCheckTimer = 5f;

    public bool idling;

    private float danceTimer = 3f;



    // Use this for initialization
    void Start () {
        endPosition = endTransform.position;

        cooldownTimeStart = cooldownTime;

        // endTransform must carry a PenguinCatcher. Its randomSpotNumber selects this penguin's
        // halfway spot.
        halfwayTransform = endTransform.GetComponent<PenguinCatcher>().penguinHalfwaySpots[endTransform.GetComponent<PenguinCatcher>().randomSpotNumber].transform;

        // Both objects are looked up by exact scene name.
        gameFlow = GameObject.Find("Game Controller").GetComponent<GameFlow>();
        penguinSFX = GameObject.Find("SFX").GetComponent<PenguinSFX>();

        penguinAudioSource = gameObject.GetComponent<AudioSource>();

        // Picked once per penguin, between 0.5 and 0.71 seconds per waddle step.
        stepSoundInterval = Random.Range(0.5f, 0.71f);
        stepSoundIntervalStart = stepSoundInterval;

        // One squeak is chosen per penguin and reused for all of its hits.
        randomSqueak = Random.Range(0, squeaks.Length);

        idleCheckTimerStart = idleCheckTimer;
    }
	
	// Update is called once per frame
	void Update () {

        // Runs before the movement logic, so a pause it sets applies this frame.
        idleCheck();

        randomWaddleSound = Random.Range(0, waddleSounds.Length);

        if (escaping == true)
        {

            escape();
            penguinAnim.SetBool("shoved", false);


            stepSoundInterval -= Time.deltaTime;

            if (stepSoundInterval <= 0)
            {
                penguinAudioSource.PlayOneShot(waddleSounds[randomWaddleSound], 1f);
                stepSoundInterval = stepSoundIntervalStart;
            }


            // Adding 0.001 on x keeps the direction defined at rest. A zero velocity becomes
            // (0.001, 0), which normalizes to (1, 0).
            Vector2 dir = penguinRigid.velocity.normalized + new Vector2(0.001f, 0); dir.Normalize();
            // Only the z angle of that look rotation is kept and rebuilt as a rotation about z.
            // The lerp by deltaTime then turns the body gradually.
            Vector3 newDir = Quaternion.LookRotation(dir, new Vector3(0, 1, 0)).eulerAngles;
            Quaternion rot = Quaternion.AngleAxis(newDir.z, new Vector3(0, 0, 1));
            penguinRigid.transform.rotation = Quaternion.Lerp(penguinRigid.transform.rotation, rot, Time.deltaTime);

        }

        // A stopped penguin plays the shoved animation and drops its current leg. escape() will
        // later capture a new start point.
        if (escaping == false)
        {
            penguinAnim.SetBool("shoved", true);
            doLerp = false;
            lerpStarted = false;
        }


        if (doLerp == true)
        {
            if (spotState == 0)
            {
                
                if (gameFlow.gameActive == true)
                {


                    // Example: speed 2 and journeyLength 10 give a fraction of 0.6 after 3
                    // seconds. journeyLength is measured to endPosition even on this leg, so the
                    // fraction rate depends on the end distance.
                    float distCovered = (Time.time - startTime) * speed;
                    fracJourney = distCovered / journeyLength;

                    transform.position = Vector3.Lerp(startPosition, halfwayTransform.position, fracJourney);


                    // Unity's Vector3 == compares within a small tolerance. Once the clamped lerp
                    // reaches 1, this arrival check holds and the second leg starts from here.
                    if (transform.position == halfwayTransform.position)
                    {
                        spotState = 1;
                        resetLerp();
                    }
                }
            }

            else if (spotState == 1)
            {
                
                if (gameFlow.gameActive == true)
                {
                    // Not checked for arrival. Once the fraction passes 1, the clamped lerp keeps
                    // the penguin on endPosition.
                    float distCovered = (Time.time - startTime) * speed;
                    fracJourney = distCovered / journeyLength;

                    transform.position = Vector3.Lerp(startPosition, endPosition, fracJourney);
                }
            }

        }

        //to get the ball rolling when the penguins *stop* being hit

        if (cooldown == true)
        {
            // Ticks only after a projectile has left. A new hit resets it to the full second.
            cooldownTime -= Time.deltaTime;

            if (cooldownTime <= 0)
            {
                cooldownTime = cooldownTimeStart;
                escaping = true;
                cooldown = false;
                squeakAvailable = true;
                slapsPlayed = false;
            }
        }


        if (gotMoney == true)
        {
            if(danceTimer > 0)
            {
                // Starts counting once the money is taken. After 3 seconds the "dance over"
                // animator flag is set once.
                danceTimer -= Time.deltaTime;

                if(danceTimer <= 0)
                {
                    penguinAnim.SetBool("dance over", true);
                }
            }
        }

    } //end update





    public void OnMouseOver()
    {
        if (Input.GetButtonDown("Fire1"))
        {
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        // Matched by the instantiated name, including Unity's "(Clone)" suffix.
        if(other.gameObject.name == "Projectile Hand(Clone)")
        {
            lerpStarted = false;
            doLerp = false;
            escaping = false;
            // A hand inside stops the cooldown a hand that left had started.
            cooldown = false;
            cooldownTime = cooldownTimeStart;
            // HandProjectile must be on the projectile. hitMe is called on every entry.
            other.gameObject.GetComponent<HandProjectile>().hitMe();

            if (slapsPlayed == false)
            {
                penguinSFX.playSlaps();
                slapsPlayed = true;
            }


            if (gaveHits == false)
            {
                gameFlow.hits++;
                gaveHits = true;
            }


            if(squeakAvailable == true)
            {
                penguinAudioSource.PlayOneShot(squeaks[randomSqueak], 1f);
                squeakAvailable = false;
            }
        }

        // A money hit stops the penguin just like a plain hit, but it doesn't add to gameFlow.hits
        // or call hitMe.
        if (other.gameObject.name == "Projectile Hand Money(Clone)")
        {


            penguinAnim.SetBool("get money", true);

            gotMoney = true;


            lerpStarted = false;
            doLerp = false;
            escaping = false;
            cooldown = false;
            cooldownTime = cooldownTimeStart;

            if (slapsPlayed == false)
            {
                penguinSFX.playSlaps();
                slapsPlayed = true;
            }

            if (squeakAvailable == true)
            {
                penguinAudioSource.PlayOneShot(squeaks[randomSqueak], 1f);
                squeakAvailable = false;
            }
        }
    }

    /// <summary>
    /// Any exit by either projectile type starts the cooldown. A later entry cancels it again.
    /// </summary>
    public void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.name == "Projectile Hand(Clone)" || other.gameObject.name == "Projectile Hand Money(Clone)")
        {
            cooldown = true;
        }
    }
    

    /// <summary>
    /// Snapshots the start only when no leg is running, then hands movement to Update through
    /// doLerp.
    /// </summary>
    public void escape()
    {
        if (lerpStarted == false)
        {
            if (spotState == 0)
            {
                //do nothing
            }

            startTime = Time.time;
            startPosition = transform.position;
            journeyLength = Vector3.Distance(startPosition, endPosition);
            doLerp = true;
            lerpStarted = true;
        }
    }

    /// <summary>
    /// Restarts the lerp from the current position with no guard. Reaching the halfway spot uses
    /// it, and so does idleCheck.
    /// </summary>
    public void resetLerp()
    {
        startTime = Time.time;
        startPosition = transform.position;
        journeyLength = Vector3.Distance(startPosition, endPosition);
        doLerp = true;
        lerpStarted = true;
    }

    /// <summary>
    /// Every idleCheckTimer seconds, Range(0, 5) returns 4 one time in five and starts idling. Any
    /// other roll stops idling, resets the idle animator value to 0 and restarts the lerp. While
    /// idling, motion is cleared every frame and idle state 1 or 2 is re-rolled; the "cash"
    /// variants are used after the money.
    /// </summary>
    public void idleCheck()
    {

        idleCheckTimer -= Time.deltaTime;

        if (idleCheckTimer <= 0)
        {
            int random = Random.Range(0, 5);

            if (random == 4)
            {
                idling = true;

            }else
            {
                idling = false;

                if (gotMoney == false)
                {
                    penguinAnim.SetInteger("idle state", 0);
                }else
                {
                    penguinAnim.SetInteger("idle cash state", 0);
                }
                resetLerp();
            }

            idleCheckTimer = idleCheckTimerStart;
        }

        if (idling == true)
        {
            doLerp = false;
            lerpStarted = false;

            int randomIdleState = Random.Range(0, 2);

            if (randomIdleState == 0 && gotMoney == false)
            {
                penguinAnim.SetInteger("idle state", 1);
            }else if (randomIdleState == 0 && gotMoney == true)
            {
                penguinAnim.SetInteger("idle cash state", 1);
            }else if (randomIdleState == 1 && gotMoney == false)
            {
                penguinAnim.SetInteger("idle state", 2);
            }else if (randomIdleState == 1 && gotMoney == true)
            {
                penguinAnim.SetInteger("idle cash state", 2);
            }

        }

    }



}
