/*
 * Plays the whittling, piano and penguin scenes through the host player with pointer, key and wait
 * commands. Whittling helpers open the knife and drag it across the wood. Piano tests shorten the
 * song and follow the countdown, the playing and the applause. The penguin test seeds Unity's
 * random generator for a repeatable run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class MinigameWhittlePianoPenguinTests
	{
		static string Said { get { return GameObject.Find("Canvas/SayDialog/StoryText").GetComponent<Text>().text; } }
		static WhittleZone[] Zones { get { return Object.FindObjectOfType<WhittleWoodController>().whittleZones; } }
		/// <summary>
		/// Counts every scene object whose name starts with the prefix, so it covers wood chip
		/// clones and projectile hands.
		/// </summary>
		static int Named(string prefix) { return Engine.SceneObjects().Count(g => g.name.StartsWith(prefix)); }

		// Drags the held knife from below the wood up past its top, one zone at a time.
		static void Strokes(int n)
		{
			for (int i = 0; i < n; i++)
			{
				// Each stroke starts at y 216 and steps through 540 + y*54 for y from -5 to 5, so
				// from 270 to 810: eleven moves per stroke.
				Harness.Run("mouse 1176 216");
				for (int y = -5; y <= 5; y++) Harness.Run("mouse 1176 " + (540 + y * 54));
			}
		}

		static void OpenAndHoldKnife()
		{
			Harness.Start("Whittling");
			Harness.Run("wait 2");
			Assert.True(GameObject.Find("Canvas/Banner").activeSelf);
			// Waits out the banner, clicks the knife, lets it open, then holds Mouse0 over the
			// wood's centre.
			Harness.Run("wait 2", "click Knife", "wait 2.5", "mouse 1176 540", "hold Mouse0");
		}

		[Fact]
		public void WhittlingCarvesZonesInChainShowsTheResultAndCountsIt()
		{
			OpenAndHoldKnife();
			Assert.Equal("Open", GameObject.Find("Knife").GetComponent<Animator>().CurrentStateName);
			Strokes(1);
			// One stroke cuts only zone 0, from 2 to 1. Zone 1 is not yet ready.
			Assert.Equal(new[] { 1, 2, 2, 2, 2 }, Zones.Select(z => z.hp));
			Assert.False(Zones[1].ready);
			Assert.True(Named("wood chip") > 0);
			// A lone move that is not a full stroke leaves zone 0 at 1.
			Harness.Run("mouse 1176 324", "frames 2");
			Assert.Equal(1, Zones[0].hp);
			Strokes(1);
			// The second stroke finishes zone 0 and readies only zone 1, so zones are carved in
			// chain.
			Assert.True(Zones[0].done && Zones[1].ready && !Zones[2].ready);
			// Nine more strokes, eleven in all, bring every zone to 0 or below and finish a duck.
			Strokes(9);
			Assert.All(Zones, z => Assert.True(z.hp <= 0));
			Harness.Run("wait 1.5");
			Assert.Equal("You made a duck!", Said);
			Assert.False(Object.FindObjectOfType<KnifeController>().knifeAvailable);
			// After the dialog, the count reads 1, a figure appears on the spinner, the chips are
			// cleared, every zone is back to 2 and the knife is available again.
			Harness.Run("click Canvas/SayDialog", "wait 3");
			Assert.Equal("1", GameObject.Find("Canvas/Total Made").GetComponent<Text>().text);
			Assert.NotNull(GameObject.Find("Wood/Spinner/Figure fish(Clone)"));
			Assert.Equal(0, Named("wood chip"));
			Assert.Equal(new[] { 2, 2, 2, 2, 2 }, Zones.Select(z => z.hp));
			Assert.True(Object.FindObjectOfType<KnifeController>().knifeAvailable);
		}

		[Fact]
		public void TurningTheWoodHidesTheCursorAfterAMomentEachTime()
		{
			Harness.Start("Whittling");
			// Holding Mouse0 over the wood turns it. The cursor stays visible for a moment and is
			// hidden after a second.
			Harness.Run("wait 4", "mouse 960 540", "hold Mouse0", "frames 3");
			Assert.True(Cursor.visible);
			Harness.Run("wait 1");
			Assert.False(Cursor.visible);
			// Releasing and holding again restarts turning, and the cursor shows again before
			// hiding.
			Harness.Run("release Mouse0", "frames 3", "hold Mouse0", "frames 3");
			Assert.True(Object.FindObjectOfType<WhittleWoodController>().turning);
			Assert.True(Cursor.visible);
			Harness.Run("wait 1");
			Assert.False(Cursor.visible);
		}

		[Fact]
		public void TheEighthFigureEndsTheGame()
		{
			OpenAndHoldKnife();
			// Setting seven figures already made means the figure from these eleven strokes is the
			// eighth.
			Object.FindObjectOfType<RDWGameController>().totalMadeInt = 7;
			Strokes(11);
			Harness.Run("wait 1.5", "click Canvas/SayDialog", "wait 3");
			Assert.Equal("That's all the wood. Nice whittling!", Said);
		}

		[Fact]
		public void PianoCountsInPlaysTheSongAndEndsWithApplause()
		{
			Harness.Start("Piano");
			var flow = Object.FindObjectOfType<PianoGameFlow>();
			// The song is cut to 2 seconds to keep the timeline short. The countdown shows 3 and
			// then GO!, the beat stops by the 6.5-second wait, and applause and the closing line
			// follow.
			flow.songDuration = 2;
			Harness.Run("click Canvas/SayDialog", "wait 1.1");
			Assert.True(flow.bannerPlayThatSka.activeSelf);
			Harness.Run("wait 3.1");
			Assert.Equal("3", GameObject.Find("Canvas/Countdown").GetComponent<Text>().text);
			Harness.Run("wait 2.1");
			Assert.Equal("GO!", GameObject.Find("Canvas/Countdown").GetComponent<Text>().text);
			Assert.True(flow.beatBossaNova.isPlaying);
			Harness.Run("wait 6.5");
			Assert.Equal("Playing", flow.karaokeAnim.CurrentStateName);
			Assert.False(flow.beatBossaNova.isPlaying);
			Harness.Run("wait 2");
			Assert.True(flow.scatteredApplause.isPlaying);
			Harness.Run("wait 8");
			Assert.Equal("What a performance!", Said);
		}

		[Fact]
		public void KeysMoveTheirHandPressAndPlayTheirNote()
		{
			Harness.Start("Piano");
			var notes = GameObject.Find("Notes").GetComponent<AudioSource>().oneShots;
			Transform left = GameObject.Find("hand left").transform, right = GameObject.Find("hand right").transform;
			var key = GameObject.Find("a/key").transform;
			// Holding a moves the left hand to x -4 and tips the a key 6 degrees on x.
			Harness.Run("hold a", "frames 10");
			Assert.Equal(-4f, left.position.x);
			Assert.Equal(0f, left.position.y, 1);
			Assert.Equal(6f, key.localEulerAngles.x, 3);
			Assert.Equal(180f, key.localEulerAngles.y, 3);
			// Holding w as well moves the left hand to z 0.66. Releasing both keys brings the a
			// key back to 0 degrees.
			Harness.Run("hold w", "frames 10", "release w", "release a", "frames 2");
			Assert.Equal(0.66f, left.position.z, 3);
			Assert.Equal(0f, key.localEulerAngles.x, 3);
			Assert.Equal(180f, key.localEulerAngles.y, 3);
			Harness.Run("hold a", "frames 10", "hold h");
			Assert.True(right.position.y > 0.3f);
			// Holding h with a raises the right hand above y 0.3. Pointing at 1284, 540 and
			// holding Mouse0 plays note k. The recorded notes come in press order.
			Harness.Run("frames 10", "release a", "release h", "frames 2", "mouse 1284 540", "frames 60", "hold Mouse0", "frames 10");
			Assert.Equal(new[] { "note a", "note w", "note a", "note h", "note k" }, notes.Select(c => c.name));
		}

		[Fact]
		public void HandsStopPenguinsMoneyGoesToTheStudentAndEscapesCount()
		{
			Harness.Start("Penguins");
			// Seeding Unity's random generator makes the penguins' moves the same on every run.
			Random.InitState(1);
			var game = Object.FindObjectOfType<GameFlow>();
			var penguin = GameObject.Find("Penguin").GetComponent<PenguinController>();
			// Clicking the penguin counts one hit and stops its escape for a while. No projectile
			// hand is left after a second.
			Harness.Run("click Penguin", "wait 1");
			Assert.Equal(1, game.hits);
			Assert.False(penguin.escaping);
			Assert.Equal(0, Named("Projectile Hand"));
			Harness.Run("wait 1");
			Assert.True(penguin.escaping);
			// Pointing at 312, 972 and pressing space shows the student's money and makes hands
			// unavailable, so Fire1 throws no hand.
			Harness.Run("mouse 312 972", "key space", "wait 2");
			Assert.True(game.studentScript.money.activeSelf);
			Assert.False(game.handsAvailable);
			Harness.Run("button Fire1");
			Assert.Equal(0, Named("Projectile Hand"));
			// After 25 more seconds two penguins have escaped, the hit count is still 1 and no
			// penguin remains.
			Harness.Run("wait 25");
			Assert.Equal(2, game.escapes);
			Assert.Equal(1, game.hits);
			Assert.Empty(Object.FindObjectsOfType<PenguinController>());
		}
	}
}
