/*
 * PartData is one style variant of a part: its sprite, secondary colour and alpha colour. Part is
 * one layer of the figure on an Image. It chooses a style by index from its PartType, tints it
 * through material colour properties, and converts to and from PartDTO. Changing the body style
 * re-applies a sibling "clothes" object so the outfit sprite follows the body build.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
[RequireComponent(typeof(Image))]
public class PartData
{
    public string name;
    public Sprite sprite;
    public Color secondaryColor;
    public Color alphaColor;
    public bool alphaIsMainColor;

    public PartData()
	{

	}
}

public class Part : MonoBehaviour
{
    public PartType partType;
    public Color mainColor = Color.white;
    public bool hideAlpha;
    public bool isMannequin;

    public int styleIndex;


    private Image _image;
	public Image image
    {
        get
        {
            if (_image == null)
            {
                _image = GetComponent<Image>();
            }
            return _image;
        }
    }    

    /// <summary>
    /// Reads the current style from the type, so styleIndex must be within partType.styles.
    /// </summary>
    public PartData partData
	{
        get
		{
            return partType.styles[styleIndex];
		}
	}

    public void SetStyle(int index)
    {
        // Out-of-range indices are ignored and the old style stays, including the -1 that a failed
        // name lookup gives.
        if(index < 0 || index >= partType.styles.Length)
        {
            return;
        }


        image.sprite = partType.styles[index].sprite;
        image.color = (image.sprite == null) ? Color.clear : Color.white;

        // Has to be set before the clothes refresh below, because Clothes.SetStyle reads this
        // part's partData to choose the build.
        styleIndex = index;

        // Automatically switch between athletic, thick and normal on the clothes object if they exist.
        // This is kind of shitty design on my part I'll probably have to touch it once more.
        if (partType.name == "bod")
		{
            Transform clothes = transform.parent.Find("clothes");
            if (clothes != null)
			{
                Clothes C = clothes.GetComponent<Clothes>();
                // Re-applying the same index makes the closet pick the sprite that fits the new
                // body name.
                C.SetStyle(C.styleIndex);
			}
		}
    }

    public void SetStyleByName(string key)
    {
        SetStyle(partType.GetStyleID(key));
    }


    public void SetMainColor(
        Color color)
	{
        mainColor = color;
        RefreshMaterial();
    }

    public void RefreshMaterial()
    {
        if (!isMannequin)
        {
            image.material = partType.material;
            image.materialForRendering.SetColor("_Color0", mainColor);
            image.materialForRendering.SetColor("_Color1", partData.secondaryColor);


            // With alphaIsMainColor the alpha layer follows mainColor; otherwise it uses the
            // style's own alpha colour. hideAlpha turns it clear either way.
            Color aComputed = partData.alphaIsMainColor ? mainColor : partData.alphaColor;
            image.materialForRendering.SetColor("_AlphaColor", (hideAlpha == false) ? aComputed : Color.clear);
        }
        else
        {
            // Mannequin parts keep their material and only get the alpha colour.
            image.materialForRendering.SetColor("_AlphaColor", (hideAlpha == false) ? partData.alphaColor : Color.clear);
        }

        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }



    public PartDTO GetDTO()
	{
        PartDTO newDTO = new PartDTO();
        newDTO.key = partData.name;
        newDTO.partType = partType.name;
        newDTO.mainColor = mainColor;
        newDTO.secondaryColor = partData.secondaryColor;
        newDTO.alphaColor = partData.alphaColor;
        // "hair" stores whether the alpha layer is shown, the opposite of hideAlpha.
        newDTO.hair = !hideAlpha;
        return newDTO;
	}

    public void LoadFromDTO(PartDTO dto)
	{
        // hideAlpha is set first and the style before the colour, because SetMainColor refreshes
        // the material from both. Secondary and alpha colours are not read from the DTO; they come
        // from the style.
        hideAlpha = !dto.hair;
        SetStyleByName(dto.key);
        SetMainColor(dto.mainColor);
    }
}
