/*
 * Wanders the object around its starting local position: every 0.25–0.5 s it picks a new target
 * and heading, and each frame it eases toward both.
 */
using UnityEngine;

public class WallEnemy : MonoBehaviour
{
    public Vector3 localStart;
    public Vector3 nextPos;
    public Quaternion nextDir;
    public float timeSinceMosh;

    private void Start () {
	localStart = transform.localPosition;
	Mosh();
    }

    void Mosh ()
    {
	const float range = 2.0f;

	nextPos = localStart + new Vector3(
	    Random.Range(-1.0f, 1.0f),
	    0.0f,
	    Random.Range(-1.0f, 1.0f)) * range;

	// The -2 on z tilts the heading toward -z, and zeroing y keeps it level.
	Vector3 dir = nextPos - transform.localPosition + new Vector3 (0, 0, -2);
	dir.y = 0;

	nextDir = Quaternion.LookRotation (dir.normalized, Vector3.up);
    }
    
    // Update is called once per frame
    void Update()
    {
	timeSinceMosh += Time.deltaTime;

	if (timeSinceMosh > 0.5f) {
	    Mosh ();
	    // Restarting the timer between 0 and 0.25 makes the next pick come 0.25–0.5 s later.
	    timeSinceMosh = Random.Range (0.0f, 0.25f);
	}

	const float speed = 3.0f;
	
	// At 60 fps the factor is 0.1, so each frame closes a tenth of the remaining gap.
	transform.localPosition = Vector3.Lerp (
	    transform.localPosition,
	    nextPos,
	    Time.deltaTime * 2 * speed
	);
	transform.rotation = Quaternion.Lerp (
	    transform.rotation,
	    nextDir,
	    Time.deltaTime * speed
	);
    }

    void OnTriggerEnter (Collider other)
    {
    }
}
