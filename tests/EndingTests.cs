/*
 * Plays the Epilogue, Credits, Pinup, MainMenu and Gallery scenes through Harness. It checks what
 * finishing records in the GlobalSave (completed endings, finish count, hall of dads, unlocked
 * portraits), the Steam achievement and stat, and which pinup and gallery thumbs each ending leads
 * to. Scene, Global and Thumbs read live state on every access, so they can be asserted after each
 * step.
 */
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class EndingTests
	{
		static string Scene { get { return SceneManager.GetActiveScene().name; } }
		static GlobalSave Global { get { return MainGameController.Instance.GlobalSave; } }
		/// <summary>
		/// Sprite names of every Image under Thumbs, in hierarchy order.
		/// </summary>
		static string[] Thumbs { get { return GameObject.Find("Canvas/Gallery/Scroll/Thumbs").GetComponentsInChildren<Image>().Select(i => i.sprite.name).ToArray(); } }

		[Fact]
		public void TheEpilogueRecordsTheEndingRollsCreditsAndUnlocksThePinupInMenuAndGallery()
		{
			// Resetting Steam first makes the stat count of 1 and the achievement depend on this
			// run only.
			SteamManager.Reset();
			Harness.Start("Epilogue");
			Harness.Run("click MenuDialog/Option0");
			Assert.Equal(new[] { "CraigGoodEnding" }, Global.CompletedEndings);
			Assert.True(Global.NewDadPlus);
			Assert.Equal(1, Global.TimesFinished);
			Assert.Single(Global.HallOfDads);
			Assert.True(File.Exists(Path.Combine(Harness.SaveFolder, "ver1_global.biz")));
			Assert.True(SteamManager.IsUnlocked("ACHIEVEMENT_ENDING_CRAIG"));
			Assert.Equal(1, SteamManager.GetStat("STAT_ENDINGS_CRAIG"));
			Harness.Run("wait 2");
			Assert.Equal("Credits", Scene);
			// Holding space for 4 s and then waiting 4 s more gets from the credits to the Pinup
			// scene.
			Harness.Run("hold space", "wait 4", "release space", "wait 4");
			Assert.Equal("Pinup", Scene);
			Assert.Equal("CraigPinup", GameObject.Find("Canvas/Pinup/Dad").GetComponent<Image>().sprite.name);
			// The background is identified by its material's name, not by a sprite.
			Assert.Equal("CraigBG", GameObject.Find("Canvas/Pinup/Background").GetComponent<Image>().material.name);
			Assert.Equal(new[] { "Craig" }, Global.PortraitsUnlocked);
			Harness.Run("key space", "wait 5");
			Assert.Equal("MainMenu", Scene);
			Assert.NotEqual("Locked", GameObject.Find("Canvas/DadFaces/Craig").GetComponent<Image>().material.name);
			Assert.Equal("Locked", GameObject.Find("Canvas/DadFaces/Brian").GetComponent<Image>().material.name);
			Harness.Run("key space", "key space", "key k", "click Canvas/MainMenu/Gallery", "wait 2");
			Assert.Equal(new[] { "CraigPinup" }, Thumbs);
			Harness.Run("click Canvas/Gallery/Scroll/Thumbs/Thumb(Clone)");
			Assert.Equal("CraigPinup", GameObject.Find("Canvas/Gallery/PinupView/Pinup").GetComponent<Image>().sprite.name);
			Harness.Run("click Canvas/Gallery/PinupView/Close");
			Assert.Null(GameObject.Find("Canvas/Gallery/PinupView"));
		}

		[Fact]
		public void AGoodEndingWithARomancedNameThatHasNoPinupShowsMatsAndGoesOnToTheMenu()
		{
			Harness.Start("Epilogue");
			Harness.Run("click MenuDialog/Option2", "wait 2", "hold space", "wait 4", "release space", "wait 4");
			Assert.Equal("Pinup", Scene);
			Assert.Equal("MatPinup", GameObject.Find("Canvas/Pinup/Dad").GetComponent<Image>().sprite.name);
			Assert.Equal(new[] { "Mat" }, Global.PortraitsUnlocked);
			Harness.Run("key space", "wait 5");
			Assert.Equal("MainMenu", Scene);
		}

		[Fact]
		public void AnEndingIsRecordedOnceWhileEveryFinishCounts()
		{
			Harness.Start("Epilogue");
			Harness.Run("click MenuDialog/Option0");
			// Restarting the Epilogue in the same process keeps the GlobalSave. The ending is
			// listed once, while finishes and hall entries both reach 2.
			Player.Start("Epilogue");
			Harness.Run("click MenuDialog/Option0");
			Assert.Equal(new[] { "CraigGoodEnding" }, Global.CompletedEndings);
			Assert.Equal(2, Global.TimesFinished);
			Assert.Equal(2, Global.HallOfDads.Count);
		}

		[Fact]
		public void CreditsGoBackToTheMenuWithoutAGoodEndingAndCrawlUnlessAKeyIsHeld()
		{
			Harness.Start("Epilogue");
			// Option1 is not a good ending: the credits are still running 6 s later, and after
			// space is held 5 s the game returns to MainMenu with no portrait unlocked.
			Harness.Run("click MenuDialog/Option1", "wait 2", "wait 4");
			Assert.Equal("Credits", Scene);
			Harness.Run("hold space", "wait 5", "release space");
			Assert.Equal("MainMenu", Scene);
			Assert.Empty(Global.PortraitsUnlocked);
		}

		[Fact]
		public void ThePinupWithNoRomancedDadIsMatsAndTheGalleryListsKnownUnlockedPinupsOnly()
		{
			Harness.Start("Pinup");
			// Amanda is marked unlocked by hand, yet the gallery shows only MatPinup, so only
			// names with a known pinup get thumbs.
			Global.PortraitsUnlocked.Add("Amanda");
			Harness.Run("wait 2", "key space", "wait 5", "key space", "key space", "key k", "click Canvas/MainMenu/Gallery", "wait 2");
			Assert.Equal("Gallery", Scene);
			Assert.Equal(new[] { "MatPinup" }, Thumbs);
		}
	}
}
