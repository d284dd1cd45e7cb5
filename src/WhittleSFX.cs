/*
 * Plays the whittling sounds: random cut and falling-wood clips through one source, plus a "you
 * made it" sound limited to once per three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WhittleSFX : MonoBehaviour
{

    public AudioSource whittleSource;
    public AudioClip[] whittleClips;
    int randomWhittleSound;

    public AudioClip[] woodFallingSounds;
    int randomWoodFall;

    public AudioSource newWoodSound;

    public AudioSource knifeOpenSound;

    public AudioSource youDidItSound;
    bool youMadeItAvailable = true;
    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // A fresh index is picked every frame so the next play call gets a random clip; Range with
        // int bounds excludes the maximum, so the index stays inside the array.
        randomWhittleSound = UnityEngine.Random.Range(0, whittleClips.Length);
        randomWoodFall = UnityEngine.Random.Range(0, woodFallingSounds.Length);
    }

    public void playRandomWhittleSound()
    {
        whittleSource.PlayOneShot(whittleClips[randomWhittleSound]);
    }

    public void playRandomWoodFall()
    {
        whittleSource.PlayOneShot(woodFallingSounds[randomWoodFall]);
    }

    public void playYouMadeItSound()
    {
        // The flag blocks repeats until the coroutine restores it three seconds later, so several
        // calls in one frame play the sound once.
        if (youMadeItAvailable)
        {
            youDidItSound.Play();
            StartCoroutine(ResetMadeItSoundCheckCoroutine());
            youMadeItAvailable = false;
        }
    }

    IEnumerator ResetMadeItSoundCheckCoroutine()
    {
        yield return new WaitForSeconds(3);
        youMadeItAvailable = true;
    }
}
