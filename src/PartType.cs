/*
 * An asset describing one kind of character part: its material, whether it is skin, its selectable
 * styles and its colour palette. It also offers lookups from a style name to its index and from
 * the styles to their names.
 */
using UnityEngine;
using UnityEngine.Assertions;
using System;

[CreateAssetMenu(fileName = "PartType", menuName = "Build-A-Dad/PartType", order = 0)]
public class PartType : ScriptableObject {
    public Material material;
    public bool isSkin;

    public PartData[] styles;
    public Color[] palette;

    /// <summary>
    /// Returns -1, and logs a message, when no style has that name.
    /// </summary>
    public int GetStyleID(string key) {
        if (Array.FindIndex(styles, sty => sty.name == key) == -1)
            Debug.Log("Could not find " + (name) + " of type \"" + (key) + "\"");
        return Array.FindIndex(styles, sty => sty.name == key);
    }

    public string[] GetStyleNames() {
        string[] outVal = new string[styles.Length];

        for(int i = 0; i < styles.Length; i++) {
            outVal[i] = styles[i].name;
        }

        return outVal;
    }
}
