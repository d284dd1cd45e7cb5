/*
 * A serializable record of a created character: both names, the clothes style name and one PartDTO
 * per part. It is filled from live parts, or DefaultDad fills it with ten fixed entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.Linq;

[Serializable]
public class Dadsona
{
    public string firstName;
    public string lastName;
    public string clothes;
    public PartDTO[] partArray;


    public Dadsona(Part[] parts, Clothes clothes, string firstName, string lastName)
    {
        this.firstName = firstName;
        this.lastName = lastName;
        // Keeps the style's name rather than its index; loading turns it back into an index with
        // Clothes.SetStyleByName.
        this.clothes = clothes.closet.styles[clothes.styleIndex].name;
        BuildDadsona(parts);

    }


    // This one is used to initialize the Dadsona object.
    public Dadsona()
    {

    }

    // Used to initialize the data object
    public Dadsona(string _name)
    {

    }


    public Color GetSkinTone()
    {
        // Array.Find returns null when there is no "bod" entry, so partArray must contain one
        // before this is called; the same holds for "hair" below.
        return Array.Find(partArray, p => p.partType == "bod").mainColor;
    }

    public Color GetHairColor()
    {
        return Array.Find(partArray, p => p.partType == "hair").mainColor;
    }





    public void BuildDadsona(Part[] parts)
	{
        // Entries follow the order of the parts array one for one.
        partArray = new PartDTO[parts.Length];
        for (int i = 0; i < partArray.Length; i++)
		{
            partArray[i] = parts[i].GetDTO();
		}



	}

    public void DefaultDad()
	{
        // Must equal the length of both arrays below, which have ten entries each and are paired
        // by index.
        int partNumbersDAD = 10;
        string[] partTypes = { "bod", "hair", "head", "eyes", "brow", "facialhair", "mouth", "nose", "glasses", "piercing" };
        string[] partStyles = { "athletic", "bun", "diamond", "downturned", "wizard", "chevron", "cupids", "greek", "circular", "stud" };
        List<PartDTO> parts = new List<PartDTO>();
        for (int i = 0; i < partNumbersDAD; i++)
        {
            PartDTO part = new PartDTO(partStyles[i], partTypes[i]);
            part.mainColor = Color.red;
            part.secondaryColor = Color.blue;
            part.alphaColor = Color.blue;
            parts.Add(part);
        }
        partArray = parts.ToArray();
    }
}
