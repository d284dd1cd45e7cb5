/*
 * Picks the cut-out frame's background material from a character name. SetCharacter is the message
 * PortraitCutOut sends to each new cut-out. A name that matches a map key exactly gets that dad's
 * material, with _OffsetSpeed set to (-0.01, 0.01); any other name gets defaultBG.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PortraitCutoutAssetManager : MonoBehaviour {

	[Header("Name")]
	public Image cutoutBG;
	public Material defaultBG;
	public Material AmandaBG;
	public Material BrianBG;
	public Material CraigBG;
	public Material DamienBG;
	public Material HugoBG;
	public Material JosephBG;
	public Material MatBG;
	public Material RobertBG;

	Dictionary<string, Material> nameMaterials;
	string character = string.Empty;

	void Awake () {
		this.nameMaterials = new Dictionary<string, Material> ();

		//ADD new Dads here
		this.nameMaterials.Add ("Amanda", AmandaBG);
		this.nameMaterials.Add ("Brian", BrianBG);
		this.nameMaterials.Add ("Craig", CraigBG);
		this.nameMaterials.Add ("Damien", DamienBG);
		this.nameMaterials.Add ("Hugo", HugoBG);
		this.nameMaterials.Add ("Joseph", JosephBG);
		this.nameMaterials.Add ("Mat", MatBG);
		this.nameMaterials.Add ("Robert", RobertBG);

	}

	public void SetCharacter (string charName)
	{
		// The name is stored whether or not it matches a key.
		character = charName;

		if(nameMaterials.ContainsKey(character))
		{
			cutoutBG.material = nameMaterials [character];
			cutoutBG.material.SetVector("_OffsetSpeed", new Vector4(-.01f, 0.01f, 0, 0));
		}
		else
		{
			cutoutBG.material = defaultBG;
		}
	}
}
