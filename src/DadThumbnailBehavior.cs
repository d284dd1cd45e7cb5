/*
 * Animates a thumbnail card between a small resting layout and an expanded layout. Each frame,
 * `Update` eases the card's position, size, rotation and scale, and the portrait's anchored
 * position and size, toward target RectTransforms. `setExpand` swaps those targets and changes
 * speed, the button, the portrait value and the background shader offset. `shrinkIfNotDad` and
 * `growIfNotDad` hide or restore every card whose `dadName` differs from the selected one.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Guarantees that the `GetComponent&lt;AudioSource&gt;()` call in `Start` finds a source.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class DadThumbnailBehavior : MonoBehaviour
{
    [SerializeField]
    RectTransform expandedFrameTarget;
    [SerializeField]
    RectTransform expandedPortraitTarget;
    [SerializeField]
    RectTransform thumbFrameTarget;
    [SerializeField]
    RectTransform thumbPortraitTarget;
    [SerializeField]
    RectTransform portrait;
    [SerializeField]
    RectTransform portraitPseudoParent;
    [SerializeField]
    Button btn;
    [SerializeField]
    ThumbRotateBehavior thmbRotate;

    [SerializeField]
    AudioClip clickSound;
    AudioSource audio;
    
    public string dadName = string.Empty;
    /// <summary>
    /// Speed multiplies `deltaTime` to give the fraction of the remaining gap covered each frame.
    /// `setExpand` sets it to 8.5 when expanding and 15 when collapsing.
    /// </summary>
    float speed = 10;

    /// <summary>
    /// These targets are read each frame. The card copies their world position, size and rotation.
    /// `targetScale` is a plain value, because scale is animated separately.
    /// </summary>
    RectTransform currentTarget;
    RectTransform portraitTarget;
    Vector3 targetScale;

    RectTransform rect;
    Material bgMat;

    void Start()
    {
        audio = GetComponent<AudioSource>();
        currentTarget = thumbFrameTarget;
        portraitTarget = thumbPortraitTarget;
        targetScale = Vector3.one;
        rect = GetComponent<RectTransform>();
        // Gets the rendering material of the Image on the Mask inside the rotating child.
        // `setExpand` then changes this material's `_OffsetSpeed`.
        bgMat = thmbRotate.GetComponentInChildren<Mask>().gameObject.GetComponent<Image>().materialForRendering;
    }

    // Update is called once per frame
    void Update()
    {
        //Lerp transform
        if(rect.position != currentTarget.position)
        {
            // This is exponential easing. At 60 fps with speed 10, t is about 0.167, so each frame
            // covers about a sixth of what remains. The snap below then ends the approach once the
            // gap is under 0.1.
            rect.position = Vector3.Lerp(rect.position, currentTarget.position, Time.deltaTime * speed);

            // Round out the position when close to value
            if (Vector3.Distance(rect.position, currentTarget.position) < 0.1f)
            {
                rect.position = currentTarget.position;
            }
        }

        //Lerp size
        if (rect.sizeDelta != currentTarget.sizeDelta)
        {
            rect.sizeDelta = Vector2.Lerp(rect.sizeDelta, currentTarget.sizeDelta, Time.deltaTime * speed);

            if (Vector2.Distance(rect.sizeDelta, currentTarget.sizeDelta) < 0.1f)
            {
                rect.sizeDelta = currentTarget.sizeDelta;
            }
        }

        //Lerp Rotation
        if (rect.eulerAngles != currentTarget.eulerAngles)
        {
            // Eased as a rotation, so crossing 0/360 takes the short way round.
            rect.rotation = Quaternion.Lerp(rect.rotation, currentTarget.rotation, Time.deltaTime * speed);

            // Once the rotation settles back on the thumbnail target, the child rotation is
            // restarted with `Go`. It was halted by `setExpand(true)`.
            if (rect.rotation == currentTarget.rotation)
            {
                rect.eulerAngles = currentTarget.eulerAngles;

                if(currentTarget == thumbFrameTarget)
                {
                    thmbRotate.Go();
                }
            }
        }

        //Lerp scale
        if (rect.localScale != targetScale)
        {
            rect.localScale = Vector3.Lerp(rect.localScale, targetScale, Time.deltaTime * speed);

            if (Vector3.Distance(rect.localScale, targetScale) < 0.1f)
            {
                rect.localScale = targetScale;
            }
        }

        // Animate DadPortrait
        if (portrait.anchoredPosition != portraitTarget.anchoredPosition)
        {
            portrait.anchoredPosition = Vector2.Lerp(portrait.anchoredPosition, portraitTarget.anchoredPosition, Time.deltaTime * speed);

            if (Vector2.Distance(portrait.anchoredPosition, portraitTarget.anchoredPosition) < 0.1f)
            {
                portrait.anchoredPosition = portraitTarget.anchoredPosition;
            }
        }

        //Scale up DadPortrait
        if (portrait.sizeDelta != portraitTarget.sizeDelta)
        {
            portrait.sizeDelta = Vector2.Lerp(portrait.sizeDelta, portraitTarget.sizeDelta, Time.deltaTime * speed);

            if (Vector2.Distance(portrait.sizeDelta, portraitTarget.sizeDelta) < 0.1f)
            {
                portrait.sizeDelta = portraitTarget.sizeDelta;
            }
        }
    }

    /// <summary>
    /// `true` makes the card expand, and `false` returns it to thumbnail size. Update does the
    /// motion itself, and this method only switches targets, speed and side effects.
    /// </summary>
    public void setExpand(bool flag)
    {
        if (flag)
        {
            speed = 8.5f;
            // Moving the card to last sibling makes it draw over the other cards under the same
            // parent.
            rect.SetAsLastSibling(); //move to top-down
            btn.interactable = false; //lose interaction
            currentTarget = expandedFrameTarget;
            portraitTarget = expandedPortraitTarget;

            // Every component on the portrait and its children with `overrideTargetVal` gets 0.
            // Collapsing sends `resetTargetVal` with 1 instead.
            portrait.BroadcastMessage("overrideTargetVal", 0.0f);

            thmbRotate.Stop();

            //Change out the material's offset scale
            bgMat.SetVector("_OffsetSpeed", new Vector4(-0.01f, 0.01f, 0f, 0f));

            audio.PlayOneShot(clickSound);
        }
        else
        {
            speed = 15;
            btn.interactable = true;
            currentTarget = thumbFrameTarget;
            portraitTarget = thumbPortraitTarget;

            portrait.BroadcastMessage("resetTargetVal", 1.0f);

            //Change out the material's offset scale
            bgMat.SetVector("_OffsetSpeed", new Vector4(0f, 0f, 0f, 0f));

        }
    }

    /// <summary>
    /// Called with the selected name on each card. Every card except a card whose name matches
    /// shrinks to zero scale and turns its button off.
    /// </summary>
    public void shrinkIfNotDad(string selectedDad) {

        if (dadName != selectedDad)
        {
            btn.interactable = false;
            targetScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Reverses `shrinkIfNotDad` for the non-matching cards.
    /// </summary>
    public void growIfNotDad(string selectedDad) {
        if (dadName != selectedDad)
        {
            btn.interactable = true;
            targetScale = Vector3.one;
        }
    }
}
