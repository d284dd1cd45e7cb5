using UnityEngine;

public class FungusPlaySoundOnAwake : MonoBehaviour
{
    public AudioClip clip;

    /// <summary>
    /// Plays once at start at full volume; a null clip plays nothing.
    /// </summary>
    void Start()
    {
        if (clip != null)
        {
            var musicManager = Fungus.FungusManager.Instance.MusicManager;
            var volume = 1.0f;

            musicManager.PlaySound(clip, volume);
        }
    }
}
