using System;
using UnityEngine;
using UnityEngine.UI;
using Fungus;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// This script manages the height of the dialog of choices.
/// If the given text's height raises or lowers, this resizes the dialog height to match.
/// This has no concern of the width, as it is set externally in the engine.
/// </summary>
public class SayDialogScaler : MonoBehaviour 
{
	//needs to reference the Text component of the dialog
	//ALWAYS set the pivot of the Dialog Area to 0.5,1f
	[SerializeField] private Text dialogText;
	
	private RectTransform rectTransform;
	
	/// <summary>
	/// The speed at which the transition between dialog heights happens.
	/// </summary>
	[SerializeField] private float resizeSpeed = 0.8f;
	
	/// <summary>
	/// The extra distance added between the dialog window and the bounds of the dialog text.
	/// </summary>
	private float padding = 180f;
	
	/// <summary>
	/// True until the first height is applied after Awake or OnEnable. LateUpdate or
	/// setInitialHeight clears it, whichever runs first.
	/// </summary>
	private bool justEnabled = true;
	/// <summary>
	/// Starting function. Gets references needed.
	/// </summary>
	void Awake()
	{
		rectTransform = GetComponent<RectTransform>();
		justEnabled = true;
	}

	void OnEnable()
	{
		justEnabled = true;
	}

	
	/// <summary>
	/// This uses LateUpdate to occur after the Dialog Text has had a chance to set the height to its text.
	/// This way, it can assess how tall the text will actually be when set.
	/// </summary>
	void LateUpdate()
	{
		float targetHeight;
		// Whitespace-only text keeps the current height as target, so the box does not collapse
		// while the text is empty.
		if (dialogText.text.Trim().Length == 0)
		{
			targetHeight = rectTransform.sizeDelta.y;
		}
		else
		{
			// set target size based on text size in LateUpdate so we know we have all the data.
			targetHeight = dialogText.preferredHeight + padding;
		}

		//only accting when necessary
		if (rectTransform.sizeDelta.y != targetHeight)
		{
			// resize based on speed
			float newHeight = Mathf.Lerp(rectTransform.sizeDelta.y, targetHeight, resizeSpeed);
			
			// if speed is too close to round to target, just set it to target and stop
			if (Mathf.Abs(newHeight - targetHeight) < 1.0f || justEnabled)
			{
				// The first resize after enabling jumps straight to the target instead of
				// animating from a stale size.
				newHeight = targetHeight;
				if (justEnabled)
				{
					justEnabled = false;
				}
			}
			// resizeSpeed is a fraction per frame, not per second. At 0.8, 100 toward 200 gives
			// 180 in one frame.
			rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, newHeight);
		}
	}

	public void sendHeight(GameObject targetGO)
	{
		// Hands this dialog's current height to any setInitialHeight receiver on targetGO or its
		// children, so they can start at the same size.
		targetGO.BroadcastMessage("setInitialHeight", rectTransform.sizeDelta.y,  SendMessageOptions.DontRequireReceiver);
	}
	
	// set the height of the dialog
	private void setHeight(float heightIn)
	{
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, heightIn);
	}
	
	/// <summary>
	/// Reached through BroadcastMessage. It only applies before this scaler has sized itself since
	/// being enabled.
	/// </summary>
	void setInitialHeight(float heightIn)
	{
		//this is never set is the variable initialized is called directly on a delay but that is ok.
		//we can ignore the issue by checking if justEnabled to be safe
		if (justEnabled)
		{
			setHeight(heightIn);
			justEnabled = false;
		}
	}
}
