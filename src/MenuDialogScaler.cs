/*
 * Each frame, eases this RectTransform's height toward the layout group's preferred height plus
 * 140 units of padding. justEnabled is raised on Awake and OnEnable and cleared by the first
 * resize.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuDialogScaler : MonoBehaviour
{
    [SerializeField]
    private LayoutGroup layoutGroup;
    
    private RectTransform rectTransform;

    [SerializeField]
    private float resizeSpeed = 0.8f;

    private float padding = 140f;

    private bool justEnabled = true;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        justEnabled = true;
    }

    void OnEnable()
    {
        justEnabled = true;
    }

    void Update()
    {
        float newHeight = layoutGroup.preferredHeight + padding;

        if (rectTransform.sizeDelta.y != newHeight)
        {
            // The step is per frame, not time-based: 0.8 covers 80% of the gap. From 100 to 300
            // the height goes 260, 292, 298.4, then lands within 1 and snaps to 300.
            float delta = Mathf.Lerp(rectTransform.sizeDelta.y, newHeight, resizeSpeed);

            if (Mathf.Abs(delta - newHeight) < 1)
            {
                delta = newHeight;
            }

            Debug.Log("setting menu dialog height in update");
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, delta);

            if(justEnabled == true)
            {
                justEnabled = false;
            }
        }
    }

    void setHeight(float heightIn)
    {
        rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, heightIn);
    }

    /// <summary>
    /// Applies only while justEnabled is still set, so it takes effect once before Update's first
    /// resize.
    /// </summary>
    void setInitialHeight(float heightIn)
    {
        if (justEnabled == true)
        {
            setHeight(heightIn);
            justEnabled = false;
        }
    }
}
