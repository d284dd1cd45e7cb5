/*
 * Each test here runs inside a live game through Harness: it starts a scene, feeds scripted input
 * commands, then reads back the active scene, UI text and the state held by MainGameController.
 * The first two tests play CraigDate1 to the score screen and show that the rank letter depends on
 * the menu option picked. The third uses the profile pages to start a dad's next date. The fourth
 * skips play and calls FinishedDateAndScoreScreen on hand-built state to check which scene follows
 * a date. The static helpers look things up again on every use, so after a scene change they
 * always see the new scene.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class ScoreAndLevelSelectTests
	{
		static string Scene { get { return SceneManager.GetActiveScene().name; } }
		static MainGameController Game { get { return MainGameController.Instance; } }
		/// <summary>
		/// GameObject.Find returns null for a missing path, so the chained GetComponent call throws
		/// and a missing UI element fails the test.
		/// </summary>
		static string Text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }

		[Fact]
		public void ADateEndsOnTheScoreScreenWhichRanksItRecordsItAndGoesToAmanda()
		{
			// Stats are reset first so the two stat counts asserted later reflect only the single
			// date played here.
			SteamManager.Reset();
			Harness.Start("CraigDate1");
			// Two dialog clicks reach the menu, Option1 picks the second choice, one more click
			// ends the date, and the six-second wait lets the score screen load.
			Harness.Run("wait 2", "click Canvas/SayDialog", "click Canvas/SayDialog", "wait 1", "click Canvas/MenuDialog/Option1", "click Canvas/SayDialog", "wait 6");
			Assert.Equal("ScoreScreen", Scene);
			Assert.Equal("Craig", GameObject.Find("Canvas/Background/Portrait/Dad").GetComponent<Image>().sprite.name);
			Assert.Equal("B", Text("Canvas/Background/Badge/Letter"));
			Assert.Equal("247202", Text("Canvas/Background/DadPoints"));
			Assert.Equal("59260800", Text("Canvas/Background/Total"));
			// Only a range is checked for each bar width, so small layout changes to the bars do
			// not break the test.
			foreach (var bar in new[] { "Support", "Thirsty", "Cool", "Sarcasm", "Wisdom", "DadJoke" })
				Assert.InRange(GameObject.Find("Canvas/Background/" + bar).GetComponent<RectTransform>().sizeDelta.x, 194.2f, 777.5f);
			// Space leaves the score screen, and the date is then recorded in both the per-game
			// history and the global save, which is written to the save folder.
			Harness.Run("key space", "wait 2");
			Assert.Equal("AmandaAccepted", Scene);
			Assert.Single(Game.currentGameState.dateHistory.DateList("Craig"));
			Assert.Single(Game.GlobalSave.AllDadDateHistory.DateList("Craig"));
			Assert.True(File.Exists(Path.Combine(Harness.SaveFolder, "ver1_global.biz")));
			Assert.Equal(10, Game.currentGameState.TotalDatePoints["Craig"].GetDateTotal);
			Assert.Equal(1, SteamManager.GetStat("STAT_DATES"));
			Assert.Equal(1, SteamManager.GetStat("STAT_DATES_CRAIG_U"));
			// This needs a bare "SayDialog" path, because the AmandaAccepted scene is active by
			// now.
			Harness.Run("click SayDialog", "wait 2");
			Assert.Equal("ShittyLevelSelect", Scene);
		}

		[Fact]
		public void TheComplimentRanksTheDateAboveTheTease()
		{
			Harness.Start("CraigDate1");
			// The script matches the first test except for Option0, so the A rather than the B
			// comes only from this choice.
			Harness.Run("wait 2", "click Canvas/SayDialog", "click Canvas/SayDialog", "wait 1", "click Canvas/MenuDialog/Option0", "click Canvas/SayDialog", "wait 6");
			Assert.Equal("A", Text("Canvas/Background/Badge/Letter"));
		}

		[Fact]
		public void TheDadbookShowsAProfileWithHeartsAndMessagingStartsTheDadsNextDateAfterTheFinalPrompt()
		{
			Harness.Start("ShittyLevelSelect");
			Assert.True(File.Exists(Path.Combine(Harness.SaveFolder, "ver1_Auto_Save_0.dad")));
			// Two finished Craig dates are written straight into history without playing them;
			// this is what makes his profile show two hearts.
			for (int i = 1; i <= 2; i++) Game.currentGameState.dateHistory.EndDate(new DateInfo("Craig", "CraigDate" + i));
			int Hearts() { return GameObject.Find("Canvas/ProfilePage/Scroll/Hearts").GetComponent<HeartsMonitor>().hearts.Count(h => h.activeSelf); }
			Harness.Run("click Canvas/Thumbs/Brian", "wait 1");
			Assert.Equal("Brian Harding", Text("Canvas/ProfilePage/Scroll/Name"));
			Assert.Equal(0, Hearts());
			// While Brian's profile page is open, Craig's thumbnail does not respond; Cancel
			// closes the page and makes it interactable again.
			Assert.False(GameObject.Find("Canvas/Thumbs/Craig").GetComponent<Button>().interactable);
			Harness.Run("button Cancel", "wait 1");
			Assert.Null(GameObject.Find("Canvas/ProfilePage"));
			Assert.True(GameObject.Find("Canvas/Thumbs/Craig").GetComponent<Button>().interactable);
			Harness.Run("click Canvas/Thumbs/Craig", "wait 1");
			Assert.StartsWith("Dad of three", Text("Canvas/ProfilePage/Scroll/Bio"));
			Assert.Equal("A box of energy bars", Text("Canvas/ProfilePage/Scroll/Answer1"));
			Assert.Equal(2, Hearts());
			// With two Craig dates on record, Message brings up the final date prompt, and Yes
			// loads CraigDate3 with dateNumber 3.
			Harness.Run("click Canvas/ProfilePage/Message", "wait 2");
			Assert.NotNull(GameObject.Find("Canvas/FinalDatePrompt"));
			Harness.Run("click Canvas/FinalDatePrompt/Yes", "wait 3");
			Assert.Equal("CraigDate3", Scene);
			Assert.Equal(3, Game.currentGameState.currentDadDate.dateNumber);
			Assert.Equal("Craig", Text("Canvas/SayDialog/NameBox/NameText"));
		}

		[Fact]
		public void AfterADateTheNextSceneFollowsTheAmandaAndMaryRules()
		{
			Harness.Start("ShittyLevelSelect");
			// Each call replaces the game state, so cases do not leak into each other. visited is
			// a space-separated list of scenes, each marked visited once; dates and otherDates add
			// finished dates for two dads; the date passed in is numbered as the last one.
			string Next(string visited, string dad, int dates, string other = null, int otherDates = 0)
			{
				var state = Game.currentGameState = new GameState();
				foreach (var s in visited.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) state.SetSceneVisited(s, 1);
				for (int i = 1; i <= dates; i++) state.dateHistory.EndDate(new DateInfo(dad, dad + "Date" + i));
				for (int i = 1; i <= otherDates; i++) state.dateHistory.EndDate(new DateInfo(other, other + "Date" + i));
				Game.FinishedDateAndScoreScreen(new DateInfo(dad, dad + "Date" + dates) { dateNumber = dates });
				Harness.Run("wait 1.7");
				return Scene;
			}
			// For example, a second date with AmandaAccepted visited leads to AmandaCrying for
			// Craig but to WalkMaryHome for Joseph.
			Assert.Equal("AmandaAccepted", Next("", "Craig", 1));
			Assert.Equal("WalkMaryHome", Next("AmandaAccepted", "Joseph", 2));
			// This must be read before the next Next call, which replaces the game state.
			Assert.Equal(2, Game.currentGameState.GetFungusIntVar("AmandaCryingTransition"));
			Assert.Equal("AmandaCrying", Next("AmandaAccepted", "Craig", 2));
			Assert.Equal("WalkMaryHome", Next("AmandaAccepted AmandaCrying", "Brian", 2, "Craig", 2));
			// Brian's first date after two Craig dates returns to level select, while Brian's
			// second goes to WalkMaryHome; a third date leads to Epilogue.
			Assert.Equal("ShittyLevelSelect", Next("AmandaAccepted AmandaCrying", "Brian", 1, "Craig", 2));
			Assert.Equal("Epilogue", Next("AmandaAccepted", "Craig", 3));
		}
	}
}
