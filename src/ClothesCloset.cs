/*
 * An asset listing outfit styles by name, which can turn a name into an index and pick the sprite
 * for a body build by looking at the body style's name.
 */
using UnityEngine;
using System;

[CreateAssetMenu(fileName = "Clothes", menuName = "Build-A-Dad/ClothesCloset")]
public class ClothesCloset : ScriptableObject
{
    public ClothesStyle[] styles;

    public int GetStyleID(string key)
    {
        int id;
        id = Array.FindIndex(styles, s => s.name == key);


        return id;
    }

    /// <summary>
    /// Index 0 and any negative index return null, so the first style never has a sprite. The body
    /// name is checked for "athletic", then "thick", then "slim"; a name with none of them returns
    /// null, and an index at or past the array length throws.
    /// </summary>
    public Sprite SetSprite(string bodStyle, int index)
	{
        if (index > 0)
        {
            if (bodStyle.Contains("athletic"))
            {
                return styles[index].athletic;
            }
            else if (bodStyle.Contains("thick"))
            {
                return styles[index].thick;
            }
            else if (bodStyle.Contains("slim"))
            {
                return styles[index].slim;
            }
        }
        return null;
	}

    public string[] GetStyleNames()
	{
        // Names keep array order, so a position in the result is the same as the style index.
        string[] output = new string[styles.Length];
		for (int i = 0; i < styles.Length; i++)
		{
            output[i] = styles[i].name;
		}
        return output;
	}
}
