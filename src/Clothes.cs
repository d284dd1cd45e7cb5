/*
 * ClothesStyle holds one outfit's sprite for each of three body builds, and Clothes shows the
 * chosen outfit on its Image by asking the closet for the sprite that fits the body part's current
 * style name. A style with no sprite for that build is shown fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

[Serializable]
public class ClothesStyle
{
    public string name;
    public Sprite athletic;
    public Sprite thick;
    public Sprite slim;

}

[RequireComponent(typeof(Image))]
public class Clothes : MonoBehaviour
{
    public Part bod;
    public ClothesCloset closet; // Assigned in editor.

    public int styleIndex;

    private Image _image;

    /// <summary>
    /// Looks the Image up once and caches it.
    /// </summary>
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

    public void SetStyle(int index)
    {
        image.sprite = closet.SetSprite(bod.partData.name, index);

        // A clear colour hides the Image when there is no sprite.
        image.color = (image.sprite == null) ? Color.clear : Color.white;

        styleIndex = index;
    }

    public void SetStyleByName(string key)
    {
        int id = -1;

        // FindIndex gives -1 when no name matches; SetStyle(-1) then gets null from the closet, so
        // the clothes are hidden and styleIndex becomes -1.
        id = Array.FindIndex(closet.styles, s => s.name == key);

        SetStyle(id);
    }
}
