using UnityEngine;

public class DadBookLink : MonoBehaviour
{


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// Only logs; nothing in this class calls it.
    /// </summary>
    void OnClick()
    {
        Debug.Log("Hello");
    }
}
