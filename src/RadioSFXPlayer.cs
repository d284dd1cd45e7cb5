using UnityEngine;

// These sounds are for the Macgyver radio.
// Mostly for items picked up/dropped, but can be for anything
public class RadioSFXPlayer : MonoBehaviour
{
	public AudioSource sfxSource;

	public AudioClip[] coinScrewSound;
	public AudioClip[] wireSounds;
	public AudioClip[] duckSounds;
	public AudioClip[] chargerSounds;

	private int randomCoinScrew;
	private int randomWireDuck;
	private int randomCharger;

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		// Indices are re-rolled every frame and only read when a sound plays. An empty array makes
		// that read fail.
		randomCoinScrew = Random.Range(0, coinScrewSound.Length);
		// Int Random.Range excludes the max, giving 0 or 1, so wire and duck arrays each need at
		// least two clips.
		randomWireDuck = Random.Range (0, 2);
		randomCharger = Random.Range(0, chargerSounds.Length);
	}

    // It's easier if we tell prexisting code to play a sound on collision event
    public void playRandomCoinScrew()
    {
		sfxSource.PlayOneShot(coinScrewSound[randomCoinScrew]);
    }

	public void playRandomWire()
    {
		sfxSource.PlayOneShot(wireSounds[randomWireDuck]);
    }

	public void playRandomDuck()
    {
		sfxSource.PlayOneShot(duckSounds[randomWireDuck]);
    }

	public void playRandomCharger()
    {
		sfxSource.PlayOneShot(chargerSounds[randomCharger]);
    }
}
