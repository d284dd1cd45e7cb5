/*
 * Hands control between a Fungus flowchart and the additively loaded "Minimal2D" mini game.
 * LoadMiniGame loads the scene. The sceneLoaded handler marks it playing and runs block "FooBar"
 * when a GameManager is found. On game over, Update runs block "Over" and deactivates that scene's
 * root objects.
 */
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Fungus;

public class MiniLoader : MonoBehaviour
{
    public bool isPlaying = false;
    public GameManager gm;
    public Flowchart flowchart;
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(isPlaying == true && GameManager.Instance.Status == GameManager.GameStatus.GameOver)
        {
            flowchart.ExecuteBlock("Over");
            Debug.Log("FUCK THIS NOISE _---------_!!!!!!!!!!!!!!!!");
            // Clearing the flag makes block "Over" run once per game over rather than every frame.
            isPlaying = false;
            GameObject[] objectArray = SceneManager.GetSceneByName("Minimal2D").GetRootGameObjects();
            foreach (GameObject go in objectArray)
            {
                go.SetActive(false);
            }
        }
	}

    void OnEnable()
    {
        // Subscribing only while enabled means a disabled loader ignores scene loads.
        SceneManager.sceneLoaded += MiniGameSceneLoaded;
    }
    void OnDisable()
    {
        SceneManager.sceneLoaded -= MiniGameSceneLoaded;
    }

    void LoadMiniGame()
    {
        SceneManager.LoadScene("Minimal2D", LoadSceneMode.Additive);
        Debug.Log("Load The Mini Game");
    }

    void MiniGameSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        GameManager gm = (GameManager)FindObjectOfType(typeof(GameManager));
        // sceneLoaded fires for every loaded scene; finding a GameManager is the only check before
        // play starts.
        if (gm != null)
        {
            isPlaying = true;
            flowchart.ExecuteBlock("FooBar");
        }
    }
}
