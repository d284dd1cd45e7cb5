/*
 * Tests options, render quality, screenshots and the console through the running game.
 * Player.Start restarts without clearing the data folder, so stored PlayerPrefs and screenshots
 * carry across restarts within a test. QualitySettings is reset in a finally block because it
 * stays set between tests.
 */
using System.Linq;
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class OptionsAndToolsTests
	{
		static AudioSource Music { get { return GameObject.Find("MenuMusic").GetComponent<AudioSource>(); } }

		[Fact]
		public void OptionTogglesStoreTheirPrefAndEachSoundFollowsOnlyItsOwn()
		{
			Harness.Start();
			// The same key sequence comes before every main-menu click in these tests.
			Harness.Run("key space", "key space", "key k", "click Canvas/MainMenu/Options");
			Harness.Run("click Canvas/Options/Scroll/Sounds");
			Assert.Equal(0, PlayerPrefs.GetInt("Sounds"));
			Assert.True(Music.isPlaying);
			Harness.Run("click Canvas/Options/Scroll/Music");
			Assert.Equal(0, PlayerPrefs.GetInt("Music"));
			Assert.False(Music.isPlaying);

			// The stored Music value of 0 survives the restart: music stays off and its toggle
			// comes up unchecked.
			Player.Start();
			Assert.False(Music.isPlaying);
			Harness.Run("key space", "key space", "key k", "click Canvas/MainMenu/Options");
			Assert.False(GameObject.Find("Canvas/Options/Scroll/Music").GetComponent<Toggle>().isOn);
			Harness.Run("click Canvas/Options/Scroll/Music");
			Assert.Equal(1, PlayerPrefs.GetInt("Music"));
			Assert.True(Music.isPlaying);

			Player.Start("CraigDate1");
			var hum = GameObject.Find("Canvas/SayDialog/FastForward/Hum").GetComponent<AudioSource>();
			// Sounds is still 0 from earlier, so this first Sounds click turns it on and the hum
			// plays. The second click turns it off again, while the Music click stores 0.
			Harness.Run("button Pause", "click Canvas/SaveMenu/Music", "click Canvas/SaveMenu/Sounds");
			Assert.Equal(0, PlayerPrefs.GetInt("Music"));
			Assert.True(hum.isPlaying);
			Harness.Run("click Canvas/SaveMenu/Sounds");
			Assert.False(hum.isPlaying);
		}

		[Fact]
		public void QualityLevelPicksTheRenderSizeAndEscapeQuitsWhereExitBoyIs()
		{
			try
			{
				// The -screen-quality Low argument picks the Low render texture for both the
				// camera and the screen image. The finally block restores quality level 2 for
				// later tests.
				Harness.Start(Player.CommandLine("Skeeball", "-screen-quality", "Low"));
				Assert.Equal("Low", Camera.main.targetTexture.name);
				Assert.Equal("Low", GameObject.Find("Canvas/Screen").GetComponent<RawImage>().texture.name);
				Assert.False(Player.Execute("key escape"));
			}
			finally { QualitySettings.SetQualityLevel(2); }
		}

		[Fact]
		public void ScreenshotsAreWrittenAndShownBackAndTheConsoleTakesFocus()
		{
			Harness.Start("RadioFix");
			Assert.Contains("couldn't find it!!", Harness.Log);
			// These keys write one png into the data folder, 480 wide, and one into
			// ScreenshotFolder, 1080 high. They also leave the console input selected.
			Harness.Run("key k", "key s", "key `");
			var shot = new Texture2D(2, 2);
			Assert.True(shot.LoadImage(File.ReadAllBytes(Directory.GetFiles(Harness.DataPath, "*.png").Single())));
			Assert.Equal(480, shot.width);
			var dated = Directory.GetFiles(Path.Combine(Harness.DataPath, "..", "ScreenshotFolder"), "*.png");
			Assert.Single(dated);
			Assert.True(shot.LoadImage(File.ReadAllBytes(dated[0])));
			Assert.Equal(1080, shot.height);
			Assert.Equal("Input", EventSystem.current.currentSelectedGameObject.name);

			// After the restart the scene logs a different line, and the photo shown is 270 high.
			Player.Start("RadioFix");
			Assert.Contains("bideo bames!", Harness.Log);
			Assert.Equal(270, GameObject.Find("Canvas/Photo").GetComponent<RawImage>().texture.height);
		}
	}
}
