/*
 * Tests saving and loading through the running game and reads the save files directly from the
 * save folder. PlayAndSave makes a manual save and an autosave in CraigDate1. OpenLoadMenu
 * restarts the player on the same folder and opens the load list. Other tests check autosave slot
 * wrapping, name scrubbing, and save files the loader should not read.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class SaveLoadTests
	{
		/// <summary>
		/// Saves are sorted by name. A manual name begins ver1_ and then digits, which sort before
		/// ver1_Auto, so index 0 is the manual save and index 1 is the autosave.
		/// </summary>
		static string[] Saves() { return Directory.GetFiles(Harness.SaveFolder, "*.dad").Select(Path.GetFileName).OrderBy(f => f).ToArray(); }
		static SavedGameUI[] Rows() { return GameObject.Find("Canvas/LoadMenu/Content").GetComponentsInChildren<SavedGameUI>(); }
		static void OpenLoadMenu() { Player.Start(); Harness.Run("key space", "key space", "key k", "click Canvas/MainMenu/Load"); }

		/// <summary>A manual save at the dad's first line, then the autosave at the save point before the choice.</summary>
		static void PlayAndSave()
		{
			Harness.Start("CraigDate1");
			// Pausing at two seconds and saving shows the saving indicator and closes the menu.
			// Two dialog clicks then reach the save point that writes the autosave.
			Harness.Run("wait 2", "button Pause");
			Assert.Equal("Open", GameObject.Find("Canvas/SaveMenu").GetComponent<Animator>().CurrentStateName);
			Harness.Run("click Canvas/SaveMenu/Save");
			Assert.True(GameObject.Find("Canvas/SaveMenu/SavingIndicator").activeInHierarchy);
			Assert.Equal("Closed", GameObject.Find("Canvas/SaveMenu").GetComponent<Animator>().CurrentStateName);
			Harness.Run("click Canvas/SayDialog", "click Canvas/SayDialog");
		}

		[Fact]
		public void SavePointAndPauseMenuWriteSavesWithThumbnailAndResumePoint()
		{
			PlayAndSave();
			var saves = Saves();
			Assert.Equal("ver1_Auto_Save_0.dad", saves[1]);
			Assert.Matches(@"^ver1_\d\d-\d\d-\d\d-\d\d-\d\d-\d\dHomer\.dad$", saves[0]);
			var auto = Utils.Load(Path.Combine(Harness.SaveFolder, saves[1]));
			Assert.True(auto.autoSave);
			// The autosave resumes at START command 14, while the manual save taken earlier holds
			// command 6.
			Assert.Equal(("START", 14), (auto.currentDadDate.fungusState.currentBlockName, auto.currentDadDate.fungusState.currentCommandIndex));
			// The thumbnail bytes begin with the PNG file signature.
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, auto.thumbnailByteArray.Take(4));
			var manual = Utils.Load(Path.Combine(Harness.SaveFolder, saves[0]));
			Assert.Equal(("START", 6, "CraigDate1"), (manual.currentDadDate.fungusState.currentBlockName, manual.currentDadDate.fungusState.currentCommandIndex, manual.currentScene));
		}

		[Fact]
		public void LoadMenuListsNewestFirstContinuesWhereSavedAndDeletes()
		{
			PlayAndSave();
			OpenLoadMenu();
			Assert.True(File.Exists(Path.Combine(Harness.SaveFolder, "ver1_global.biz")));
			var rows = Rows();
			// Newest comes first: row 0 carries the autosave tag and row 1 is the manual save.
			Assert.Equal(2, rows.Length);
			Assert.True(rows[0].AutoSaveTag.gameObject.activeSelf);
			Assert.False(rows[1].AutoSaveTag.gameObject.activeSelf);
			Assert.Equal(("Homer", "Craig Date 1"), (rows[1].playerName.text, rows[1].lastLocation.text));
			Assert.NotNull(rows[0].playerAvatar.sprite);

			// #2 selects the second SavedGame clone, the manual save. It resumes at the dad's
			// greeting with the neutral portrait, the date music and a Craig score of 0.
			Harness.Run("click Canvas/LoadMenu/Content/SavedGame(Clone)#2/Continue", "wait 3");
			Assert.Equal("CraigDate1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.Equal("Hey there, neighbor. Glad you could make it.", GameObject.Find("Canvas/SayDialog/StoryText").GetComponent<Text>().text);
			var portrait = GameObject.Find("Stage/Canvas/Craig_Portrait").GetComponent<Image>();
			Assert.Equal("neutral", portrait.sprite.name);
			Assert.Equal("date_theme", GameObject.Find("FungusManager").GetComponent<AudioSource>().clip.name);
			Assert.Equal(0, MainGameController.Instance.currentGameState.currentDadDate.DateScores["Craig"].totalDad);

			OpenLoadMenu();
			// Deleting the first row and confirming removes the autosave file, leaving a single
			// row.
			Harness.Run("click Canvas/LoadMenu/Content/SavedGame(Clone)/Delete", "click Canvas/LoadMenu/Content/SavedGame(Clone)/Yes", "wait 1");
			Assert.Single(Rows());
			Assert.DoesNotContain("ver1_Auto_Save_0.dad", Saves());
		}

		[Fact]
		public void PauseMenuLoadBeforeAnySaveIsLoggedAndSavingGoesOn()
		{
			Harness.Start("CraigDate1");
			// Loading before any save has been made logs DirectoryNotFoundException, and the save
			// afterwards still writes one file.
			Harness.Run("button Pause", "click Canvas/SaveMenu/Load", "click Canvas/SaveMenu/Save");
			Assert.Contains(Harness.Log, l => l.StartsWith("Exception: System.IO.DirectoryNotFoundException"));
			Assert.Single(Saves());
		}

		[Fact]
		public void AutoSavesWrapAfterSevenAndManualNamesAreScrubbed()
		{
			Harness.Start("CraigDate1");
			var game = MainGameController.Instance;
			// Eight autosaves make only slots 0 to 6. The eighth wraps back to slot 0, which
			// becomes the last save name.
			for (int i = 0; i < 8; i++) game.Save(true);
			Assert.Equal(Enumerable.Range(0, 7).Select(i => "ver1_Auto_Save_" + i + ".dad"), Saves());
			Assert.Equal("ver1_Auto_Save_0.dad", game.currentGameState.lastSaveFileName);
			game.currentGameState.playerName = "Ann O'Neil/2";
			game.Save();
			// Apostrophes, spaces and slashes are dropped from the name: "Ann O'Neil/2" becomes
			// AnnONeil2.
			Assert.EndsWith("AnnONeil2.dad", game.currentGameState.lastSaveFileName);
		}

		[Fact]
		public void AnExpressionSavedBeforeAnyPortraitStillLetsTheSaveResume()
		{
			Harness.Start("CraigDate1");
			// Choosing option 1 and saving. The load resumes at "Hey, now." with the date music
			// and no player portrait.
			Harness.Run("wait 2", "click Canvas/SayDialog", "click Canvas/SayDialog", "wait 1", "click Canvas/MenuDialog/Option1", "button Pause", "click Canvas/SaveMenu/Save");
			OpenLoadMenu();
			Harness.Run("click Canvas/LoadMenu/Content/SavedGame(Clone)/Continue", "wait 3");
			Assert.Equal("Hey, now.", GameObject.Find("Canvas/SayDialog/StoryText").GetComponent<Text>().text);
			Assert.Equal("date_theme", GameObject.Find("FungusManager").GetComponent<AudioSource>().clip.name);
			Assert.Null(GameObject.Find("Stage/Canvas/You_Portrait"));
		}

		[Serializable] public class OtherDadsona : Dadsona { }

		[Fact]
		public void ASaveHoldingATypeNoSaveHoldsIsNotRead()
		{
			Harness.Start();
			// BinaryFormatter writes a GameState whose dadsona is a test-only subclass. The loader
			// refuses that type, logs it and lists nothing.
			using (var file = File.Create(Path.Combine(Harness.SaveFolder, "ver1_other.dad")))
				new BinaryFormatter().Serialize(file, new GameState { dadsona = new OtherDadsona() });
			Harness.Run("key space", "key space", "key k", "click Canvas/MainMenu/Load");
			Assert.Empty(Rows());
			Assert.Contains(Harness.Log, l => l.Contains("may not hold type Tests.SaveLoadTests+OtherDadsona"));
		}

		[Fact]
		public void DamagedSaveLeavesTheLoadListEmpty()
		{
			Harness.Start();
			// A text file with the save extension makes loading log an exception, and the list
			// stays empty.
			File.WriteAllText(Path.Combine(Harness.SaveFolder, "ver1_broken.dad"), "not a save");
			Harness.Run("key space", "key space", "key k", "click Canvas/MainMenu/Load");
			Assert.Empty(Rows());
			Assert.Contains(Harness.Log, l => l.StartsWith("Exception"));
		}
	}
}
