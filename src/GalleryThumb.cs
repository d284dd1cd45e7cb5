/*
 * A gallery thumbnail that shows a dad's pinup sprite and asks its GalleryController to open that
 * pinup when triggered.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalleryThumb : MonoBehaviour
{
    public string dadName;
    public GalleryController controller;
    public Image thumb;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Must run before openPinup, which calls through controller. The thumb Image has to be
    /// assigned beforehand, because the sprite is written to it.
    /// </summary>
    public void Init(string nameIn, GalleryController controlIn, Sprite pinup)
    {
        dadName = nameIn;
        controller = controlIn;

        thumb.sprite = pinup;
    }

    public void openPinup()
    {
        controller.OpenPinup(dadName);
    }
}
