/*
 * Drives an in-game pause menu. The Pause button toggles the animator's "Open" flag, and the
 * button handlers save through MainGameController, open the load list, step the Fungus SaveManager
 * history back or forward, or restart at its start scene. A save refreshes the LoadGameMenu list
 * and closes the menu one frame later through a coroutine. While the debug scroll view is enabled,
 * the SaveManager's debug text is copied into it every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Fungus;

namespace Fungus
{
	/// <summary>
	/// Simple GUI menu for rewinding / fast forwarding save history.
	/// </summary>
	public class SaveMenuController : MonoBehaviour
	{
		[Tooltip("The CanvasGroup containing the save menu buttons")]
		[SerializeField] protected CanvasGroup saveMenuGroup;
		[Tooltip("The CanvasGroup containing the save menu buttons")]
		[SerializeField] protected GameObject savingIndicator;
		[Tooltip("The animator for the menu")]
		[SerializeField] protected Animator menuAnimator;
		[Tooltip("The button which hides / displays the save menu")]
		[SerializeField] protected Button saveMenuButton;
	    [Tooltip("The button which saves the save history to disk")]
		[SerializeField] protected Button saveButton;
		[Tooltip("The button which loads the save history from disk")]
		[SerializeField] protected Button loadButton; 
		[Tooltip("The button which rewinds the save history to the previous save point.")]
		[SerializeField] protected Button rewindButton;
		[Tooltip("The button which fast forwards the save history to the next save point.")]
		[SerializeField] protected Button forwardButton;
		[Tooltip("The button which restarts the game.")]
		[SerializeField] protected Button restartButton;
		[Tooltip("A scrollable text field used for debugging the save data. The text field should be disabled in normal use.")]
		[SerializeField] protected ScrollRect debugView;
        [Tooltip("The CanvasGroup containing the save menu buttons")]
        [SerializeField] protected LoadGameMenu loadMenuGroup;
        [SerializeField] protected GameObject titlePrompt;

        /// <summary>
        /// Mirrors the animator's "Open" flag. Only ToggleSaveMenu flips it, so the two stay in
        /// step only while nothing else sets "Open".
        /// </summary>
        bool saveMenuActive = false;
        protected AudioSource clickAudioSource;
		protected LTDescr fadeTween;

		[Tooltip("The string key used to store save game data in Player Prefs. If you have multiple games defined in the same Unity project, use a unique key for each one.")]
		[SerializeField] protected string saveDataKey = "save_data"; 

		protected virtual void Awake()
		{
			// May be absent; PlayClickSound then stays silent.
			clickAudioSource = GetComponent<AudioSource>();
        }

		protected virtual void Start()
        {
        }

		protected virtual void Update()
		{
			SaveManager saveManager = FungusManager.Instance.SaveManager;

			// GetButtonUp fires once on release, so holding Pause toggles the menu only once.
			if (Input.GetButtonUp ("Pause")) {
				ToggleSaveMenu();
			}

            if (saveButton != null) {
			}

			if (loadButton != null) {
			}

			if (rewindButton != null) {
			}
			if (forwardButton != null) {
			}
			
			// Display debug info
			if (debugView.enabled)
			{
				Text text = debugView.GetComponentInChildren<Text>(); 
				if (text != null)
				{
					text.text = saveManager.GetDebugInfo();
				}
			}
		}
		
 		protected virtual void OnEnable()
		{
		}
		
		protected virtual void OnDisable()
		{
		}

		protected void PlayClickSound()
		{
			if (clickAudioSource != null)
			{
				clickAudioSource.Play();
			}
		}

		public virtual string SaveDataKey { get { return saveDataKey; } }

		/// <summary>
		/// Hides or displays the save menu.
		/// </summary>
		public virtual void ToggleSaveMenu()
		{
            // This only logs. The toggle below happens wherever the pointer is.
            if (EventSystem.current.IsPointerOverGameObject())
            {
                Debug.Log("TOOGLE SAVE MENU");
            }
            saveMenuActive = !saveMenuActive;
            menuAnimator.SetBool("Open", saveMenuActive);
		}

		/// <summary>
		/// Save the save history to disk.
		/// </summary>
		public virtual void Save()
		{
            MainGameController main = SingletonDad<MainGameController>.Instance;
            main.Save(false);
            // Rebuilding the list lets the file just written show up in the load menu.
            loadMenuGroup.RefreshList();
            // Waiting until the end of the frame makes the menu close after the current frame, not
            // in the middle of the button handler.
            StartCoroutine(ToggleMenuEOF());
		}

        public void ActivateSaveIndicator()
        {
            savingIndicator.SetActive(true);
        }

        IEnumerator ToggleMenuEOF()
        {
            yield return new WaitForEndOfFrame();
            ToggleSaveMenu();
        }

		/// <summary>
		/// Opens the load menu.
		/// </summary>
		public virtual void Load()
		{
            SaveManager saveManager = FungusManager.Instance.SaveManager;

            LoadMenu();
		}

        public virtual void LoadMenu()
        {
            // The list is built here only when it is empty. After that, Save keeps it current.
            if (loadMenuGroup.saveFilesList.Count == 0)
            {
                loadMenuGroup.RefreshList();
            }
            loadMenuGroup.gameObject.SetActive(true);
        }

        public void GoToScene(string levelName)
        {
            SingletonPrefab<TransitionManager>.Instance.SwipeIn(levelName, true);
        }

        public void PromptGoToTitle()
        {
            titlePrompt.SetActive(true);
        }

		/// <summary>
		/// Pop the save stack to the previous save point.
		/// </summary>
		public virtual void Rewind()
		{
			PlayClickSound();

			SaveManager saveManager = FungusManager.Instance.SaveManager;
			// The click still plays when there is nothing to rewind; only the SaveManager call is
			// skipped.
			if (saveManager.NumSavePoints > 0)
			{
				saveManager.Rewind();
			}
		}

		/// <summary>
		/// Fast forward through the save stack to the next save point.
		/// </summary>
		public virtual void FastForward()
		{
			PlayClickSound();
			
			SaveManager saveManager = FungusManager.Instance.SaveManager;
			// FastForward moves only through points that were rewound earlier, so it does nothing
			// until a Rewind has happened.
			if (saveManager.NumRewoundSavePoints > 0)
			{
				saveManager.FastForward();
			}
		}

		/// <summary>
		/// Reloads the start scene, resets game state and clears all save history.
		/// </summary>
		public virtual void Restart()
		{
			SaveManager saveManager = FungusManager.Instance.SaveManager;

			// With no start scene, the method logs an error and returns before playing the sound,
			// clearing history or loading anything.
			if (string.IsNullOrEmpty(saveManager.StartScene))
			{
				Debug.LogError("No start scene specified");
				return;
			}
			
			PlayClickSound();

			// History is cleared before the load, so the reloaded start scene begins with no save
			// points.
			saveManager.ClearHistory();

			SceneManager.LoadScene(saveManager.StartScene);
		}
	}
}
