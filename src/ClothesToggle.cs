using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ClothesToggle : MonoBehaviour
{
    public Clothes targetClothes;
    public PartPicker partPicker;
    public ToggleGroup toggleGroup;

    Toggle toggle;


    Clothes clothesRef;
	

	// Use this for initialization
	void Awake()
	{
        toggle = GetComponent<Toggle>();
        clothesRef = GetComponentInChildren<Clothes>();

	}

	void OnValidate()
    {

	}

    public void SetStyle()
	{
        // Only the toggle that became on applies its style, so the one switching off in the group
        // does nothing.
        if (toggle.isOn)
		{
            if (targetClothes != null)
			{
                // setting the part picker title to the image.
                partPicker.partTitle.text = clothesRef.closet.styles[clothesRef.styleIndex].name;
                // Set the style on the character (Either sprite or just go blank).
                targetClothes.SetStyle(clothesRef.styleIndex);

			}
		}
	}
}
