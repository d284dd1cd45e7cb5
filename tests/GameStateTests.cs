/*
 * Tests the game's state model directly: scene visit counts, date point sums and date history
 * numbering. A final test saves the global save through the running game and reads it back after a
 * restart.
 */
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class GameStateTests
	{
		[Fact]
		public void SceneVisitsAreStoredPlusOneAndUnknownReadsAsZero()
		{
			var state = new GameState();
			Assert.Equal(0, state.GetSceneVisited("Nowhere"));
			state.SetSceneVisited("MainMenu", 2);
			Assert.Equal(2, state.GetSceneVisited("MainMenu"));
			// The visit count is kept in a Fungus int variable named Scene_ plus the scene, one
			// higher than the count, so 2 is stored as 3. An unknown scene or variable reads 0.
			Assert.Equal(3, state.GetFungusIntVar("Scene_MainMenu"));
			Assert.Equal(0, state.GetFungusIntVar("Unset"));
		}

		[Fact]
		public void DatePercentSitsInItsRangeAndAddSumsTheRanges()
		{
			var dp = new DatePoints("Craig") { totalDad = 2, totalDaddy = 1, totalMin = -4, totalMax = 6 };
			// The total is totalDad plus totalDaddy, 2 + 1 = 3, placed in the range -4..6: (3 -
			// -4) / (6 - -4) = 7 / 10 = 0.7.
			Assert.Equal(0.7f, dp.GetDateTotalPercent, 3);
			// With nothing set, the percent is expected to be 1.
			Assert.Equal(1f, new DatePoints("Mat").GetDateTotalPercent);
			dp.Add(new DatePoints("Craig") { dadPoints = 1, totalDad = 1, totalMin = -1, totalMax = 4 });
			Assert.Equal(4, dp.GetDateTotal);
			// Add sums the ranges: -4 + -1 = -5 and 6 + 4 = 10. The totals sum the same way: 3 + 1
			// = 4.
			Assert.Equal(-5, dp.totalMin);
			Assert.Equal(10, dp.totalMax);
			Assert.Equal(1, dp.GetTotalTally);
		}

		[Fact]
		public void DateHistoryNumbersDatesAndKeepsOneDatePerScene()
		{
			var history = new DateHistory();
			Assert.Equal(1, history.CalculateDatesForDad("Stranger"));
			history.EndDate(new DateInfo("Craig", "CraigDate1"));
			history.AddUniqueDate(new DateInfo("Craig", "CraigDate2"));
			history.AddUniqueDate(new DateInfo("Craig", "CraigDate2"));
			// The ended date and one copy of the duplicated scene count, so Craig's next date is
			// number 3. A dad with no dates starts at 1.
			Assert.Equal(3, history.CalculateDatesForDad("Craig"));
		}

		[Fact]
		public void GlobalSaveRoundTripsThroughItsFile()
		{
			Harness.Start();
			var game = MainGameController.Instance;
			game.GlobalSave.PortraitsUnlocked.Add("Hugo");
			game.GlobalSave.TimesFinished = 2;
			// SaveGlobalSave writes ver1_global.biz into the save folder beside the data folder.
			game.SaveGlobalSave();
			Assert.True(File.Exists(Path.Combine(Harness.SaveFolder, "ver1_global.biz")));

			// Player.Start restarts the game without Harness.Start, so the data folder and its
			// global save stay and are read back in.
			Player.Start();
			var again = MainGameController.Instance.GlobalSave;
			// A different instance holding the same values shows the save was loaded from the
			// file.
			Assert.NotSame(game.GlobalSave, again);
			Assert.Contains("Hugo", again.PortraitsUnlocked);
			Assert.Equal(2, again.TimesFinished);
		}
	}
}
