/*
 * A serializable snapshot of one part, naming its style and type. Colours are stored as float
 * arrays in r, g, b, a order and converted on every property access.
 */
using System;
using UnityEngine;

[Serializable]
public class PartDTO
{
    public string key;
    public string partType;
    public float[] m_mainColor;
    public float[] m_secondaryColor;
    public float[] m_alphaColor;
    /// <summary>
    /// True when the part's alpha layer is shown, as written by Part.GetDTO.
    /// </summary>
    public bool hair;

    public PartDTO()
    {

    }

    public PartDTO(string k, string pt)
    {
        key = k;
        partType = pt;
    }

    public float[] ColorToArray(Color color)
    {
        // For example Color(1, 0.5, 0, 1) becomes {1, 0.5, 0, 1}.
        return new float[] { color.r, color.g, color.b, color.a };
    }

    public Color ArrayToColor(float[] color)
    {
        // Needs at least four elements; a colour that was never set leaves the array null and the
        // getter fails.
        return new Color(color[0], color[1], color[2], color[3]);
    }

    public Color mainColor
    {
        get
        {
            return ArrayToColor(m_mainColor);
        }
        set
        {
            m_mainColor = ColorToArray(value);
        }
    }

    public Color secondaryColor
    {
        get
        {
            return ArrayToColor(m_secondaryColor);
        }
        set
        {
            m_secondaryColor = ColorToArray(value);
        }
    }

    public Color alphaColor
    {
        get
        {
            return ArrayToColor(m_alphaColor);
        }
        set
        {
            m_alphaColor = ColorToArray(value);
        }
    }
}
