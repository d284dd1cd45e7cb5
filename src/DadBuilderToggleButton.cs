/*
 * Base class for the builder's toggle buttons. It copies the toggle's state into the animator's
 * "Selected" bool. When the object is disabled it takes a snapshot of every animator parameter,
 * and on enable it writes the snapshot back, so the button's look survives being switched off and
 * on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DadBuilderToggleButton : MonoBehaviour
{
    [SerializeField]
    public Toggle toggle; // assigned in editor.



    [SerializeField]
    Animator buttonAnimator;

    /// <summary>
    /// Holds one parameter's name, type and value as read at construction time; trigger parameters
    /// fall to the default case and keep no value.
    /// </summary>
    class AnimParam
	{
        public AnimatorControllerParameterType type;
        public string paramName;
        object data;
        public AnimParam(Animator anim, string paramName, AnimatorControllerParameterType type)
	    {
            this.type = type;
            this.paramName = paramName;
            switch (type)
			{
                case (AnimatorControllerParameterType.Int):
                    data = anim.GetInteger(paramName);
                    break;
                    case (AnimatorControllerParameterType.Bool):
                    data = anim.GetBool(paramName);
                    break;
                    case (AnimatorControllerParameterType.Float):
                    data = anim.GetFloat(paramName);
                    break;
                default:
                    break;
			}
	    }

        public object getData()
		{
            return data;
		}
	}

    // When i tried to just reference the toggle button of another toggle, they got so confused that pressing one
    // would toggle the one they were referencing. I gotta get a different controller script man.

    List<AnimParam> parms = new List<AnimParam>();


	private void Start()
	{
        onValueChanged();
	}

	/// <summary>
	/// Must be called after the toggle changes, or "Selected" lags behind isOn.
	/// </summary>
	public void onValueChanged()
    {
        buttonAnimator.SetBool("Selected", toggle.isOn);

    }

    public void SaveAnimatorState()
	{

        for (int i = 0; i < buttonAnimator.parameters.Length; i++)
        {
        AnimatorControllerParameter CP = buttonAnimator.parameters[i];
        AnimParam AP = new AnimParam(buttonAnimator, CP.name, CP.type);
        parms.Add(AP);
        }
	}

    private void OnDisable()
    {
        SaveAnimatorState();
    }
	private void OnEnable()
	{
		// Triggers have no case here, so they are not restored.
		foreach (AnimParam AP in parms)
		{
            switch (AP.type)
            {
                case AnimatorControllerParameterType.Bool:
                    buttonAnimator.SetBool(AP.paramName, (bool)AP.getData());
                    break;
                case AnimatorControllerParameterType.Float:
                    buttonAnimator.SetFloat(AP.paramName, (float)AP.getData());
                    break;
                case AnimatorControllerParameterType.Int:
                    buttonAnimator.SetInteger(AP.paramName, (int)AP.getData());
                    break;
            }
		}
        // Clearing means each disable takes a fresh snapshot and entries never pile up across
        // cycles.
        parms.Clear();
	}
}
