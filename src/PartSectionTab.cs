/*
 * A section tab that opens or closes its picker through the controller, which Awake finds by the
 * object name "DadController". For a clothes picker, switching the tab re-applies each preview
 * outfit and gives each preview body the figure's current body style, so the thumbnails match the
 * figure's build.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is a different type of picker I haven't figured out yet.
/// </summary>
public class PartSectionTab : DadBuilderToggleButton
{
    public int partPickerIndex;
    public Text displayText;
    public GameObject panel;
    public PartPicker partPicker;

    private BuildADadController badc;

    // Use this for initialization
    private void Awake()
    {
        badc = GameObject.Find("DadController").GetComponent<BuildADadController>();
        // Syncs the section to the toggle's starting state.
        OnToggle();
    }

    public void OnToggle()
    {
        if (badc)
        {
            if (partPicker.clothesPicker)
            {
                // The controller's parts must include a "bod" part, or bod is null below.
                Part bod = Array.Find(badc.parts, p => p.partType.name == "bod");
                Clothes[] thumbnailClothes = partPicker.GetComponentsInChildren<Clothes>();
                foreach (Clothes clothes in thumbnailClothes)
                {
                    clothes.SetStyle(clothes.styleIndex);
                    // Setting the preview body style also re-applies its sibling "clothes" through
                    // Part.SetStyle, so the outfit ends up on the matching build.
                    clothes.transform.parent.Find("bod").GetComponent<Part>().SetStyle(bod.styleIndex);
                }
            }


            badc.ChangeSection(this);
        }
    }
}
