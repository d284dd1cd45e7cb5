/*
 * Builds a screen-overlay canvas entirely in code at Start: this object, then the canvas, then an
 * "Input" object holding an InputField, then a child holding the red Text that the field draws
 * into. Other code can push text into the field through SetText, and pressing the backquote key
 * focuses the field.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class DebugLineHUD : SingletonDad<DebugLineHUD>
{
	protected Canvas canvas;
	protected GameObject textBoxObj;
	protected Text textBox;

	protected InputField inputBox;

	// Use this for initialization
	void Start ()
	{
		GameObject lCanvas = new GameObject();
		lCanvas.transform.parent = this.gameObject.transform;

		//Setting up canvas
		canvas = lCanvas.AddComponent<Canvas>();
		canvas.transform.name = "DEBUGCANVAS";
		canvas.renderMode = RenderMode.ScreenSpaceOverlay;
		// A sorting order of 1000 draws this canvas above overlay canvases that have a lower
		// order.
		canvas.sortingOrder = 1000;
		//Scaler
		CanvasScaler scaler = canvas.gameObject.AddComponent<CanvasScaler>();
		scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
		scaler.referenceResolution = new Vector2(1000, 1000);
		scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
		scaler.matchWidthOrHeight = 1.0f;
		//Group
		CanvasGroup group = canvas.gameObject.AddComponent<CanvasGroup>();
		group.interactable = true;
		// With blocksRaycasts turned off, pointer clicks pass through this canvas. The field gets
		// focus from ActivateInputField and from the backquote key in Update.
		group.blocksRaycasts = false;

		canvas.gameObject.AddComponent<GraphicRaycaster>();


		//SIZE
		RectTransform lRectTransform = lCanvas.GetComponent<RectTransform>();
		lRectTransform.sizeDelta = new Vector2(1000, 100);
		//POSITION
		lRectTransform.position = new Vector3(0, -400, 0);

		//Setting up speaker
		textBoxObj = new GameObject();
		textBoxObj.transform.parent = canvas.transform;
		textBoxObj.transform.name = "Input";
		
		GameObject lTextObj = new GameObject();
		lTextObj.transform.parent = textBoxObj.transform;
		textBox = lTextObj.AddComponent<Text>();

		textBox.transform.name = "debug text";
		textBox.alignment = TextAnchor.UpperCenter;
		textBox.font = (Font)Resources.GetBuiltinResource(typeof(Font), "Arial.ttf");
		textBox.text = "DEV LINE";
		textBox.color = new Color(1f, 0f, 0.2f);
		textBox.fontSize = 24;
		textBox.supportRichText = false;

		inputBox = textBoxObj.AddComponent<InputField>();
		inputBox.textComponent = textBox;
		inputBox.ActivateInputField();
		inputBox.lineType = InputField.LineType.MultiLineSubmit;
		
		//SIZE
		lRectTransform = textBoxObj.AddComponent<RectTransform>();
		lRectTransform.sizeDelta = new Vector2(1000, 100);
		
		//SIZE
		lRectTransform = lTextObj.GetComponent<RectTransform>();
		lRectTransform.sizeDelta = new Vector2(1000, 100);
	}

	public void SetText(string txt)
	{
		// textBox stays null until Start runs, so calls made before then are ignored instead of
		// throwing.
		if (textBox == null)
			return;

		if (txt == null)
			return;

		// The text appears on screen through textBox, because textBox is this field's
		// textComponent.
		inputBox.text = txt;
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.BackQuote))
		{
			this.inputBox.Select();
		}

		if (Input.GetKeyDown(KeyCode.Return))
		{
		}
	}
}
