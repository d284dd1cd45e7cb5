/*
 * Builds a gallery of thumbnails for the pinup sprites that the global save lists as unlocked, and
 * shows a chosen one fullscreen. Start maps each name to a sprite assigned in the inspector. It
 * then creates one thumbPrefab under thumbsRoot for each unlocked name that has a mapping, passing
 * this controller so the thumb can call OpenPinup later. ClosePinup hides the fullscreen view
 * again. The scroll area is reset and its layout rebuilt on Awake, on every enable, and once more
 * at the end of that frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GalleryController : MonoBehaviour
{
    public GameObject pinupRoot;
    public GameObject thumbsRoot;
    public Image pinupFullscreen;

    [Header("Dad Pinups")]
    public Sprite BrianSprite;
    public Sprite CraigSprite;
    public Sprite DamienSprite;
    public Sprite HugoSprite;
    public Sprite JosephSprite;
    public Sprite MatSprite;
    public Sprite RobertSprite;

    public RectTransform scrollRect;

    /// <summary>
    /// Filled only in Start, so OpenPinup depends on Start having run.
    /// </summary>
    Dictionary<string, Sprite> pinupMap;

    [Header("Thumb Prefab")]
    public GameObject thumbPrefab;

    private void Awake() {
        resizeScrollRect();
    }

    // Start is called before the first frame update
    void Start()
    {
        pinupMap = new Dictionary<string, Sprite>();
        pinupMap.Add("Brian", BrianSprite);
        pinupMap.Add("Craig", CraigSprite);
        pinupMap.Add("Damien", DamienSprite);
        pinupMap.Add("Hugo", HugoSprite);
        pinupMap.Add("Joseph", JosephSprite);
        pinupMap.Add("Mat", MatSprite);
        pinupMap.Add("Robert", RobertSprite);

        List<string> unlocked = MainGameController.Instance.GlobalSave.PortraitsUnlocked;

        // Saved names with no entry in the map are skipped, and a name listed twice in the save
        // gets two thumbs.
        foreach(string name in unlocked) {
            if (pinupMap.ContainsKey(name)) {
                GameObject thumb = Instantiate(thumbPrefab, thumbsRoot.transform);

                thumb.GetComponent<GalleryThumb>().Init(name, this, pinupMap[name]);
                // Forces unit local scale under thumbsRoot, whatever scale the prefab itself
                // carries.
                thumb.transform.localScale = Vector3.one;
            }
        }
    }

    private void OnEnable() {
        resizeScrollRect();
        // The rebuild is repeated after the frame has rendered, once the layout for the newly
        // enabled objects has settled.
        StartCoroutine(resizeScrollRectEOF());
    }

    IEnumerator resizeScrollRectEOF() {
        yield return new WaitForEndOfFrame();
        resizeScrollRect();
    }

    void resizeScrollRect() {
        // Zero offsetMin puts the left and bottom edges on their anchors.
        scrollRect.offsetMin = new Vector2(0, 0);
        LayoutRebuilder.ForceRebuildLayoutImmediate(scrollRect);
    }

    public void OpenPinup(string dadName) {
        pinupRoot.SetActive(true);
        // An unknown name throws KeyNotFoundException, so it must be one of the keys added in
        // Start.
        pinupFullscreen.sprite = pinupMap[dadName];
    }

    public void ClosePinup() {
        pinupRoot.SetActive(false);
    }
}
