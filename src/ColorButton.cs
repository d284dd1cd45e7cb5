/*
 * A colour swatch toggle that, when switched on, passes its colour to the PartPicker above it.
 */
using UnityEngine;
using UnityEngine.UI;
public class ColorButton : DadBuilderToggleButton
{
    public Color color;

    [SerializeField]
    Image swatch;

    PartPicker pp;

    private void Awake()
    {
        pp = GetComponentInParent<PartPicker>();
        // Applies the colour straight away if the toggle starts switched on.
        OnToggle();
    }


    public void init(Color colIn, bool isOn)
    {
        color = colIn;
        swatch.color = colIn;
        transform.localScale = Vector3.one;
        toggle.isOn = isOn;
        // Only refreshes the animator; it does not push the colour to the picker.
        onValueChanged();
    }

    public void OnToggle()
    {
        if (toggle.isOn && pp)
        {
            pp.ColorChange(this);
 
        }
    }
}
