using UnityEngine;
using UnityEngine.UI;

public class DadNamingController : MonoBehaviour
{
    public InputField dadNameInput;
    // Use this for initialization
    void Start()
	{

	}

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Select alone doesn't start text entry; ActivateInputField opens the caret.
    /// </summary>
    public void FocusNameInput()
	{
        dadNameInput.Select();
        dadNameInput.ActivateInputField();
	}
}
