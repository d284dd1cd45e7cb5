/*
 * Animates the "_Recolor" float on this Image's rendering material toward a target, closing a
 * fraction of the gap each frame and snapping once close. setTargetVal is ignored while
 * overrideTargetVal's lock is on, until resetTargetVal releases it.
 */
using UnityEngine;
using UnityEngine.UI;
using Fungus;
using UnityEngine.EventSystems;

public class RecolorController : MonoBehaviour 
{

	Material mat;
	float targetEffectVal;
	bool overrideTarget=false;
	// Use this for initialization
	void Start () 
	{
		GetMaterial ();
		targetEffectVal = mat.GetFloat ("_Recolor");
	}

	private void GetMaterial()
	{
		mat = GetComponent<Image> ().materialForRendering;
	}

	// Update is called once per frame
	void Update () 
	{
		if (mat == null) 
		{
			GetMaterial ();
		}

		float currVal = mat.GetFloat ("_Recolor");
		if (currVal != targetEffectVal) 
		{
			// At 60 fps t is about 0.25, so moving from 0 toward 1 gives 0.25 on that frame.
			float newVal = Mathf.Lerp (currVal, targetEffectVal, Time.deltaTime * 15);
			if (Mathf.Abs (newVal - targetEffectVal) < 0.05f)
			{
				newVal = targetEffectVal;
			}
			mat.SetFloat ("_Recolor", newVal);
		}
	}

	public void setTargetVal(float targetIn)
	{
		if (!overrideTarget) 
		{
			targetEffectVal = targetIn;
		}
	}

	public void overrideTargetVal(float targetIn)
	{
		overrideTarget = true;
		targetEffectVal = targetIn;
	}
	public void resetTargetVal(float targetIn)
	{
		overrideTarget = false;
		targetEffectVal = targetIn;
	}
}
