/*
 * Sets up each scene against the persistent MainGameController singleton. Awake makes sure a
 * GameState with a new DateInfo exists. Start then announces the scene through a static event,
 * restores variables from that state, turns Fungus's camera manager on, records the active scene
 * name and resumes into a queued block if there is one. GoToScoreScreen and GoToNewScene are
 * public scene-change entry points.
 */
using UnityEngine;
using Fungus;

public class SceneController : MonoBehaviour
{
    [HideInInspector]
    public delegate void SceneControllerStart();
    /// <summary>
    /// Raised first in Start, before any state is restored, so subscribers run ahead of the setup
    /// below.
    /// </summary>
    public static event SceneControllerStart SceneControllerStartEvent;

    public Flowchart flowchart;
    public DadsonaPortrait DadsonaPortrait;

    public bool SetGameState = true;

    void Start()
    {
        if (SceneControllerStartEvent != null)
            SceneControllerStartEvent();

        MainGameController gameController = SingletonDad<MainGameController>.Instance;

        if (flowchart == null)
        {
            flowchart = GameObject.FindObjectOfType<Flowchart>();
        }

        if(SingletonDad<MainGameController>.Instance.currentGameState != null)
        {
            SingletonDad<MainGameController>.Instance.currentGameState.SetVarState();
        }

        if (FungusManager.Instance.CameraManager.enabled == false)
        {
            FungusManager.Instance.CameraManager.enabled = true;
        }

        // Saving State
        var scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        // Unity runs Awake before Start, so the GameState written to here already exists.
        SingletonDad<MainGameController>.Instance.currentGameState.currentScene = scene.name;

        // Resumes only when BlockToLoad holds a non-empty name.
        if ((SingletonDad<MainGameController>.Instance.BlockToLoad != string.Empty) & (SingletonDad<MainGameController>.Instance.BlockToLoad != null))
        {
            SingletonDad<MainGameController>.Instance.LoadIntoScene();        
        }

    }

    void Awake()
    {
        MainGameController gameController = SingletonDad<MainGameController>.Instance;

        if (gameController.currentGameState == null)
        {
            gameController.currentGameState = new GameState();
            gameController.currentGameState.currentDadDate = new DateInfo();
        }
    }

    void Update()
    {

    }

    public void GoToScoreScreen()
    {
        // Loads directly by name, without going through TransitionManager.
        UnityEngine.SceneManagement.SceneManager.LoadScene("ScoreScreen");
    }


    public void GoToNewScene(string newScene)
    {
        SingletonPrefab<TransitionManager>.Instance.LoadScene(newScene, "", 0, true);
    }
}
