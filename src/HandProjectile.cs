using UnityEngine;

/// <summary>
/// A thrown hand; the penguin it hits calls hitMe and the hand is used up.
/// </summary>
public class HandProjectile : MonoBehaviour
{
	public void hitMe()
	{
		Destroy(gameObject);
	}
}
