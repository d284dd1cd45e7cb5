/*
 * Shows a Fungus character's portrait inside a cut-out frame on the stage's portrait canvas. It
 * listens to the static SetCutOut and SetCutOutAnim events from Awake until OnDestroy and reacts
 * only when an event's name equals this character's object name. Turning a cut-out on creates it
 * from cutOutPrefab, sends it the character name as a SetCharacter message, moves the portrait
 * into it and can tint its Back and Front images. Update keeps the offset and scale applied.
 * Turning it off returns the portrait to the canvas and destroys the cut-out and its tint copies.
 */
using UnityEngine;
using UnityEngine.UI;
using Fungus;

public class PortraitCutOut : MonoBehaviour
{
    private Character _character;
    public GameObject cutOutPrefab;
    public GameObject cutOut;
    public Stage stage;

    private RectTransform _originalTransform;
    // The tint copies made for the current cut-out, destroyed with it.
    private Material backTint, frontTint;

    public Vector2 PortraitOffset;

    [Header ("Sams UI Shader Props")]
    public bool BackgroundTintEnable;
    public bool ForegroundTintEnable;
    public float PortraitScale = 1f;
    public Color BackgroundTint1 = Color.white;
    public Color BackgroundTint2 = Color.white;
    public Color ForegroundTint1 = Color.white;
    public Color ForegroundTint2 = Color.white;

    /// <summary>
    /// When no stage is assigned, one is filled in with FindObjectOfType and reused after that.
    /// </summary>
    private Stage CurStage
    {
        get
        {
            if (stage == null)
            {
                stage = UnityEngine.Object.FindObjectOfType<Fungus.Stage>();
            }
            return stage;
        }
    }

    /// <summary>
    /// The Character must be on this same GameObject; it is cached after the first lookup that
    /// finds it.
    /// </summary>
    private Character CurChar
    {
        get
        {
            if(_character == null)
            {
                _character = GetComponent<Character>();
            }
            return _character;
        }
    }

    // Use this for initialization
    void Start ()
    {
        stage = CurStage;
    }

    /// <summary>
    /// Reapplies offset and scale every frame while a cut-out exists, so edits to PortraitOffset or
    /// PortraitScale show at once and any other change to the portrait's position or scale is
    /// undone.
    /// </summary>
    void Update()
    {
        if(cutOut != null && CurChar != null && CurChar.State.portraitImage != null)
        {
            CurChar.State.portraitImage.rectTransform.localPosition = new Vector3(PortraitOffset.x, PortraitOffset.y, 0f);
            CurChar.State.portraitImage.rectTransform.localScale = new Vector3(PortraitScale, PortraitScale, PortraitScale);
        }
    }

    /// <summary>
    /// The Character is cached before subscribing because the listeners compare against
    /// _character.name directly.
    /// </summary>
    protected virtual void Awake ()
    {
        _character = CurChar;

        // Use a delegate to send Say / Menu event messages to this object
        SubscribeToEvents();
    }

    protected virtual void OnDestroy()
    {
        // Stop listening for Say / Menu events
        UnsubscribeFromEvents();
    }

    public void TurnOnCutout()
    {
        // Turning on again while a cut-out exists does nothing, so each character keeps at most
        // one cut-out.
        if(cutOut == null)
        {
            cutOut = GameObject.Instantiate(cutOutPrefab);

            cutOut.transform.SetParent(CurStage.PortraitCanvas.transform, true);

            //Name setter
            cutOut.SendMessage("SetCharacter", CurChar.name, SendMessageOptions.DontRequireReceiver);

            //If the character has portraits
            if (CurChar.State.portraitImage != null)
            {
                //Set some more conditions
                CurChar.State.portraitImage.rectTransform.localPosition = new Vector3(PortraitOffset.x, PortraitOffset.y, 0f);
                CurChar.State.portraitImage.rectTransform.localScale = new Vector3(PortraitScale, PortraitScale, PortraitScale);

                //Set the cutout image as the parent of the portrait
                Transform target = cutOut.transform.FindChild("Portrait");
                // If the cut-out has no "Portrait" child, the portrait goes under the cut-out's
                // root instead.
                target = target != null ? target : cutOut.transform;

                // Passing false keeps the local offset and scale set above, so they now apply
                // relative to the new parent.
                CurChar.State.portraitImage.rectTransform.SetParent(target, false);

                if(BackgroundTintEnable)
                {
                    Transform tBack = cutOut.transform.FindChild("Back");
                    if (tBack != null)
                    {
                        Image imgBack = tBack.GetComponent<Image>();
                        if (imgBack != null)
                        {
                            // The tints go on a copy of the material, so the prefab's shared
                            // material keeps its colours. The copy is stored so that TurnOffCutout
                            // can destroy it.
                            imgBack.material = backTint = Instantiate(imgBack.material);
                            imgBack.material.SetColor("_Color1", BackgroundTint1);
                            imgBack.material.SetColor("_Color2", BackgroundTint2);
                        }
                    }
                }

                if (ForegroundTintEnable)
                {
                    Transform tFront = cutOut.transform.FindChild("Front");
                    if (tFront != null)
                    {
                        Image imgFront = tFront.GetComponent<Image>();
                        if (imgFront != null)
                        {
                            imgFront.material = frontTint = Instantiate(imgFront.material);
                            imgFront.material.SetColor("_Color1", ForegroundTint1);
                            imgFront.material.SetColor("_Color2", ForegroundTint2);
                        }
                    }
                }
            }
            else
            {
                Debug.Log("Failed to get portrait for cutout: " + (CurChar == null ? "null char" : CurChar.name));
            }
        }
    }

    public void TurnOffCutout()
    {
        if (cutOut != null)
        {
            //Reset portrait, if the character has one
            if (CurChar.State.portraitImage != null)
            {
                // The portrait goes back to the canvas at a fixed local position and unit scale
                // before the cut-out holding it is destroyed. Otherwise it would be destroyed
                // along with its parent.
                CurChar.State.portraitImage.rectTransform.SetParent(CurStage.PortraitCanvas.transform, false);
                CurChar.State.portraitImage.rectTransform.localPosition = new Vector3(1560f, -1200f, 0f);
                CurChar.State.portraitImage.rectTransform.localScale = Vector3.one;
            }

            //Destroy cutout image and its tint copies
            if (backTint != null) Destroy(backTint);
            if (frontTint != null) Destroy(frontTint);
            GameObject.Destroy(cutOut);
            cutOut = null;
        }
    }

    /// <summary>
    /// Snaps the cut-out to its start position and/or scale, then tweens it to the end values.
    /// </summary>
    public void AnimateCutOut(bool move, bool scale, float time, Vector3 toPosition = new Vector3(), Vector3 fromPosition = new Vector3(), Vector3 toScale = new Vector3(), Vector3 fromScale = new Vector3() )
    {
        if (cutOut != null)
        {
            RectTransform r = cutOut.GetComponent<RectTransform>();

            if (move)
            {
                r.localPosition = fromPosition;
            }

            if (scale)
            {
                r.localScale = fromScale;
            }

            // With five arguments C# picks the overload that needs no default values, so this
            // calls the tween overload below rather than itself.
            AnimateCutOut(move, scale, time, toPosition, toScale);
        }
    }

    public void AnimateCutOut(bool move, bool scale, float time, Vector3 toPosition = new Vector3(), Vector3 toScale = new Vector3())
    {
        if (cutOut != null)
        {
            RectTransform r = cutOut.GetComponent<RectTransform>();

            if (move)
            {
                // Tweens use the stage's FadeEaseType. If scale is set but no toScale is given,
                // the default (0, 0, 0) shrinks the cut-out to nothing.
                LeanTween.move(r, toPosition, time).setEase(CurStage.FadeEaseType);
            }

            if (scale)
            {
                LeanTween.scale(r, toScale, time).setEase(CurStage.FadeEaseType);
            }
        }
    }

    /// <summary>
    /// With no arguments, both values default to zero, which collapses the cut-out at its parent's
    /// origin.
    /// </summary>
    public void TransformCutOut(Vector3 newPos = new Vector3(), Vector3 newScale = new Vector3())
    {
        if (cutOut != null)
        {
            RectTransform r = cutOut.GetComponent<RectTransform>();
            r.localScale = newScale;
            r.localPosition = newPos;
        }
    }

    private void SubscribeToEvents()
    {
        SetCutOut.CutOutActiveEvent += CutOutActiveListener;
        SetCutOut.CutOutMoveEvent += CutOutMoveListener;

        // Both move events feed the same listener, so their delegates share one signature.
        SetCutOutAnim.CutOutMoveEvent += CutOutMoveListener;
    }

    private void UnsubscribeFromEvents()
    {
        SetCutOut.CutOutActiveEvent -= CutOutActiveListener;
        SetCutOut.CutOutMoveEvent -= CutOutMoveListener;

        SetCutOutAnim.CutOutMoveEvent -= CutOutMoveListener;
    }

    /// <summary>
    /// Turning on applies position and scale right after the cut-out is created, so leaving out
    /// scale gives it zero size. Turning off ignores position and scale.
    /// </summary>
    public void CutOutActiveListener(string c, bool active, Vector3 position = new Vector3(), Vector3 scale = new Vector3())
    {
        if (_character.name == c)
        {
            if (active)
            {
                TurnOnCutout();
                TransformCutOut(position, scale);
            }
            else
            {
                TurnOffCutout();
            }
        }
    }

    /// <summary>
    /// Tweens from the cut-out's current transform. Nothing happens while no cut-out exists.
    /// </summary>
    public void CutOutMoveListener(string c, bool move, bool scale, float time = 1f, Vector3 toPosition = new Vector3(), Vector3 toScale = new Vector3())
    {
        if (_character.name == c)
        {
            AnimateCutOut(move, scale, time, toPosition, toScale);
        }
    }
}
