/*
 * Opens and closes a menu panel. Start caches a child ScrollRect's transform and hides the panel.
 * ToggleMenu reactivates it or fires the animator's "Close" trigger, and DeactivateSelf hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModalMenu : MonoBehaviour
{
    public Animator anim;

    private RectTransform scrollRect;

    void Start ()
    {
        ScrollRect sr = GetComponentInChildren<ScrollRect>();
        if (sr != null)
        {
            scrollRect = sr.GetComponent<RectTransform>();
        }
        
        // Start runs only while the object is active, so the menu hides itself right after its
        // first activation.
        gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void ToggleMenu()
    {
        if (gameObject.activeInHierarchy == false)
        {
            gameObject.SetActive(true);

            if(scrollRect != null)
            {
                // Forcing a rebuild sizes the scroll content at once after reactivation instead of
                // on a later layout pass.
                LayoutRebuilder.ForceRebuildLayoutImmediate(scrollRect);
            }
        }
        else
        {
            // Closing only sets the trigger; the panel stays active until DeactivateSelf runs.
            anim.SetTrigger("Close");
        }
    }

    public void DeactivateSelf()
    {
        gameObject.SetActive(false);
    }
}
