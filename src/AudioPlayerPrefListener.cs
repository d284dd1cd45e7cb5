/*
 * Keeps an audio source in step with an on/off player preference. On wake it pauses the source if
 * the stored value reads as false. While enabled, it listens for PlayerPrefsToggle change events
 * and pauses or plays the source when the named pref changes.
 */
using UnityEngine;

public class AudioPlayerPrefListener : MonoBehaviour
{
    public string pref;
    public AudioSource audioSource;
    public int defaultPrefValue = 1;

    void Awake()
    {
        //start off listening to the pref
        if (pref != string.Empty && audioSource != null)
        {
            bool audioState = PlayerPrefs.GetInt(pref, defaultPrefValue).intToBool();
            if (!audioState)
            {
                audioSource.Pause();
            }
        }
    }

    void OnEnable()
    {
        PlayerPrefsToggle.OnPlayerPrefChanged += SetAudioPlaying;
    }

    void OnDisable()
    {
        PlayerPrefsToggle.OnPlayerPrefChanged -= SetAudioPlaying;
    }

    void SetAudioPlaying(string prefIn)
    {
        // Events for any other pref are ignored, so several listeners can share the one event.
        if (prefIn == pref)
        {
            bool audioState = PlayerPrefs.GetInt(prefIn, defaultPrefValue).intToBool();
            if (!audioState)
            {
                audioSource.Pause();
            }
            else
            {
                audioSource.Play();
            }
        }
    }
}
