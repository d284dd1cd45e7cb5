/*
 * These tests drive the title screen with keys and buttons and read the Animator state of
 * Canvas/TitleScreen to follow the intro, title and main menu. They also check the selection the
 * event system gives the menu, the result of Quit, the stripe transition into the first story
 * scene with the state it records, and the path from the loading screen scene. IntroAmbience must
 * exist during the intro scenes and be gone in a later one.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class TitleScreenTests
	{
		/// <summary>
		/// This is read on every access, so each assertion sees the state after the preceding
		/// input.
		/// </summary>
		static string State { get { return GameObject.Find("Canvas/TitleScreen").GetComponent<Animator>().CurrentStateName; } }

		[Fact]
		public void KeysStepThroughTheIntroAndOpenTheMenuWhichCancelCloses()
		{
			Harness.Start();
			Assert.Equal("TitleScreenIntro", State);
			// Two spaces pass the intro; Cancel on the title does nothing; k opens the menu with
			// NewGame selected; Cancel then returns and clears the selection.
			Harness.Run("key space", "key space");
			Assert.Equal("TitleScreen", State);
			Harness.Run("button Cancel");
			Assert.Equal("TitleScreen", State);
			Harness.Run("key k");
			Assert.Equal("MainMenu", State);
			Assert.Equal("NewGame", UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
			Harness.Run("button Cancel");
			Assert.Equal("TitleScreen", State);
			Assert.Null(UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
		}

		[Fact]
		public void QuitEndsTheProgram()
		{
			Harness.Start();
			Harness.Run("key space", "key space", "key k");
			// Player.Execute returns false for the Quit click, which the test takes as the program
			// ending.
			Assert.False(Player.Execute("click Canvas/MainMenu/Quit"));
		}

		[Fact]
		public void NewGameSwipesIntoTheFirstStorySceneAtStart()
		{
			Harness.Start();
			Harness.Run("key space", "key space", "key k", "click Canvas/MainMenu/NewGame");
			Assert.Contains("START NEW GAME", Harness.Log);
			// The stripes are transitioning right after the click and have stopped once IntroPart1
			// is active.
			Assert.True(GameObject.Find("TransitionManager(Clone)/Stripes").GetComponent<Animator>().GetBool("Transitioning"));
			Harness.Run("wait 2");
			Assert.Equal("IntroPart1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.False(GameObject.Find("TransitionManager(Clone)/Stripes").GetComponent<Animator>().GetBool("Transitioning"));
			var flowchart = Object.FindObjectOfType<Fungus.Flowchart>();
			Assert.Equal("1", flowchart.GetVariable("IntroStarted").ToString());
			var state = MainGameController.Instance.currentGameState;
			Assert.Equal("Intro", state.currentDadDate.DadName);
			Assert.Equal(1, state.currentDadDate.dateNumber);
			Assert.Equal(1, state.GetSceneVisited("MainMenu"));
			Assert.Equal("START", state.currentDadDate.fungusState.currentBlockName);
		}

		[Fact]
		public void LoadingScreenOpensTheMenuAndTheIntroAmbienceLastsOnlyThroughItsScenes()
		{
			Harness.Start(TransitionManager.LoadingScreenSceneName);
			Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Harness.Run("key space", "key space", "key k", "click Canvas/MainMenu/NewGame", "wait 5");
			Assert.Equal("BuildADad", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.NotNull(GameObject.Find("IntroAmbience"));
			// Two frames after another scene loads, IntroAmbience no longer exists.
			UnityEngine.SceneManagement.SceneManager.LoadScene("NewHouse");
			Harness.Run("frames 2");
			Assert.Null(GameObject.Find("IntroAmbience"));
		}
	}
}
