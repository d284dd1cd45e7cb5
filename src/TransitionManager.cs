/*
 * Persistent singleton that runs scene transitions. SwipeIn raises the stripe animator's
 * "Transitioning" flag and can hand off to LoadScene. LoadScene records the scene being left and
 * bumps its visit count, stores the block, command index and game-state flag on the main
 * controller, then loads asynchronously after SwipeInDelay. While the flag is set, Update steps
 * the loading logo through fixed angles. The flag clears when loading finishes, which also fires
 * SceneLoadedEvent, or when a SceneController announces its start, whichever comes first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class TransitionManager : SingletonPrefab<TransitionManager> 
{
	[Header("Binding")]
	// Eveything in this class that can make a game state should be here, not in Start()
	public static string LoadingScreenSceneName = "DDaDDsLoadingScreen";

	[Header("GameObjects")]
	private ImageFillController[] loadingChunks;
    private Transform loadingLogo;

    /// <summary>
    /// Z angles the logo cycles through, one step every logoRotateSpeed seconds.
    /// </summary>
    float[] logoZrotates = new float[] {
        0,
        9.3f,
        -9
    };
    float logoRotateSpeed = 0.5f;
    float timeOfLastLogoRotate;
    int logoRotateIndex;
    
    public Animator stripeAnim;

    public Animator dadbookAnim;

    Animator anim;

	protected static string _sceneToLoad = string.Empty;
	
	[Header("Time")]
	public float StartFadeDuration = 0.2f;
	public float ProgressBarSpeed = 2f;
	public float ExitFadeDuration = 0.2f;
	public float LoadCompleteDelay = 0.5f;
	public float SwipeInDelay = 1.5f;
	
	protected AsyncOperation _asyncOperation;
	protected float _fadeDuration = 0.5f;
	protected float _fillTarget = 0f;
	protected string _loadingTextValue;

	private string _previousScene = string.Empty;
	
	// Events
	[HideInInspector]
	public delegate void SceneLoaded();
	
	/// <summary>
	/// Static, so subscribers outlive instances and scene loads; it stays null until something
	/// subscribes.
	/// </summary>
	private static SceneLoaded sceneLoadedListeners;
	public static event SceneLoaded SceneLoadedEvent
	{
		add { sceneLoadedListeners += value; }
		remove { sceneLoadedListeners -= value; }
	}
	
	public string previousScene { get { return this._previousScene; } }
	
	
	void Awake()
	{
		// Keeps the manager, its coroutine and its subscriptions alive through the scene load it
		// starts.
		DontDestroyOnLoad(this);
		anim = stripeAnim;
		SubscribeToEvents();
	}

	void Start()
	{
	}
	
	void Update()
    {
        //Rotate loading logo
        if(loadingLogo && anim.GetBool("Transitioning"))
        {
            // Realtime keeps the logo moving even when timeScale is zero; with 0.5 s steps the
            // angle goes 0, 9.3, -9, then index 3 wraps to 0.
            if(Time.realtimeSinceStartup - timeOfLastLogoRotate >= logoRotateSpeed)
            {
                logoRotateIndex++;
                
                if(logoRotateIndex >= logoZrotates.Length)
                {
                    logoRotateIndex = 0;
                }
                
                Vector3 logoAngles = loadingLogo.localEulerAngles;
                
                logoAngles.z = logoZrotates[logoRotateIndex];
                
                loadingLogo.localEulerAngles = logoAngles;
                
                timeOfLastLogoRotate = Time.realtimeSinceStartup;
            }
        }

        
	}
	
	void OnDestroy()
	{
		UnsubscribeFromEvents();
	}


    public void ClearStageMemory()
    {
        List<string> dadlist = new List<string>();
        dadlist.Add("AmandaRejection");
        dadlist.Add("InterruptingJoseph");
        dadlist.Add("MeetBrian");
        dadlist.Add("MeetMat");
        dadlist.Add("MeetRobert");
        dadlist.Add("NewHouse");
        dadlist.Add("RunIntoCraig");

        //creek chat
        dadlist.Add("CraigText");
        dadlist.Add("MacAndCheese");

        //second week stuff
        dadlist.Add("MeetDamien");
        dadlist.Add("MeetHugo");

        //Late Night IFs
        dadlist.Add("Cookout");
        dadlist.Add("DadbookQuiz");

        //Missing Amanda
        dadlist.Add("MissingAmanda");

        // Stage memory is cleared only for listed scenes, and only when a game state with a
        // current date exists.
        if (dadlist.Contains(_previousScene))
        {
            if (SingletonDad<MainGameController> .Instance.currentGameState != null)
            {
                if (SingletonDad<MainGameController> .Instance.currentGameState.currentDadDate != null)
                {
                    Debug.Log("CLEARING STAGE MEMORY");
                SingletonDad<MainGameController> .Instance.currentGameState.currentDadDate.fungusState.ClearStage();
                }
            }
        }
    }

	public void SwipeIn(string sceneToLoad = "", bool loadAfterSwipe = false, string blockName = "", int comIndex = 0, bool setGameState = true)
	{
		anim.SetBool("Transitioning", true);

		// Without loadAfterSwipe, or with an empty name, only the animation starts and LoadScene
		// must be called separately.
		if (loadAfterSwipe && sceneToLoad != string.Empty)
		{
			LoadScene(sceneToLoad, blockName, comIndex, setGameState);
		}
		


        //Setup logo if it exists & start rotating it
        loadingLogo = anim.transform.Find("LoadingProgress/logo");
        
        // The first logo step comes a full interval after the swipe starts; a missing logo child
        // leaves loadingLogo null, so Update skips rotation.
        timeOfLastLogoRotate = Time.realtimeSinceStartup;
        
        _fillTarget = 0f;
	}
	
	public void LoadScene(string sceneToLoad, string blockName = "", int comIndex = 0, bool setGameState = true)
	{
		_sceneToLoad = sceneToLoad;
		
		if (_sceneToLoad != string.Empty)
		{
			GameState gameState = SingletonDad<MainGameController> .Instance.currentGameState;
			
			// Captured before loading so ClearStageMemory and the visit count refer to the scene
			// being left.
			this._previousScene = SceneManager.GetActiveScene().name;

			//Clear Stage memory if it's some special script we've done too many times. Other stage scripts should call StartLoadScene with setGameState set to false
			//this frees up massive amounts of memory because it was getting overloaded.
			if (!setGameState)
			{
				ClearStageMemory();
			}
			

            // A negative count is raised to 0 first, so the increment below gives 1 on the first
            // visit.
            if (gameState.GetSceneVisited(this._previousScene) < 0)
            {
                gameState.SetSceneVisited(this._previousScene, 0);
            }
            
            gameState.SetSceneVisited(this._previousScene, gameState.GetSceneVisited(this._previousScene)+1);
			
			SingletonDad<MainGameController> .Instance.BlockToLoad = blockName;
			SingletonDad<MainGameController> .Instance.CommandIndexToLoad = comIndex;
            SingletonDad<MainGameController> .Instance.SetGameStateOnLoad = setGameState;
			// Runs on this persistent object, so the coroutine survives the scene change it
			// triggers.
			StartCoroutine(LoadAsynchronously ());
		}
	}
	
	protected virtual IEnumerator LoadAsynchronously ()
	{
		// Waits for the swipe to cover the screen before loading, 1.5 s by default.
		yield return new WaitForSeconds(SwipeInDelay);
		
		_asyncOperation = SceneManager.LoadSceneAsync(_sceneToLoad);
		
		_fillTarget = 0f;
		
		while (!_asyncOperation.isDone)
		{
			_fillTarget = _asyncOperation.progress;
			
			// This value is 1f at 100% progress
			yield return null;
		}
		
		// Force full progress
		_fillTarget = 1f;
		
		LoadingComplete();
	}
	
	protected virtual void LoadingComplete()
	{
		// The current scene is updated only after the load has finished.
		SingletonDad<MainGameController> .Instance.currentGameState.currentScene = _sceneToLoad;

		anim.SetBool("Transitioning", false);

		// sceneLoadedListeners is null when nothing is subscribed, and invoking it then would throw.
		if (sceneLoadedListeners != null)
		{
			sceneLoadedListeners();
		}
	}
	
	void SubscribeToEvents()
	{
		// The event is static, so OnDestroy must remove this handler, or a destroyed manager would
		// stay subscribed.
		SceneController.SceneControllerStartEvent += SceneStartedListener;
		
	}
	
	void UnsubscribeFromEvents()
	{
		SceneController.SceneControllerStartEvent -= SceneStartedListener;
	}

	private void SceneStartedListener()
	{
		anim.SetBool("Transitioning", false);
	}
}
