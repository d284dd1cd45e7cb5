/*
 * Plays the radio repair, skeeball and arcade runner scenes through the host player. Items are
 * carried by holding Mouse0 while the pointer moves and are dropped on release. Checks read
 * transforms, rigidbodies, recorded audio one-shots, Fungus variables and the log.
 */
using System.Linq;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MinigameRadioSkeeRunnerTests
	{
		static GameObject Find(string path) { return GameObject.Find(path); }

		/// <summary>Grabs the item under the pointer with Fire1, carries it over the radio and lets go.</summary>
		static void Throw(string item)
		{
			// The item's world position becomes a screen point so the pointer can land on it.
			// Moving to 960, 540 while Mouse0 is held carries it to the screen centre before
			// release.
			var p = Camera.main.WorldToScreenPoint(Find(item).transform.position);
			Harness.Run("mouse " + p.x + " " + p.y, "hold Mouse0", "mouse 960 540", "release Mouse0");
		}

		[Fact]
		public void RadioFixItemsAreCarriedDroppedAndSoundedByName()
		{
			Harness.Start("RadioFix");
			Harness.Run("wait 1.5");
			Assert.True(Find("Canvas/Banner").activeSelf);
			Assert.True(Find("Announcer").GetComponent<AudioSource>().isPlaying);
			var coin = Find("coin");
			var p = Camera.main.WorldToScreenPoint(coin.transform.position);
			Harness.Run("mouse " + p.x + " " + p.y, "hold Mouse0", "mouse 960 540");
			// While held under the centre pointer, the coin sits at the world origin.
			Assert.Equal(Vector3.zero, coin.transform.position);
			Harness.Run("release Mouse0", "wait 1.5");
			// After release the coin falls below y -3 and the radio plays one sound for it.
			Assert.True(coin.transform.position.y < -3);
			// A trailing 1 or 2 is trimmed, so either numbered variant of the clip passes.
			Assert.Equal("coin_screw", Find("Radio").GetComponent<AudioSource>().oneShots.Single().name.TrimEnd('1', '2'));
			Assert.InRange(coin.GetComponentInChildren<AudioSource>().pitch, 0.9f, 1.11f);
			Assert.Equal(3f, Find("wire").transform.position.y);
			Harness.Run("wait 2");
			Assert.Null(Find("Canvas/Banner"));
			Assert.Null(Find("spark"));
		}

		[Fact]
		public void ArmedCoconutShakesTheCameraAndGumSticks()
		{
			Harness.Start("RadioFix");
			var shaker = Camera.main.GetComponent<screenShake>();
			var rest = shaker.transform.localPosition;
			Throw("coconut");
			// Waits up to 60 frames for the shake to start, then one more frame so the camera
			// offset is applied.
			for (int i = 0; i < 60 && shaker.shake == 0; i++) Harness.Run("frames 1");
			Harness.Run("frames 1");
			Assert.NotEqual(rest, shaker.transform.localPosition);
			// The coconut disarms after one shake, and the camera is back at rest half a second
			// later.
			Assert.False(Find("coconut").GetComponent<ItemPickup>().coconutArmed);
			Harness.Run("wait 0.5");
			Assert.Equal(rest, shaker.transform.localPosition);
			Throw("gum");
			Harness.Run("wait 1");
			var gum = Find("gum");
			// Stuck gum turns kinematic and disables its pickup. It stays put for the next second,
			// and the radio plays nothing for it.
			Assert.True(gum.GetComponent<Rigidbody>().isKinematic);
			Assert.False(gum.GetComponent<ItemPickup>().enabled);
			Assert.Equal("gum", gum.GetComponent<AudioSource>().oneShots.Single().name.TrimEnd('1', '2'));
			var stuckAt = gum.transform.position;
			Harness.Run("wait 1");
			Assert.Equal(stuckAt, gum.transform.position);
			Assert.Empty(Find("Radio").GetComponent<AudioSource>().oneShots);
		}

		[Fact]
		public void SkeeballRampLiftsOnlySpawnedBallsAndTheCrowdMoshes()
		{
			Harness.Start("Skeeball");
			var mosher = Find("Crowd/Mosher0").transform;
			var start = mosher.localPosition;
			Harness.Run("wait 1.2");
			var ball = Find("Ball(Clone)").GetComponent<Rigidbody>();
			// The ramp gives the spawned ball an upward velocity of 4.
			Assert.Equal(4f, ball.velocity.y, 3);
			Assert.NotEqual(start, mosher.localPosition);
			Assert.NotEqual(Quaternion.identity, mosher.rotation);
			// The mosher must move at least 0.01 and no more than 2√2 from its start.
			Assert.InRange(Vector3.Distance(start, mosher.localPosition), 0.01f, 2 * Mathf.Sqrt(2));

			Harness.Start("Skeeball");
			// After renaming the clone, the same ramp leaves the ball's vertical velocity at 0.
			// This shows that only objects named as spawned clones are lifted.
			Find("Ball(Clone)").name = "Ball";
			Harness.Run("wait 1.2");
			Assert.Equal(0f, Find("Ball").GetComponent<Rigidbody>().velocity.y);
		}

		[Fact]
		public void ArcadeLoadsTheRunnerWhoseGameOverRunsBlockOverOnce()
		{
			Harness.Start("Arcade");
			Harness.Run("click Canvas/Cabinet", "wait 0.5");
			Assert.Contains("Load The Mini Game", Harness.Log);
			// The Fungus integer is 1 while the runner plays and 0 after its game over.
			Assert.Equal("1", Find("Flowchart").GetComponent<Fungus.IntegerVariable>().ToString());
			var clouds = Find("CloudSpawner").GetComponentsInChildren<FlappyCloudPenguin>();
			Assert.NotEmpty(clouds);
			Harness.Run("mouse 1800 540");
			Assert.NotEqual(0f, Find("Background").transform.position.x);
			// Each cloud is flipped upside down exactly when it sits above y 0.
			foreach (var c in clouds) Assert.Equal(c.transform.localScale.y < 0, c.transform.position.y > 0);
			Harness.Run("wait 3");
			Assert.Equal("0", Find("Flowchart").GetComponent<Fungus.IntegerVariable>().ToString());
			Assert.Null(Find("Player"));
			// After game over the player is gone, and the game-over line is logged exactly once.
			Assert.Equal(1, Harness.Log.Count(l => l.StartsWith("FUCK THIS NOISE")));
		}

		[Fact]
		public void CloudsPastTheBoundsAreRecycled()
		{
			Harness.Start("Arcade");
			Harness.Run("click Canvas/Cabinet", "frames 2");
			var cloud = Find("CloudSpawner").GetComponentInChildren<PoolableObject>();
			// Moving the pooled cloud to x -12 puts it past the bounds. One frame later it is
			// deactivated.
			cloud.transform.position = new Vector3(-12, 0, 0);
			Harness.Run("frames 1");
			Assert.False(cloud.gameObject.activeSelf);
		}
	}
}
