/*
 * These tests play date scenes through Harness input and check dialog text, face and mouth
 * sprites, voice clips, and the DateInfo the controller keeps as the current date. Play covers
 * lines, expressions, a menu choice, fast forward, a block that runs again, and starting a new
 * date. The last test calls DateInfo's point methods directly, without a scene.
 */
using Fungus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class StoryTests
	{
		static string Text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }
		/// <summary>
		/// Read through the controller each time, so it returns whatever date the latest scene
		/// started.
		/// </summary>
		static DateInfo Date { get { return MainGameController.Instance.currentGameState.currentDadDate; } }

		[Fact]
		public void DateScenePlaysLinesExpressionsAndChoiceAndRecordsPointsAndState()
		{
			Harness.Start("CraigDate1");
			Harness.Run("wait 2");
			Assert.Equal("Craig", Text("Canvas/SayDialog/NameBox/NameText"));
			Assert.Equal("Hey there, neighbor. Glad you could make it.", Text("Canvas/SayDialog/StoryText"));
			Assert.Equal("neutral", GameObject.Find("Craig_Face").GetComponent<Image>().sprite.name);
			Harness.Run("click Canvas/SayDialog");
			Assert.Equal("You", Text("Canvas/SayDialog/NameBox/NameText"));
			Assert.Equal("smile", GameObject.Find("Craig_Face").GetComponent<Image>().sprite.name);
			// oneShots lists the clips played, so this shows the smile expression also played
			// Craig's voice.
			Assert.Contains(GameObject.Find("Craig").GetComponent<AudioSource>().oneShots, c => c.name == "craig_smile_1");
			Harness.Run("click Canvas/SayDialog", "click Canvas/MenuDialog/Option0");
			Assert.Equal("Why thank you!", Text("Canvas/SayDialog/StoryText"));

			Assert.Equal("Craig", Date.DadName);
			Assert.Equal(1, Date.dateNumber);
			var p = Date.DateScores["Craig"];
			// After one compliment each tally is 1; the totals below are the values the test pins
			// down.
			Assert.Equal((1, 1, 1, 1), (p.dadPoints, p.daddyPoints, p.badPoints, p.nadPoints));
			Assert.Equal((3, 10, -5, 20), (p.totalDad, p.totalDaddy, p.totalMin, p.totalMax));
			var s = Date.fungusState;
			// The saved fungus state records the block and command index reached, plus Craig's
			// stage pose, place, facing and expression.
			Assert.Equal(("Compliment", 3), (s.currentBlockName, s.currentCommandIndex));
			var actor = s.StageMap["Craig"];
			Assert.Equal(("neutral", "Right", "Left", "smile"), (actor.Pose, actor.StageLocation, actor.Facing, actor.FacialExpression));
			Assert.Equal(("date_theme", "SayDialog", "MenuDialog", "DateView"), (s.currentMusicPlaying, s.currentSayDialogUI, s.currentMenuDialogUI, s.targetViewName));
		}

		[Fact]
		public void FastForwardShowsLinesAtOnceUntilAMenuStopsIt()
		{
			Harness.Start("CraigDate1");
			// Fast forward runs for three frames and stops at the two-option menu, which also
			// clears the writer's FastForward flag.
			Harness.Run("wait 2", "click Canvas/SayDialog/FastForward", "frames 3");
			Assert.Equal(2, MenuDialog.ActiveMenuDialog.DisplayedOptionsCount);
			Assert.False(GameObject.Find("Canvas/SayDialog").GetComponent<Writer>().FastForward);
			// Menu commands are not recorded: the save point's resume index stands.
			Assert.Equal(("START", 14), (Date.fungusState.currentBlockName, Date.fungusState.currentCommandIndex));
		}

		[Fact]
		public void TheDadsMouthMovesAsHeSpeaksAndANarrationLineLetsTheDateGoOn()
		{
			Harness.Start("CraigDate1");
			Harness.Run("wait 1.05");
			Assert.Equal("mouth1", GameObject.Find("Craig_mouth").GetComponent<Image>().sprite.name);
			// One frame after the last click, the active scene is already ScoreScreen.
			Harness.Run("wait 1", "click Canvas/SayDialog", "click Canvas/SayDialog", "click Canvas/MenuDialog/Option0", "click Canvas/SayDialog", "frames 1");
			Assert.Equal("ScoreScreen", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void ARevisitedBlockKeepsTheDadsBoundsAndDamiensSmilePlaysHisVoice()
		{
			Harness.Start("DamienDate1");
			Harness.Run("wait 2", "click Canvas/SayDialog");
			Assert.Contains(GameObject.Find("Damien").GetComponent<AudioSource>().oneShots, c => c.name == "damien_smile_1");
			Harness.Run("click Canvas/SayDialog");
			// Running START again revisits it, and the dad's bounds must still read -5 and 20
			// afterwards.
			GameObject.Find("Flowchart").GetComponent<Flowchart>().ExecuteBlock("START");
			Harness.Run("wait 2");
			var p = Date.DateScores["Damien"];
			Assert.Equal((-5, 20), (p.totalMin, p.totalMax));
		}

		[Fact]
		public void NewDateStartsAtStartWithTheDadsEntry()
		{
			Harness.Start();
			// The first new date for Hugo opens HugoDate1, and his entry line counts one Nad
			// answer.
			MainGameController.Instance.StartNewDate("Hugo");
			Harness.Run("wait 3");
			Assert.Equal("HugoDate1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.Equal("Hugo", Text("Canvas/SayDialog/NameBox/NameText"));
			Assert.Equal(1, Date.DateScores["Hugo"].nadPoints);
		}

		[Fact]
		public void PointRulesCountAnswersSumTotalsAndOverwriteBounds()
		{
			// Each AddPoints call counts one answer in its category whatever value is passed, so
			// Mat gets 1 in each of Dad, Bad, Baddy and Nad. A null category still creates Brian's
			// entry, with a tally of 0. The second SetMinMaxPoints call for Mat replaces the
			// first, and the totals add across dads: -3 + -1 = -4 and 6 + 1 = 7.
			var d = new DateInfo();
			d.AddPoints("Mat", "Dad", 3);
			d.AddPoints("Mat", "Bad", 2);
			d.AddPoints("Mat", "Baddy", 4);
			d.AddPoints("Mat", "Nad", 9);
			d.AddPoints("Brian", null, 5);
			var p = d.DateScores["Mat"];
			Assert.Equal((1, 1, 1, 1, -4), (p.dadPoints, p.badPoints, p.baddyPoints, p.nadPoints, p.totalDaddy));
			Assert.Equal(1, p.totalDad);
			Assert.Equal(0, d.DateScores["Brian"].GetTotalTally);
			d.SetMinMaxPoints("Mat", -2, 8);
			d.SetMinMaxPoints("Mat", -3, 6);
			d.SetMinMaxPoints("Robert", -1, 1);
			Assert.Equal((-4, 7), (d.MinPoints, d.MaxPoints));
		}
	}
}
