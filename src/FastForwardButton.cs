/*
 * Drives a fast-forward toggle: FastForward flips a state flag, calls SetFastForward on this
 * object and its ancestors through SendMessageUpwards, sets the effect animator's bool, and swaps
 * position, materials and sounds. Each frame Update watches the active Fungus menu dialog; while
 * it shows options the button turns fast-forward off and stops responding, and it responds again
 * once the menu closes. Mouse handlers change the hover material only while interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using Fungus;

public class FastForwardButton : MonoBehaviour
{
    [Header("Materials")]
	public Material defaultMaterial;
    public Material hoverMaterial;
    public Material downMaterial;

	public Material shadowMaterial;

    [Header("States")]
    public Vector2 defaultPosition;
    public Vector2 downPosition;

    [Header("Images")]
    public Image inner;
    public Image border;

    [Header("Effect Audio Sources")]
    [SerializeField]
    AudioSource hum;
    [SerializeField]
    AudioSource sfx;

    [Header("Effect Audio Clips")]
    [SerializeField]
    AudioClip startSound;
    [SerializeField]
    AudioClip stopSound;
    [SerializeField]
    AudioClip disabledSound;

    [Header("Effect Animator")]
    [SerializeField]
    Animator effectAnim;

    [Header("Say Dialog Canvas Group")]
    [SerializeField]
    CanvasGroup sayDialogCanvasGroup;

    RectTransform rect;
    bool fastForwarding;
    bool interactable = true;

    void Start()
    {
		rect = border.GetComponent<RectTransform>();
    }

    void Update()
    {
        if (interactable && menuDialogActive())
        {
            // Turned off before interactable is cleared, since FastForward ignores every call
            // while not interactable.
            FastForward(false);
            interactable = false;
            inner.material = null;
        }
        else if (!interactable && !menuDialogActive())
        {
            interactable = true;
            inner.material = defaultMaterial;
        }
    }

    void OnDisable()
    {
        // The resets below repeat what FastForward(false) does, because that call returns early
        // when already off or not interactable; the stop sound plays even if nothing was running.
        FastForward(false);
        rect.anchoredPosition = defaultPosition;
        border.material = shadowMaterial;
        inner.material = defaultMaterial;
        sfx.PlayOneShot(stopSound);
        hum.Pause();
    }

	void OnEnable()
	{
	}

    bool menuDialogActive()
    {
        if (MenuDialog.ActiveMenuDialog != null
            && MenuDialog.ActiveMenuDialog.IsActive()
            && MenuDialog.ActiveMenuDialog.DisplayedOptionsCount > 0)
        {
            return true;
        }
        return false;
    }

    public void FastForward(bool flag)
    {
        // Pressing while disabled only plays the disabled sound; the guard then ignores turning on
        // during a menu, any call while disabled, and repeats of the current state, so start and
        // stop sounds play once per real change.
        if (flag && !interactable) sfx.PlayOneShot(disabledSound);
        if ((flag && menuDialogActive()) || !interactable || flag == fastForwarding) return;

        fastForwarding = flag;
        SendMessageUpwards("SetFastForward", fastForwarding);
        effectAnim.SetBool("fastForwarding", fastForwarding);
        if (fastForwarding)
        {
            rect.anchoredPosition = downPosition;
            inner.material = downMaterial;
            border.material = null;
            sfx.PlayOneShot(startSound);
            hum.Play();
        }
        else
        {
            rect.anchoredPosition = defaultPosition;
            border.material = shadowMaterial;

            sfx.PlayOneShot(stopSound);
            hum.Pause();
        }
    }

    public void MouseEnter()
    {
        if (interactable ) inner.material = hoverMaterial;
    }

    public void MouseExit()
    {
        if (interactable) inner.material = defaultMaterial;
    }

    public void MouseUp()
    {
        if (interactable) inner.material = hoverMaterial;
    }
}
