using UnityEngine;

/// <summary>
/// The whittling "you made a" result: it puts the knife away while the result shows.
/// </summary>
public class IMadeA : MonoBehaviour
{
	public GameObject knife;

	public void hideKnife()
	{
		knife.SetActive(false);
	}
}
