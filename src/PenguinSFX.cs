/*
 * Shared sound player: playHandNotes, playMoneyHands and playSlaps play one-shot clips through
 * handNoteToPlay. The random clip indexes are rerolled every frame in Update.
 */
using UnityEngine;

public class PenguinSFX : MonoBehaviour {

    public AudioSource handNoteToPlay;
    public AudioClip moneyHandSound;
    public AudioClip[] handNotes;
    private int randomHandNote;
    private int randomSlap;

    public AudioClip[] slaps;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // An empty array gives index 0, so a play call on an empty handNotes or slaps array
        // throws.
        randomHandNote = Random.Range(0, handNotes.Length);
        randomSlap = Random.Range(0, slaps.Length);
    }

    public void playHandNotes()
    {
        handNoteToPlay.PlayOneShot(handNotes[randomHandNote], 1f);
        print("play hand note");
    }

    public void playMoneyHands()
    {
        handNoteToPlay.PlayOneShot(moneyHandSound, 1f);

    }

    public void playSlaps()
    {
        handNoteToPlay.PlayOneShot(slaps[randomSlap], 1f);
    }

}
