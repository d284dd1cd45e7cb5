using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GargPiece : MonoBehaviour {

	public GameObject Child;

	Vector3 v3;
	Vector3 Output;

	public float rotY;
	public float randRotY;
	public float rotYdiff;

	public Vector3 startPos;

	public GameObject Piece1;
	public GameObject Piece2;

	public bool isLocked;
	public bool selected;

	public GargManager gargManager;

	public bool flipped = false;

	float lastY;
	float compareY;

	public float rotYDiv;

	public bool isTrying;

	float baseFlipMove;
	float baseRotMove;

	void Awake()
	{
		randRotY = Random.Range(0, 360);
		startPos = transform.position;

		selected = false;

		isLocked = false;

		// Randomize rotation, and flip if condition is met
		Child.transform.Rotate(new Vector3(0, randRotY, 0));
		// Half of the pieces start flipped, and flipping them instantly keeps the flipped flag in
		// step with the pose.
		if (Random.value > 0.5f) {
			StartCoroutine(FlipQuick());
		} else {
			StartCoroutine(gargReturn());
		}
	}

	void Update() {
		// do shit if selected
		if (selected) {

			bool flipping = false;

			// get mouse pos
			v3 = Input.mousePosition;
			// ScreenToWorldPoint needs a depth, so the cursor is projected onto a plane 10 units
			// in front of the camera.
			v3.z = 10f;
			Vector3 tempPos = Camera.main.ScreenToWorldPoint(v3);
			// update mouse pos
			baseFlipMove = Mathf.Lerp(baseFlipMove, tempPos.y, Time.deltaTime * 0.05f);
			float velocity = Mathf.Abs(baseRotMove - tempPos.x);
			baseRotMove = tempPos.x;
			// whoosh if mouse pos exceeds threshold
			if (velocity > 10f * Time.deltaTime && !gargManager.WooshSFX.isPlaying)
			{
				gargManager.WooshSFX.pitch = Random.Range(0.9f, 1.1f);
				gargManager.WooshSFX.volume = 0.1f;
				gargManager.WooshSFX.Play();
			}

			baseFlipMove = Mathf.Lerp(baseFlipMove, tempPos.y, velocity);

			if (isTrying) {
				baseFlipMove = tempPos.y;
			} else {
				// A vertical swing of more than 0.75 world units from the slowly trailing baseline
				// counts as a flip gesture.
				if (tempPos.y - baseFlipMove > 0.75f || tempPos.y - baseFlipMove < -0.75f) {
					flipping = true;
					StartCoroutine(Flip());
					baseFlipMove = tempPos.y;
				}
			}

			// rotate based on y position if not trying to place and not flipping
			if (!isTrying && !flipping) {
				if (GargManager.mouseMove) {
					v3 = Input.mousePosition;
					v3.z = 10f;
					Output = Camera.main.ScreenToWorldPoint(v3);
					Output.z = 0f; // data locked to y axis
					Output.y = Output.x;
					lastY = Output.x;
					Output.x = 0f;
					// World X is mapped to yaw, for example x = 1 gives -90 degrees. Only Y is
					// kept, so mouse steering never tilts the piece.
					transform.localEulerAngles = Output * -90f;
				} else {
					v3 = Input.mousePosition;
					v3.z = 10f;
					Output = Camera.main.ScreenToWorldPoint(v3);
					compareY = Mathf.Abs(Output.x - lastY);
					// Mouse steering comes back after an arrow-key turn only once the cursor has
					// moved 5 world units from where it last steered.
					if (compareY >= 5f) {
						GargManager.mouseMove = true;
					}
				}

				// player actions here
				// right click to flip
				if (Input.GetMouseButtonDown(1))
					StartCoroutine(Flip());

				if (Input.GetKeyDown(KeyCode.UpArrow))
					StartCoroutine(Flip());
				if (Input.GetKeyDown(KeyCode.LeftArrow))
					StartCoroutine(TurnLeft());
				if (Input.GetKeyDown(KeyCode.RightArrow))
					StartCoroutine(TurnRight());
			}
		} else {
			// This runs every frame while the piece is not selected, so the tween back to startPos
			// is restarted each frame.
			StartCoroutine(gargReturn());
		}
	}

	// actual function used for placing pieces
	public IEnumerator gargFire() {
		// Compares by instance ID, so only the exact object held in GargManager.correctPiece
		// counts as correct, not a copy of it.
		bool isCorrectPiece = GargManager.correctPiece.GetInstanceID () == gameObject.GetInstanceID ();
		// confirm we can place
		if (!isTrying) {
			if (!isLocked) {
				// upside is 1 (facing up, away from flint)
				if (Vector3.Dot(Child.transform.up, Vector3.up) > 0.7f) {
					// if facing place point and it is the correct piece, we can place
					if (Vector3.Dot (Child.transform.forward, -Vector3.forward) > 0.7f && isCorrectPiece) {
						StartCoroutine (Lock ());
					}
					// else we can't place, head back to start
					else {
						StartCoroutine(gargTry());
					}
				} else {
					StartCoroutine(gargTry());
				}
			}
			else {
				StartCoroutine(gargTry());
			}
		}
		yield break;
	}

	IEnumerator Lock() {
		isLocked = true;
		print("YEA GAMER");
		// Undoes the random yaw from Awake so the locked piece sits at the fixed 180 degree world
		// rotation set below.
		Child.transform.Rotate(new Vector3(0, -randRotY, 0));
		gameObject.transform.eulerAngles = new Vector3(0, 180, 0);
		gameObject.GetComponent<BoxCollider>().enabled = false;
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", GargManager.lockPointY, "z", 0, "time", 0.4f));

		StartCoroutine(gargManager.PieceFit());

		// turn off scripts
		gameObject.GetComponent<GargPiece>().enabled = false;

		gargManager.TryPieceWinSFX.Play();
		// The pitch is raised after Play and is never reset here, so every later lock sound starts
		// from the doubled pitch.
		gargManager.TryPieceWinSFX.pitch *= 2f;

		yield break;
	}

	IEnumerator Locked() {
		yield break;
	}

	// select all pieces rather than single
	public IEnumerator gargSelected() {
		// move all pieces
		StartCoroutine(Piece1.GetComponent<GargPiece>().gargReturn());
		StartCoroutine(Piece2.GetComponent<GargPiece>().gargReturn());
		// select player
		gameObject.GetComponent<BoxCollider>().enabled = false;
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", GargManager.startPointY, "z", 0, "time", 0.4f));
		selected = true;
		yield break;
	}

	// return function for locking
	public IEnumerator gargReturn() {
		if (!isLocked) {
			selected = false;
			gameObject.GetComponent<BoxCollider>().enabled = true;
			iTween.MoveTo(gameObject, iTween.Hash("position", startPos, "time", 0.4f));
		}
		yield break;
	}

	public IEnumerator gargTry() {
		print("NAH GAMER");
		if (!isLocked) {
			isTrying = true;
			iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", GargManager.lockPointY, "z", 0, "time", 0.4f));
			iTween.ShakePosition(gameObject, iTween.Hash("delay", 0.2f, "x", 0.1f, "y", 0.6f, "z", 0, "time", 0.2f));
			// Timeline: move in over 0.4 s, shake from 0.2 s to 0.4 s, then move back from 0.5 s
			// to 0.9 s. isTrying clears at 0.6 s, while the return tween is still running.
			iTween.MoveTo(gameObject, iTween.Hash("delay", 0.5f, "x", 0, "y", GargManager.startPointY, "z", 0, "time", 0.4f));
			// idk but probably tell the player that they are incorrect
			gargManager.TryPieceFailSFX.pitch = Random.Range(0.9f, 1.1f);
			gargManager.TryPieceFailSFX.volume = Random.Range(0.8f, 1f);
			gargManager.TryPieceFailSFX.Play();
			yield return new WaitForSeconds(0.6f);
			isTrying = false;
			StartCoroutine(gargReturn());
		}
	}

	IEnumerator Flip()
	{
		print("FLIPT");
		if (!isTrying) {
			isTrying = true;

			if (!gargManager.WooshSFX.isPlaying) {
				gargManager.WooshSFX.pitch = Random.Range(.8f, .9f);
				gargManager.WooshSFX.volume = .5f;
				gargManager.WooshSFX.Play();
			}

			// iTween RotateBy counts in full turns, so 0.5 is a half turn (180 degrees) about Z,
			// which turns the piece upside down.
			iTween.RotateBy (Child, new Vector3 (0, 0, .5f), 0.2f);
			flipped = !flipped;
			// The guard holds until the half turn ends, so a second flip cannot overlap it.
			yield return new WaitForSeconds(0.2f);
			isTrying = false;
		}
		yield break;
	}

	IEnumerator FlipQuick()
	{
		print("FLIPT");
		isTrying = true;

		iTween.RotateBy(Child, new Vector3(0, 0, .5f), 0f);
		flipped = !flipped;
		isTrying = false;
		yield break;
	}

	IEnumerator TurnLeft()
	{
		GargManager.mouseMove = false;
		rotY = Child.transform.eulerAngles.y;
		// Snaps to the nearest multiple of 90 before adding the quarter turn; a yaw above 315
		// snaps to 0.
		if (Mathf.Abs(Mathf.DeltaAngle(0f, rotY)) <= 45) {
			transform.Rotate(new Vector3(0, 0f - rotY, 0));
		}
		else if (Mathf.Abs(90f - rotY) <= 45) {
			transform.Rotate(new Vector3(0, 90f - rotY, 0));
		}
		else if (Mathf.Abs(180f - rotY) <= 45) {
			transform.Rotate(new Vector3(0, 180f - rotY, 0));
		}
		else if (Mathf.Abs(270f - rotY) <= 45) {
			transform.Rotate(new Vector3(0, 270f - rotY, 0));
		}
		print (Child.transform.eulerAngles);
		print (gameObject.transform.eulerAngles);
		// 0.25 of a turn is 90 degrees.
		iTween.RotateBy(gameObject, new Vector3(0, 0.25f, 0), 0.1f);

		yield break;
	}

	IEnumerator TurnRight()
	{
		GargManager.mouseMove = false;
		rotY = Child.transform.eulerAngles.y;
		if (Mathf.Abs(Mathf.DeltaAngle(0f, rotY)) <= 45) {
			transform.Rotate(new Vector3(0, 0f - rotY, 0));
		}
		else if (Mathf.Abs(90f - rotY) <= 45) {
			transform.Rotate(new Vector3(0, 90f - rotY, 0));
		}
		else if (Mathf.Abs(180f - rotY) <= 45) {
			transform.Rotate(new Vector3(0, 180f - rotY, 0));
		}
		else if (Mathf.Abs(270f - rotY) <= 45) {
			transform.Rotate(new Vector3(0, 270f - rotY, 0));
		}
		print (Child.transform.eulerAngles);
		print (gameObject.transform.eulerAngles);
		iTween.RotateBy(gameObject, new Vector3(0, -0.25f, 0), 0.1f);

		yield break;
	}
}
