/*
 * A component that starts a music clip through Fungus's MusicManager on Start and can optionally
 * reset the music when destroyed.
 */
using UnityEngine;

public class FungusMusicPlayer : MonoBehaviour
{
    public AudioClip musicClip;
    public bool stopCurrentMusicBeforeStart = false;
    public bool stopCurrentMusicOnDestroy = false;
    public float fadeDuration = 1f;
    public bool loop = true;

    private Fungus.MusicManager musicManager;

    void Start()
    {
        if (musicClip != null)
        {
            musicManager = Fungus.FungusManager.Instance.MusicManager;

            if (stopCurrentMusicBeforeStart)
            {
                musicManager.ResetMusic();
            }

            // The clip plays from its start.
            var atTime = 0f;
            musicManager.PlayMusic(musicClip, loop, fadeDuration, atTime);
        }
    }

    void OnDestroy()
    {
        // musicManager is assigned only when Start ran with a non-null clip. Without one,
        // destroying the component leaves the music untouched even if stopCurrentMusicOnDestroy is
        // set.
        if (stopCurrentMusicOnDestroy && musicManager != null)
        {
            musicManager.ResetMusic();
        }
    }
}
