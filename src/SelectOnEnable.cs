using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Selects its object in the EventSystem when enabled, or when asked, so keyboard and pad
/// navigation start there.
/// </summary>
public class SelectOnEnable : MonoBehaviour
{
	void OnEnable()
	{
		Select();
	}

	public void Select()
	{
		if (EventSystem.current != null)
			EventSystem.current.SetSelectedGameObject(gameObject);
	}
}
