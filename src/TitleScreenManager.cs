using UnityEngine;
using UnityEngine.EventSystems;
using Fungus;

public class TitleScreenManager : MonoBehaviour 
{
	bool ignoreInput = false;

	private Animator animator;

	[Header("Dad Materials")]
	public Material[] dadBGs;

	public SelectOnEnable defaultSelect;

	void Awake()
	{
		animator = GetComponent<Animator> ();
		foreach (Material mat in dadBGs)
		{
			// These are shared material assets, so zeroing _OffsetSpeed affects every renderer
			// that uses them.
			mat.SetVector("_OffsetSpeed", new Vector4 (0, 0, 0, 0));
		}
	}
	// Use this for initialization
	void Start () 
	{
		FungusManager.Instance.MusicManager.ResetMusic ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (ignoreInput)
			return;


		//this looks bad but isn't. Any key on in start, back to that.
		if (Input.anyKeyDown && (animator.GetCurrentAnimatorStateInfo (0).IsName ("TitleScreenIntro") || animator.GetCurrentAnimatorStateInfo (0).IsName ("TitleScreenIntroPart2")))
		{
			// In either intro state any key advances the animator, Cancel included.
			animator.SetTrigger ("Next");
		}

		//any key when near the title text to make the main menu
		else if (Input.anyKeyDown && !Input.GetButtonDown("Cancel") && animator.GetCurrentAnimatorStateInfo(0).IsName("TitleScreen"))
		{
			// Cancel is excluded above so it cannot open the menu. The default button is selected
			// so keyboard or pad navigation has a starting point.
			animator.SetTrigger ("Next");
			defaultSelect.Select ();
		}
		else if (Input.GetButtonUp ("Cancel"))
		{
			// Cancel acts on release and only closes the menu from MainMenu.
			if (animator.GetCurrentAnimatorStateInfo(0).IsName("MainMenu"))
			{
				CloseMainMenu();
			}
		}


	}

	public void CloseMainMenu()
	{
		animator.SetTrigger ("Back");
		// Clears the selection so no menu button stays highlighted once the menu closes.
		EventSystem.current.SetSelectedGameObject (null);

	}

	public void StartNewGame()
	{
		SingletonDad<MainGameController>.Instance.StartNewGame();
	}

	public void GoToScene(string levelName)
	{
		TransitionManager.Instance.SwipeIn (levelName, true, string.Empty, 0, true);
	}
	public void QuitApplication()
	{
		Application.Quit ();
	}

	public void IgnoreInput(bool flag)
	{
		this.ignoreInput = flag;
	}

	public void TriggerNext()
	{
		animator.SetTrigger ("Next");
	}
}
