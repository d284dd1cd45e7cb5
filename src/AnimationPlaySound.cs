/*
 * Plays one clip through the sibling AudioSource each time the object is enabled.
 */
using UnityEngine;

public class AnimationPlaySound : MonoBehaviour {
    public AudioClip soundClip;
    private AudioSource source;

	void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Awake runs before OnEnable, so source is set before the first play.
    /// </summary>
    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        source.PlayOneShot(soundClip);
    }
}
