using UnityEngine;
using UnityEngine.UI;
using Fungus;
using UnityEngine.EventSystems;
using TMPro;


public class ProfilePageBehavior : MonoBehaviour
{

	private ScrollRect scroll;
        // Use this for initialization
        void Start () 
	{
		scroll = GetComponentInChildren<ScrollRect> ();
		resetScroll();

        }

        // Update is called once per frame
        void Update () 
	{

	}

	public void resetScroll()
	{
		// A verticalNormalizedPosition of 1 is the top edge, so the page opens scrolled to the
		// start.
		scroll.verticalNormalizedPosition = 1f;
	}
}
