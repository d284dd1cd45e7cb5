using UnityEngine; // Required when using Event data.
using UnityEngine.EventSystems; // Required when using Event data.
using Fungus;

public class UISelectionHandler : MonoBehaviour 
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void DeselectSelf()
	{
		if (EventSystem.current.currentSelectedGameObject == this.gameObject)
		{
			EventSystem.current.SetSelectedGameObject(null);
		}
	}

	public void DeselectAnyButMe()
	{
		if (EventSystem.current.currentSelectedGameObject != this.gameObject)
		{
			EventSystem.current.SetSelectedGameObject(null);
		}
	}

	public void DeselectAny()
	{
		EventSystem.current.SetSelectedGameObject(null);
	}
}
