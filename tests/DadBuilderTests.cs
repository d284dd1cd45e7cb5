/*
 * Drives the BuildADad scene through Harness command strings (clicks by object path, typing into
 * fields, waits in seconds) and checks the picker UI, the saved dad, a Steam stat and the first
 * story line. SaveAndGo is shared by two tests: it names and saves the dad, asserts the stat went
 * up by one, the scene is NewHouse and exactly one .dad file exists, then returns the game state
 * that the later assertions read. Each test starts by calling Harness.Start on BuildADad before
 * sending any commands.
 */
using System;
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class DadBuilderTests
	{
		static Part Part(string path) { return GameObject.Find(path).GetComponent<Part>(); }
		static string Title(string picker) { return GameObject.Find("Canvas/" + picker + "Picker/Title").GetComponent<Text>().text; }

		static GameState SaveAndGo()
		{
			// The stat is read first so the check is relative and passes whatever count earlier
			// runs left behind.
			int dads = SteamManager.GetStat("STAT_DADS");
			Harness.Run("click Canvas/NameThatDad", "click Canvas/Naming/SaveMeDaddy", "click Canvas/Naming/SaveMeDaddy", "wait 6");
			Assert.Equal(dads + 1, SteamManager.GetStat("STAT_DADS"));
			Assert.Equal("NewHouse", SceneManager.GetActiveScene().name);
			// Assert.Single needs exactly one .dad file, so the save folder must hold none before
			// this save.
			Assert.Single(Directory.GetFiles(Harness.SaveFolder, "*.dad"));
			return MainGameController.Instance.currentGameState;
		}

		[Fact]
		public void BuiltDadIsSavedAndTheStoryOpensWithHim()
		{
			Harness.Start("BuildADad");
			Harness.Run("click Canvas/bodPicker/Next", "click Canvas/bodPicker/Colors/Color2", "click Canvas/Tabs/hairTab", "wait 0.5",
				"click Canvas/hairPicker/Styles/Style1", "click Canvas/hairPicker/Colors/Color1", "click Canvas/Tabs/clothesTab",
				"click Canvas/clothesPicker/Styles/Clothes2", "type Canvas/Naming/FirstName Ann", "type Canvas/Naming/LastName Lee");
			// GameObject.Find gives null here, so the body picker is no longer active once another
			// tab has been chosen.
			Assert.Null(GameObject.Find("Canvas/bodPicker"));
			Assert.Equal("sweater", Title("clothes"));
			Assert.Equal("sweater_thick", GameObject.Find("Canvas/Dad/clothes").GetComponent<Image>().sprite.name);

			var state = SaveAndGo();
			Assert.Equal("Ann Lee", state.stringFungusVars["PlayerName"]);
			Assert.Equal("ANN", state.stringFungusVars["PlayerFirstNameCaps"]);
			Assert.Equal("So this is the new house, Ann Lee.", GameObject.Find("Canvas/SayDialog/StoryText").GetComponent<Text>().text);
			var dad = state.dadsona;
			Assert.Equal("sweater", dad.clothes);
			var parts = Array.ConvertAll(dad.partArray, p => p.partType + "=" + p.key);
			// The order is bod, head, hair. The head was never touched, so "diamond" is its
			// starting style, and one Next from the first body style gives "thick".
			Assert.Equal(new[] { "bod=thick", "head=diamond", "hair=mohawk" }, parts);
			Assert.Equal(Color.yellow, dad.GetHairColor());
			// Index 1 is the head. The body colour click (Color2) is expected to have set a skin
			// tone other than white, and the head carries it.
			Assert.Equal(dad.GetSkinTone(), dad.partArray[1].mainColor);
			Assert.NotEqual(Color.white, dad.GetSkinTone());

			// Each saved part must be rebuilt on the stage clone with the same key and colour.
			foreach (var dto in dad.partArray)
			{
				var p = Part("Canvas/Stage/DadParts(Clone)/" + dto.partType);
				Assert.Equal(dto.key, p.partData.name);
				Assert.Equal(dto.mainColor, p.mainColor);
			}
			Assert.Equal("sweater_thick", GameObject.Find("Canvas/Stage/DadParts(Clone)/clothes").GetComponent<Image>().sprite.name);
		}

		[Fact]
		public void EmptyNamesGiveDadMcDad()
		{
			Harness.Start("BuildADad");
			var state = SaveAndGo();
			// With both name fields left empty, playerName stays "Dad" while the story's
			// PlayerName variable becomes "Dad McDad".
			Assert.Equal("Dad", state.playerName);
			Assert.Equal("Dad McDad", state.stringFungusVars["PlayerName"]);
			Assert.Equal("none", state.dadsona.clothes);
		}

		[Fact]
		public void StylesWrapBothWaysAndSkinColoursFollowEachOther()
		{
			Harness.Start("BuildADad");
			// Prev from the first style wraps to the last one ("slim bod"), and Next then wraps
			// back to the first ("athletic bod").
			Harness.Run("click Canvas/bodPicker/Prev");
			Assert.Equal("slim bod", Title("bod"));
			Assert.Equal("bod_slim", Part("Canvas/Dad/bod").image.sprite.name);
			Harness.Run("click Canvas/bodPicker/Next");
			Assert.Equal("athletic bod", Title("bod"));

			Harness.Run("click Canvas/Tabs/headTab", "click Canvas/headPicker/Colors/Color2");
			// Head colour Color2 is palette entry 2. The body and the head preview in the picker
			// take the same colour, while the hair keeps black.
			var skin = Part("Canvas/Dad/head").partType.palette[2];
			Assert.Equal(skin, Part("Canvas/Dad/bod").mainColor);
			Assert.Equal(skin, Part("Canvas/headPicker/Styles/Style1/head").mainColor);
			Assert.Equal(Color.black, Part("Canvas/Dad/hair").mainColor);
			Harness.Run("wait 0.5", "click Canvas/Tabs/bodTab");
			Assert.Equal("Selected", GameObject.Find("Canvas/bodPicker/Colors/Color0").GetComponent<Animator>().CurrentStateName);
			Assert.Equal(skin, Part("Canvas/Dad/head").mainColor);
		}
	}
}
