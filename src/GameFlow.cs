using UnityEngine;

/// <summary>
/// The penguin minigame's controller on "Game Controller": while the game is active and hands are
/// available, Fire1 throws a hand and space the money hand toward the pointer; counts hits and
/// escaped penguins.
/// </summary>
public class GameFlow : MonoBehaviour
{
	public bool gameActive = true;
	public bool handsAvailable = true;
	public int hits;
	public int escapes;

	public StudentScript studentScript;
	public PenguinSFX penguinSFX;

	public GameObject handPrefab;
	public GameObject moneyHandPrefab;
	public Transform handSpawn;
	public float handSpeed = 10f;

	void Update()
	{
		if (gameActive && handsAvailable)
		{
			if (Input.GetButtonDown("Fire1"))
			{
				throwHand(handPrefab);
				penguinSFX.playHandNotes();
			}
			if (Input.GetKeyDown("space"))
			{
				throwHand(moneyHandPrefab);
				penguinSFX.playMoneyHands();
			}
		}
	}

	void throwHand(GameObject prefab)
	{
		Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		target.z = handSpawn.position.z;
		GameObject hand = Instantiate(prefab, handSpawn.position, Quaternion.identity);
		hand.GetComponent<Rigidbody2D>().velocity = (target - handSpawn.position).normalized * handSpeed;
	}

	public void penguinEscaped()
	{
		escapes++;
		print("penguins escaped: " + escapes);
	}
}
