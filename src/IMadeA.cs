using UnityEngine;

/// <summary>
/// The whittling "you made a" result: it puts the knife away while the result shows;
/// WhittleWoodController.WaitAndReset makes it available again.
/// </summary>
public class IMadeA : MonoBehaviour
{
	public KnifeController knife;

	public void hideKnife()
	{
		knife.knifeAvailable = false;
	}
}
