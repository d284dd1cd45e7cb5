using UnityEngine;

public class AnimationAudioArray : MonoBehaviour {
    public AudioClip[] clips;

    AudioSource source;

	// Use this for initialization
	void Start ()
    {
        source = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Meant to be called from an animation event; an index at or past the array length is ignored.
    /// </summary>
    public void PlayAudioClip(int index)
    {
        if(index < clips.Length)
        {
            source.PlayOneShot(clips[index]);
        }
    }
}
