using UnityEngine;
using UnityEngine.UI;
using Fungus;
using UnityEngine.EventSystems;
using TMPro;


public class ResetScroll : MonoBehaviour 
{

	private ScrollRect scroll;
        // Use this for initialization
	void Awake () 
	{
		scroll = GetComponent<ScrollRect> ();
		resetScroll();

        }

        // Update is called once per frame
        void Update () 
	{

	}

	/// <summary>
	/// Runs on every re-enable, so the list starts at the top each time it is shown.
	/// </summary>
	void OnEnable()
	{
		resetScroll ();
	}
	



	private void resetScroll()
	{
		scroll.verticalNormalizedPosition = 1f;
	}
}
