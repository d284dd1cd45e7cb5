/*
 * Scrolls a credits panel upward every frame, faster while any key is held, and starts one scene
 * transition once the panel has moved past the top of the canvas. Start reads two string story
 * variables from the current game state. The transition picks the next scene from those variables
 * and from the previous scene recorded by the TransitionManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Fungus;

public class CreditsController : MonoBehaviour {

	/// <summary>
	/// Base scroll rate in canvas units per second.
	/// </summary>
	public float speed = 100f;
	public RectTransform CreditsRoot;
	bool transitioningToNextScene;
    RectTransform canvasRect;
    /// <summary>
    /// Time.time of the latest key press; the speed-up steps while a key is held are measured from
    /// this moment.
    /// </summary>
    float timeOfButtonDown;

    /// <summary>
    /// Both strings stay empty when there is no current game state or when its dictionary lacks the
    /// key.
    /// </summary>
    private string romancedDad = string.Empty;
    private string endingKey = string.Empty;

    // Use this for initialization
    void Start () {
        canvasRect = GetComponent<RectTransform>();

        if ((SingletonDad<MainGameController>.Instance.currentGameState != null))
        {
            if (SingletonDad<MainGameController>.Instance.currentGameState.stringFungusVars.ContainsKey("RomancedDad"))
            {
                romancedDad = SingletonDad<MainGameController>.Instance.currentGameState.stringFungusVars["RomancedDad"];
            }

            if (SingletonDad<MainGameController>.Instance.currentGameState.stringFungusVars.ContainsKey("DadEndingKey"))
            {
                endingKey = SingletonDad<MainGameController>.Instance.currentGameState.stringFungusVars["DadEndingKey"];
            }
        }
        
        Debug.Log("Romanced Dad " + romancedDad);
        Debug.Log("Ending key " + endingKey);
	}
	
	// Update is called once per frame
	void Update () {
        float lerpSpeed = speed;
        if (Input.anyKeyDown)
        {
           timeOfButtonDown = Time.time;
        }
        if (Input.anyKey)
        {
            // Holding a key gives 6x speed, 10x after more than 5 seconds and 15x after more than
            // 8. For example, speed 100 held for 6 seconds gives 1000 units per second.
            lerpSpeed = speed*6f;
            if (Time.time-timeOfButtonDown>8.0f)
            {
                lerpSpeed = speed * 15f;
            }else if (Time.time - timeOfButtonDown > 5.0f)
            {
                lerpSpeed = speed * 10f;
            }
        }

        Vector2 posNext = CreditsRoot.anchoredPosition;
		posNext.y = posNext.y + lerpSpeed*Time.deltaTime;
        CreditsRoot.anchoredPosition=posNext;
        // The panel keeps scrolling after the threshold, so this flag keeps TransitionToNextScene
        // from starting more than once.
        if (!transitioningToNextScene)
        {
            Vector2 pos = CreditsRoot.anchoredPosition;
            // The threshold is the canvas height plus the panel height, both read from sizeDelta.
            if (pos.y > canvasRect.sizeDelta.y + CreditsRoot.sizeDelta.y)
            {
                TransitionToNextScene();
            }
        }
	}

    void TransitionToNextScene()
    {

        transitioningToNextScene = true;
        // Arriving from the main menu wins over the ending check, so that path always returns to
        // the main menu.
        if (SingletonPrefab<TransitionManager>.Instance.previousScene == "MainMenu")
        {
            FungusManager.Instance.MusicManager.ResetMusic();
            SingletonPrefab<TransitionManager>.Instance.SwipeIn("MainMenu", true);

        }
        else if (romancedDad != string.Empty && endingKey.Contains("Good"))
        {
            SingletonPrefab<TransitionManager>.Instance.SwipeIn( "Pinup", true);
        }
        else
        { 
            FungusManager.Instance.MusicManager.ResetMusic();
            SingletonPrefab<TransitionManager>.Instance.SwipeIn("MainMenu", true);
        }

    }

}
