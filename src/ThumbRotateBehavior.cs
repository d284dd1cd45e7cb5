/*
 * Tilts a UI element toward a target Z angle each frame to give hover feedback. rotateToTarget
 * picks either the tilted angle or the rest angle, and plays a sound when tilting while active.
 * Update eases the element toward that angle. Stop snaps it to rest and freezes it, and Go resumes
 * the easing. Start must run first to fetch the RectTransform and AudioSource.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ThumbRotateBehavior : MonoBehaviour
{
    /// <summary>
    /// Used as a lerp factor of deltaTime times speed. At 60 fps that is about 0.25, so each frame
    /// closes a quarter of the remaining gap.
    /// </summary>
    float speed = 15.0f;
    public float defaultZ = 0.0f;
    float targetZ;
    public float rotatedZ = 5.0f;

    public bool randomizeOnStart = true;
    public float rotatedMin = 3.0f;
    public float rotatedMax = 5.0f;

    public bool enabled = true;

    RectTransform rect;

    [SerializeField]
    AudioClip hoverSound;
    AudioSource audio;

    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
        rect = GetComponent<RectTransform>();
        targetZ = defaultZ;
        if (randomizeOnStart) {
            // Float Random.Range includes both ends, so with the defaults the tilt lands between 3
            // and 5 degrees.
            rotatedZ = Random.Range(rotatedMin, rotatedMax);
        }
    }

    private void Update() {
        if (enabled) {
            if (rect.eulerAngles.z != targetZ) {
                rect.eulerAngles = new Vector3(0, 0, Mathf.Lerp(rect.eulerAngles.z, targetZ, Time.deltaTime * speed));
                // Lerping only approaches the target, so a gap under 0.1 degree snaps to it and
                // ends the easing. Example: target 5 and current 4.95 gives a gap of 0.05, which
                // snaps to 5.
                if (Mathf.Abs(rect.eulerAngles.z - targetZ) < 0.1f) {
                    rect.eulerAngles = new Vector3(0, 0, targetZ);
                }
            }
        }
    }

    public void rotateToTarget(bool flag) {
        if (flag) {
            if (enabled) {
                // The target still changes while stopped, only silently, so Go eases toward the
                // latest target.
                audio.PlayOneShot(hoverSound);
            }
            targetZ = rotatedZ;
        } else {
            targetZ = defaultZ;
        }
    }

    public void Stop() {
        enabled = false;
        rect.eulerAngles = new Vector3(0, 0, defaultZ);
    }

    public void Go() {
        enabled = true;
    }
}
