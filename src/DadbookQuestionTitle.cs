using Fungus;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors every Fungus Say line into a UI Text, so the heading always shows the line currently
/// being spoken.
/// </summary>
public class DadbookQuestionTitle : MonoBehaviour {

	[SerializeField]
	private Text titleText;

	void Start () {
	}

	void Update () {
	}

	void OnEnable () {
		// The subscription is made on enable and removed on disable (which destroy also runs) or
		// when titleText is missing.
		SubscribeToEvents ();
	}

	void OnDisable () {
		UnsubscribeFromEvents ();
	}

	private void SubscribeToEvents () {
		Say.SayDialogEvent += this.SayDialogListener;
	}

	private void UnsubscribeFromEvents () {
		Say.SayDialogEvent -= this.SayDialogListener;
	}

	/// <summary>
	/// A missing titleText means nothing can be shown, so the listener detaches itself instead of
	/// throwing on every line.
	/// </summary>
	private void SayDialogListener (Character _character, string _text) {
		if (this.titleText == null) {
			UnsubscribeFromEvents ();
			return;
		}
		this.titleText.text = _text;
	}
}
