/*
 * Copies sourceText's text, font size and alignment onto destinationText at Start and every
 * LateUpdate, including in edit mode.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class MatchText : MonoBehaviour {
	public Text sourceText;
	public Text destinationText;
	// Use this for initialization
	void Start () {
		matchText();
	}
	
	// Update is called once per frame
	void Update () {
	}


	private void LateUpdate () {
		matchText();
	}

	/// <summary>
	/// Sets both texts at once so the destination changes without waiting for LateUpdate.
	/// </summary>
	public void setText(string textIn){
		sourceText.text = textIn;
		destinationText.text = sourceText.text;
	}

	/// <summary>
	/// Each property is written only when it differs, so matching values are left untouched every
	/// frame.
	/// </summary>
	void matchText(){
		if (destinationText.text != sourceText.text) destinationText.text = sourceText.text;
		if (destinationText.fontSize != sourceText.fontSize) destinationText.fontSize = sourceText.fontSize;
		if (destinationText.alignment != sourceText.alignment) destinationText.alignment = sourceText.alignment;
	}
	

}
