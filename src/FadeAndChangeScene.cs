using UnityEngine;

/// <summary>
/// The minigames' scene-change fader; the minigames hold a reference to it and call nothing on it.
/// </summary>
public class FadeAndChangeScene : MonoBehaviour
{
}
