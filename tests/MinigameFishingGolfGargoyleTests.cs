/*
 * Plays the fishing, mini golf and gargoyle minigames through the host player with mouse, key,
 * button and wait commands. Results are read from UI text, the active scene, stats and the harness
 * log. Each test starts its scene with Harness.Start, so it gets a fresh data folder. Fishing sets
 * the board by reflection before any move. Swap, Putt and Fit turn board cells, club angles and
 * piece rotations into pointer positions.
 */
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class MinigameFishingGolfGargoyleTests
	{
		static string Text(string path) { return GameObject.Find(path).GetComponent<Text>().text; }
		static string Said { get { return Text("SayDialog/StoryText"); } }
		/// <summary>
		/// Only cloned children count, and the Box and Bubbles clones are dropped, which leaves the
		/// fish pieces.
		/// </summary>
		static string[] Fish { get { return GameObject.Find("Fishing").GetComponentsInChildren<Transform>().Select(t => t.name).Where(n => n.EndsWith("(Clone)") && n != "Box(Clone)" && n != "Bubbles(Clone)").ToArray(); } }

		// Starts the fishing game (easy mode or not), then, given rows top first of fish type digits, sets the board.
		static void Fishing(bool easy, params string[] rows)
		{
			Harness.Start("Fishing");
			Harness.Run("click SayDialog", easy ? "click MenuDialog/Option1" : "click MenuDialog/Option0", "wait 2.5");
			// FishAssignedBox is a private instance field, so it is read by reflection. Each
			// element's public FishType field takes a digit.
			var boxes = (IList)typeof(Fishing3).GetField("FishAssignedBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Object.FindObjectOfType<Fishing3>());
			// Five cells per row, bottom row first: i = 7 writes rows[3][2], so the last row given
			// fills cells 0 to 4. The char minus '0' gives the type. With no rows, as in easy
			// mode, the loop does not run and the board stays as laid.
			for (int i = 0; i < rows.Length * 5; i++)
				boxes[i].GetType().GetField("FishType").SetValue(boxes[i], rows[4 - i / 5][i % 5] - '0');
		}

		// Points at the fish in cell (column, row) from the bottom left and presses Fire1, then at the second.
		static void Swap(int c1, int r1, int c2, int r2)
		{
			// Cell (c, r) maps to pointer (744 + 108c, 324 + 108r), so (2, 1) becomes (960, 432).
			// The final two-second wait lets the swap and any clearing finish.
			Harness.Run($"mouse {744 + 108 * c1} {324 + 108 * r1}", "button Fire1", $"mouse {744 + 108 * c2} {324 + 108 * r2}", "button Fire1", "wait 2");
		}

		[Fact]
		public void FishingStartsMatchesPunishesAndScoresWhenTimeRunsOut()
		{
			Fishing(false, "30210", "23123", "12301", "31032", "00210");
			Assert.Equal("0:59", Text("Canvas/Time"));
			// The bottom row is 0 0 2 1 0 and the cell above its middle is 0. Swapping them makes
			// the bottom row 0 0 0 1 0, a line of three zeros worth 30. The board refills to 25
			// fish with no rainbow.
			Swap(2, 1, 2, 0);
			Assert.Equal("30", Text("Canvas/ScorePanel/Score"));
			Assert.Equal(25, Fish.Length);
			Assert.DoesNotContain("Rainbow(Clone)", Fish);
			// This second swap is expected to bring up the father's line about the fish instead of
			// a score.
			Swap(3, 0, 4, 0);
			Assert.Equal("That's a Trout, son. Let me tell you about it. (1)", Said);
			// Sixty seconds outlast the 0:59 clock, and the score of 30 is stored in the fishing
			// stat.
			Harness.Run("wait 60");
			Assert.Equal(30, SteamManager.GetStat("STAT_FISHING_SCORE"));
			Assert.Equal("Time's up! Now that's a haul.", Said);
		}

		[Fact]
		public void FourInAColumnMakesARainbowFish()
		{
			// Swapping cells (1, 1) and (0, 1) moves a 0 into column 0. Rows 0 to 3 of that column
			// become 0 0 0 0, four in a column worth 40, and one rainbow fish appears.
			Fishing(false, "12312", "03123", "01231", "20312", "03123");
			Swap(1, 1, 0, 1);
			Assert.Equal("40", Text("Canvas/ScorePanel/Score"));
			Assert.Single(Fish, "Rainbow(Clone)");
			Assert.Equal("That's a Rainbow, son. Let me tell you about it. (1)", Said);
		}

		[Fact]
		public void EasyModeLaysThreeBassAmongBootsAndTheirLineEndsTheGame()
		{
			Fishing(true);
			Assert.Equal(3, Fish.Count(n => n == "Bass(Clone)"));
			// Swapping these two cells lines up the three bass for 30. The board is then expected
			// to hold 25 boots.
			Swap(2, 1, 2, 2);
			Assert.Equal("30", Text("Canvas/ScorePanel/Score"));
			Assert.Equal(25, Fish.Count(n => n == "Boot(Clone)"));
			Assert.Equal("See? You're a natural.", Said);
		}

		// Waits for the swinging club to point along this yaw (0 is straight up the field), then putts.
		static void Putt(float yaw)
		{
			var club = GameObject.Find("club").transform;
			// Steps one frame at a time, at most 300 frames, until the club's yaw is within 2
			// degrees of the target. DeltaAngle handles the wrap, so 359 against 0 counts as 1.
			for (int i = 0; i < 300 && Mathf.Abs(Mathf.DeltaAngle(club.eulerAngles.y, yaw)) > 2; i++) Harness.Run("frames 1");
			Harness.Run("button Fire1", "wait 0.8");
		}

		[Fact]
		public void GolfScoresEachHoleThenSwipesBackToTheDate()
		{
			Harness.Start("MiniGolf");
			Assert.Equal("READY!", Text("Canvas/Banner"));
			Harness.Run("wait 2.2");
			Assert.Equal("HOLE 1", Text("Canvas/HoleNum"));
			Putt(0);
			Assert.Equal("SCORE!", Text("Canvas/Banner"));
			Harness.Run("wait 1");
			Assert.Equal("Hole in one! Yo ho ho!", Said);
			Harness.Run("click SayDialog", "wait 2.2");
			Assert.Equal("HOLE 2", Text("Canvas/HoleNum"));
			Putt(-30);
			Assert.Equal("SCORE!", Text("Canvas/Banner"));
			Harness.Run("wait 3");
			// Two holes, each sunk with one putt, leave the golf stat at 2 and return to
			// BrianDate1.
			Assert.Equal(2, SteamManager.GetStat("STAT_GOLF_SCORE"));
			Assert.Equal("BrianDate1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.Equal("Why thank you!", Said);
		}

		[Fact]
		public void GolfPitAndRunningOutOfTimeMissThenTheLastHolePicksTheLesserBlock()
		{
			Harness.Start("MiniGolf");
			Harness.Run("wait 2.2");
			// Aiming 45 degrees sends the ball into the pit: the banner reads MISS and the ball
			// object is gone.
			Putt(45);
			Assert.Equal("MISS!", Text("Canvas/Banner"));
			Assert.Null(GameObject.Find("ball"));
			// Nine idle seconds on the next hole run out its time for a second MISS. Ending with
			// two misses loads the Tease block.
			Harness.Run("wait 1", "click SayDialog", "wait 9");
			Assert.Equal("MISS!", Text("Canvas/Banner"));
			Harness.Run("wait 1");
			Assert.Equal("Tease", MainGameController.Instance.BlockToLoad);
			Harness.Run("wait 2");
			Assert.Equal("Hey, now.", Said);
		}

		static void Gargoyle()
		{
			Harness.Start("Gargoyle");
			Harness.Run("wait 1.5");
			Assert.Equal("FIX THAT GARG!!", Text("Canvas/Banner"));
			Harness.Run("wait 3");
		}

		// Picks the piece, turns it upright if it shows upside down, turns it to face front (plus off
		// degrees) with the mouse, at 90 degrees a world unit, and tries it; true when it fitted.
		static bool Fit(string name, float off = 0)
		{
			var piece = GameObject.Find(name).GetComponent<GargPiece>();
			var at = Camera.main.WorldToScreenPoint(piece.transform.position);
			Harness.Run($"mouse {(int)at.x} {(int)at.y}", "button Fire1", "wait 0.5");
			// A child whose up vector points down is showing upside down, and one key up turns it
			// over.
			if (piece.Child.transform.up.y < 0) Harness.Run("key up", "wait 0.3");
			var faces = piece.Child.transform.forward;
			// Atan2(x, z) is the child's yaw, and DeltaAngle to 180 is the turn needed to face
			// front. A yaw of 90 needs a turn of 90, so the pointer moves 108 pixels left before
			// Fire1 places the piece.
			float turn = Mathf.DeltaAngle(Mathf.Atan2(faces.x, faces.z) * Mathf.Rad2Deg, 180) + off;
			Harness.Run($"mouse {(int)(at.x - turn * 1.2f)} {(int)at.y}", "wait 0.2", "button Fire1", "wait 1");
			return piece.isLocked;
		}

		[Fact]
		public void GargoyleFitsItsPiecesInOrderAndSwipesToTheVictoryBlock()
		{
			Gargoyle();
			Assert.Equal("0:59", Text("Canvas/Time"));
			Assert.True(Fit("Base"));
			Assert.True(Fit("Body"));
			Assert.True(Fit("Head"));
			Assert.Equal("SUCCESS!!", Text("Canvas/Banner"));
			Harness.Run("wait 2");
			Assert.Equal("Why thank you!", Said);
		}

		[Fact]
		public void GargoyleTurnsAPieceOverOnceForASecondFlipDuringTheFirst()
		{
			Gargoyle();
			var piece = GameObject.Find("Head").GetComponent<GargPiece>();
			float up = piece.Child.transform.up.y;
			bool flipped = piece.flipped;
			var at = Camera.main.WorldToScreenPoint(piece.transform.position);
			// Two key ups in a row are expected to turn the piece over once: its up y is negated
			// and flipped toggles once.
			Harness.Run($"mouse {(int)at.x} {(int)at.y}", "button Fire1", "wait 0.5", "key up", "key up", "wait 0.5");
			Assert.Equal(-up, piece.Child.transform.up.y, 3);
			Assert.NotEqual(flipped, piece.flipped);
		}

		[Fact]
		public void GargoyleRefusesATurnedOrOutOfOrderPieceAndFailsWhenTimeRunsOut()
		{
			Gargoyle();
			// Clicking the spare piece must not log any exception.
			Harness.Run("click SparePiece");
			Assert.DoesNotContain(Harness.Log, l => l.StartsWith("Exception"));
			// Body before Base is refused, and "NAH GAMER" is logged.
			Assert.False(Fit("Body"));
			Assert.Contains("NAH GAMER", Harness.Log);
			// Base turned 90 degrees off front does not lock.
			Assert.False(Fit("Base", 90));
			Harness.Run("wait 60");
			Assert.Equal("Tease", MainGameController.Instance.BlockToLoad);
			Harness.Run("wait 2");
			Assert.Equal("Hey, now.", Said);
		}
	}
}
