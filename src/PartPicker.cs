/*
 * The panel for one part type. Next and Prev cycle the style with wrap-around, thumbnail buttons
 * jump straight to a style, and colour buttons recolour the live part and every thumbnail preview
 * of the same type. Skin types also pass the colour to the other skin parts through the
 * controller. Setup is an editor menu action that rebuilds the thumbnail buttons, one for each
 * style.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PartPicker : MonoBehaviour
{
    [SerializeField]
    BuildADadController badc;

    public PartType partType;
    public Part part;
    public int styleIndex;
    public bool clothesPicker;

    [Space]
    public ToggleGroup colorButtonsRoot;
    public ColorButton ColorTogglePrefab;

    public ToggleGroup partToggleGroup;
    public PartButton PartButtonPrefab;
    public bool generateToggles;

    public Text partTitle;


    private void Start()
    {
        // Pickers with no part skip the first sync.
        if (part == null)
        {
            return;
        }
		UpdatePartStyle();
        UpdatePartColor(part.mainColor);
    }

    [ContextMenu("Generate Part Toggles")]
    private void Setup()
    {
        // Goes backward so removing a child never shifts the ones still to be removed.
        for (int i = partToggleGroup.transform.childCount; i > 0; i--)
        {
            DestroyImmediate(partToggleGroup.transform.GetChild(i - 1).gameObject);
        }
        for (int i = 0; i < partType.styles.Length; i++)
        {
            PartButton toggle = Instantiate(PartButtonPrefab, partToggleGroup.transform);
            toggle.Populate(this, i);
            // Putting all buttons in one group keeps only one of them on.
            toggle.GetComponent<Toggle>().group = partToggleGroup;
        }
    }

    void UpdatePartStyle()
    {
        // Style "bun" of type "hair" gives the title "bun hair".
        partTitle.text = partType.styles[styleIndex].name + " " + partType.name;
        part.SetStyle(styleIndex);
        // Re-applies the colour because the new style can bring a different secondary or alpha
        // colour.
        part.SetMainColor(part.mainColor);

    }


    public void NextPart()
    {
        styleIndex++;
        // With 3 styles, index 2 goes to 3 and wraps to 0.
        if (styleIndex == partType.styles.Length)
        {
            styleIndex = 0;
        }
        UpdatePartStyle();
    }

    public void PrevPart()
    {
        if (part == null)
        {
            return;
        }
        styleIndex--;
        // Index 0 goes to -1 and wraps to the last style.
        if (styleIndex == -1)
        {
            styleIndex = partType.styles.Length - 1;
        }
        UpdatePartStyle();
    }

    public void ToggleDetail(bool value)
    {
        // true shows the alpha layer, false hides it.
        part.hideAlpha = !value;
        part.RefreshMaterial();
    }

    public void ColorChange(ColorButton btn)
    {
        UpdatePartColor(btn.color);
    }

    public void UpdateThumbnailColors()
    {
        List<Part> alphaIsMainColorParts = new List<Part>();

        // Only previews whose type is this picker's PartType object.
        Part[] partsInPortrait = Array.FindAll(partToggleGroup.transform.GetComponentsInChildren<Part>(), p => p.partType == partType);
        
        foreach (Part part in partsInPortrait)
        {
            part.SetMainColor(this.part.mainColor);
            if (partType.styles[part.styleIndex].alphaIsMainColor)
            {
                alphaIsMainColorParts.Add(part);
            }
        }

        foreach (Part part in alphaIsMainColorParts)
        {
            part.RefreshMaterial();
        }
    }

    public void UpdatePartColor(Color color)
    {

        part.SetMainColor(color);

        // Runs after the part's own colour is set, because MatchSkinTone copies part.mainColor.
        if (partType.isSkin)
        {
            badc.MatchSkinTone(part);
        }
        UpdateThumbnailColors();

    }

    public void PartChange(PartButton btn)
    {
        // The button's sibling index is the style index.
        styleIndex = btn.index;

        UpdatePartStyle();
    }

    public void DisableSelf()
    {
        gameObject.SetActive(false);
    }
}
