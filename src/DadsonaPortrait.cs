/*
 * Shows the player's character during Fungus dialogue. On Start it clones the parts template under
 * the stage canvas and dresses the clone from the Dadsona in the current game state. Say events
 * slide it in when the character named "You" speaks and out for anyone else, and Menu events slide
 * it out. InitPortrait must run before BuildFromDTO, which searches the clone's children. The
 * events are hooked in Awake and unhooked in OnDestroy, so these static events do not keep calling
 * a destroyed portrait.
 */
using UnityEngine;
using System.Collections.Generic;
using Fungus;
using UnityEngine.UI;
using static Fungus.SayDialog;

public class DadsonaPortrait : MonoBehaviour
{

    

	public GameObject DadPartsRef; // Made in editor
    public GameObject DadBG; // Made in editor
    GameObject DadParts;
    Dictionary<string, Part> partDictionary;
    Dictionary<string, Transform> sectionDictionary;

    // Assets to be referenced in Editor.
    public Transform StageCanvas; // Assigned in editor.
    public Vector3 hidePostition; // Assigned in editor.
    public Vector3 showPosition;
    public Vector3 BGshowPosition;
    // Use this for initialization
    void Start()
	{
        Debug.Log("BUILDING POTRAIT FROM DTO");
        InitPortrait();
        BuildFromDTO(SingletonDad<MainGameController>.Instance.currentGameState.dadsona);

    }

    public void InitPortrait()
	{
        DadParts = Instantiate(DadPartsRef);
        DadParts.transform.SetParent(StageCanvas);
        Fungus.PortraitController.SetRectTransform((RectTransform)DadParts.transform, (RectTransform)StageCanvas);
        RectTransform rect = (RectTransform)DadParts.transform;
        rect.pivot = new Vector2(0.5f, 0.5f);
        rect.localScale = Vector3.one;
        // Starts 1000 units left of the canvas centre at 1500 by 1500 until ShowDadsona moves it.
        rect.localPosition = new Vector3(-1000f, 0, 0);
        rect.sizeDelta = new Vector2(1500, 1500);
    }

    public void HideDadsona()
    {
        // Dialogue events can arrive before InitPortrait has made the clone, so the tween is
        // skipped in that case.
        if (DadParts != null)
        {
            LeanTween.moveLocal(DadParts, hidePostition, .3f).setEase(LeanTweenType.easeOutSine);
            // Turns the background back to zero rotation while the figure leaves.
            LeanTween.rotateLocal(DadBG, Vector3.zero, .2f).setEase(LeanTweenType.easeOutSine);
        }
        
    }

    public void ShowDadsona()
    {
        if (DadParts != null)
        {
            LeanTween.moveLocal(DadParts, showPosition, .25f).setEase(LeanTweenType.easeOutCubic);
            LeanTween.rotateLocal(DadBG, BGshowPosition, .15f).setEase(LeanTweenType.easeOutCubic);
        }
    }


    /// <summary>
    /// Each portrait part takes the first DTO with the same type name; parts with no match keep
    /// their current look. The body part is kept because the clothes sprite depends on its style.
    /// </summary>
    public void BuildFromDTO(Dadsona dadsona)
    {
        Part bod = null;
        Part[] partsInPortrait = DadParts.transform.GetComponentsInChildren<Part>();
        foreach (Part p in partsInPortrait)
        {

            foreach (PartDTO DTO in dadsona.partArray)
            {
                if (p.partType.name == DTO.partType)
                {
                    if (p.partType.name == "bod")
                    {
                        bod = p;
                    }

                    p.LoadFromDTO(DTO);
                    break;
                }

            }
        }

        Clothes clothes= DadParts.GetComponentInChildren<Clothes>();
        // bod must be set before SetStyleByName, since Clothes.SetStyle reads bod.partData; a
        // portrait with no "bod" part leaves it null and that read fails.
        clothes.bod = bod;
        clothes.SetStyleByName(dadsona.clothes);

        // Clothes are important.
    }

    void Awake()
    {
        SubscribeToEvents();
    }

    void OnDestroy()
    {
        UnsubscribeFromEvents();
    }

    // Fungus Methods
    void SubscribeToEvents()
    {
        Say.SayDialogEvent += SayDialogCapture;
        Fungus.Menu.SetActiveEvent += MenuDialogCapture;

    }
    void UnsubscribeFromEvents()
    {
        Say.SayDialogEvent -= SayDialogCapture;
        Fungus.Menu.SetActiveEvent -= MenuDialogCapture;
    }

    void SayDialogCapture(Character _character, string _text)
    {
        // Matches the speaking character by GameObject name. A line with no character (narration)
        // hides the portrait.
        if (_character != null && _character.name == "You")
        {
            ShowDadsona();
        } else
        {
            HideDadsona();
        }
    }

    void MenuDialogCapture()
	{
        HideDadsona();
	}
}
