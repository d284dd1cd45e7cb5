/*
 * Runs the timed sequence of a sing-along piano scene once a flowchart calls IntroDone: a banner,
 * a 3-2-1-GO countdown with beeps, the backing track, a sing-along prompt, then the karaoke
 * animation for songDuration seconds. Afterwards room tone and applause play, the cursor is
 * restored, and the flowchart block "END SONG" runs. A custom cursor is confined to the window
 * during the sequence, and OnDestroy resets it if the object goes away first.
 */
using System.Collections;
using System.Collections.Generic;
using Fungus;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PianoGameFlow : MonoBehaviour
{

    public Flowchart flowChart;
    public MatchText countdownMatch;
    public GameObject countdown3;
    public GameObject countdown2;
    public GameObject countdown1;
    public GameObject go;
    public GameObject bannerPlayThatSka;
    public AudioSource beatBossaNova;

    public AudioSource beepMain;
    public AudioSource beepGo;

    public AudioSource scatteredApplause;
    public AudioSource roomTone;
    public AudioSource tickleThatIvory;

    public Animator karaokeAnim;

    public FadeAndChangeScene fadeAndChangeScene;
    public float songDuration = 60.0f;

    public GameObject pleaseSingAlong;

    public Texture2D CursorTex;

    private void Start()
    {
        
    }

    #region FUNGUS-EVENT FUNCTIONS

    /// <summary>
    /// Entry point for the flowchart; each call starts another run of the sequence.
    /// </summary>
    public void IntroDone()
    {
        StartCoroutine(startPianoCoroutine());
    }

    #endregion

    #region FIXED UPDATE
    // Update is called once per frame
    void Update()
    {

    }

    #endregion

    #region DESTROY FUNCTION

    /// <summary>
    /// Restores and unlocks the default cursor when this object is destroyed while the custom
    /// cursor is still set.
    /// </summary>
    void OnDestroy()
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        Cursor.lockState = CursorLockMode.None;
    }

    #endregion

    /// <summary>
    /// The end block runs 20.6 seconds plus songDuration after the start: 1 + 3 + 3 × 0.7 + 0.5 + 1
    /// + 2 + 1 before the song and 2 + 8 after it, so 80.6 seconds at the default 60.
    /// </summary>
    private IEnumerator startPianoCoroutine()
    {
        yield return new WaitForSeconds(1.0f);
        Cursor.SetCursor(CursorTex, Vector2.zero, CursorMode.Auto);
        Cursor.lockState = CursorLockMode.Confined;
        bannerPlayThatSka.SetActive(true);
        tickleThatIvory.Play();
        yield return new WaitForSeconds(3.0f);
        bannerPlayThatSka.SetActive(false);
        countdownMatch.gameObject.SetActive(true);
        countdownMatch.setText("3");
        beepMain.Play();
        yield return new WaitForSeconds(0.7f);
        countdownMatch.setText("2");
        beepMain.Play();
        yield return new WaitForSeconds(0.7f);
        countdownMatch.setText("1");
        beepMain.Play();
        yield return new WaitForSeconds(0.7f);
        countdownMatch.setText("GO!");
        beepGo.Play();
        // The backing track starts on GO, 4.5 seconds before the karaoke animation is told to
        // play.
        beatBossaNova.Play();
        yield return new WaitForSeconds(0.5f);
        countdownMatch.gameObject.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        pleaseSingAlong.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        pleaseSingAlong.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        karaokeAnim.SetBool("play", true);
        yield return new WaitForSeconds(songDuration);
        beatBossaNova.Stop();
        roomTone.volume = 0.3f;
        roomTone.Play();
        yield return new WaitForSeconds(2.0f);
        scatteredApplause.Play();
        yield return new WaitForSeconds(8.0f);
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
        Cursor.lockState = CursorLockMode.None;

        flowChart.ExecuteBlock("END SONG");
    }
}
