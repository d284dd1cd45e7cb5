/*
 * A thumbnail toggle in a PartPicker's list. Populate creates a preview prefab for the picker's
 * part type, finds the preview Part in it and shows the given style. Switching the toggle on tells
 * the picker, which uses the button's sibling index as the style index, so the button order under
 * the group must match the style order.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartButton : DadBuilderToggleButton
{
    public GameObject bodyThumbnailPrefab;
    public GameObject hairThumbnailPrefab;
    public GameObject headShotThumbnailPrefab;
    public GameObject miscThumbnailPrefab;

    Part targetPart;
    PartPicker pp;
    public int index
    {
        get
        {
            // The position among siblings doubles as the style index.
            return transform.GetSiblingIndex();
        }
    }

    private void Awake()
    {
        pp = GetComponentInParent<PartPicker>();
        OnToggle();
    }

    public void Populate(int i, bool isOn)
    {
        toggle.isOn = isOn;
        transform.localScale = Vector3.one;
        onValueChanged();
    }

    public void Populate(PartPicker picker, int partIndex)
    {
        Debug.Log("Creating button " + partIndex + "at sibling index " + transform.GetSiblingIndex());

        GameObject prefab;

        // Types other than bod, hair and head share the misc preview, whose Part is given the
        // picker's type and material.
        bool fourceSetAndNotUseFind = false;

        switch (picker.partType.name)
        {
            case "bod":
                prefab = bodyThumbnailPrefab;
                break;
            case "hair":
                prefab = hairThumbnailPrefab;
                break;
            case "head":
                prefab = headShotThumbnailPrefab;
                break;
            default:
                prefab = miscThumbnailPrefab;
                fourceSetAndNotUseFind = true;
                break;
        }
        GameObject obj = Instantiate(prefab, transform, true);
        string key = (!fourceSetAndNotUseFind) ? picker.partType.name : "misc";
        // Matches by GameObject name ("bod", "hair", "head" or "misc"); with no match it is null
        // and SetStyle below fails.
        targetPart = System.Array.Find(obj.GetComponentsInChildren<Part>(), p => p.name == key);
        if (fourceSetAndNotUseFind)
        {
            targetPart.partType = picker.partType;
            targetPart.image.material = picker.partType.material;
        }
        targetPart.SetStyle(partIndex);

        pp = picker;
    }

    public void OnToggle()
    {
        // pp comes from the parent in Awake or from Populate; without one the change is ignored.
        if (toggle.isOn && pp != null)
        {
            pp.PartChange(this);
        }
    }
}
