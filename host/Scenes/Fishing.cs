// Scene "Fishing": Brian's match-three fishing board (5x5 cells of one world unit, centred on the
// screen); the flowchart's Intro offers normal or easy play, hint and end blocks have him speak.
using System.Collections.Generic;
using Fungus;
using UnityEngine;

namespace Host.Scenes
{
	/// <summary>
	/// Builds the fishing scene by wiring a Fishing3 game to the flowchart, the main camera, one
	/// shared audio object, three canvas texts and prefabs for boxes, fish and particles, with a
	/// time of 60 and 2 specials. Every fish type gets three Brian blocks named after it. The Intro
	/// block says one line, then offers Play, which calls StartGame, or Easy, which calls
	/// SpecialEasyFishSetUp first. The game's two exit names point at the End and EasyEnd blocks
	/// made last.
	/// </summary>
	public static class Fishing
	{
		public static void Build()
		{
			var canvas = Kit.Basics();
			Camera.main.transform.position = new Vector3(0, 0, -10);
			var fc = Kit.Obj("Flowchart").AddComponent<Flowchart>();
			var brian = Kit.Obj("Brian").AddComponent<Character>();
			brian.NameText = "Brian";
			var game = Kit.Obj("Fishing").AddComponent<Fishing3>();
			game.transform.localScale = new Vector3(5, 5, 1);
			game.FlowChart = fc;
			game.Camera = Camera.main;
			game.GameTime = 60;
			game.SpecialCount = 2;
			// These names must match the End and EasyEnd blocks built at the end of Build, since
			// the game refers to them only by string.
			game.ExitFlowchartBlock = "End";
			game.SpecialEasyModeBlockExit = "EasyEnd";
			game.BoxFab = Engine.Prefab("Box", g => { g.transform.localScale = new Vector3(0.2f, 0.2f, 1); g.AddComponent<BoxCollider>(); });
			game.HighLightFab = Kit.Obj("Highlight");
			foreach (var s in new[] { "l", "r", "u", "d" }) Kit.Obj(s, game.HighLightFab.transform);
			game.PickerObj = Kit.Obj("Picker", game.transform);
			game.Bubbles = Engine.Prefab("Bubbles", g => g.AddComponent<ParticleSystem>()).GetComponent<ParticleSystem>();
			game.Win = Engine.Prefab("Win", g => g.AddComponent<ParticleSystem>()).GetComponent<ParticleSystem>();
			var audio = Kit.Obj("Audio");
			// All eight single-sound fields refer to the same AudioSource on the Audio object.
			game.Splash = game.BigSplash = game.SplashSwim = game.Slap = game.Bad = game.Rod = game.EndSFX = game.MatchThatFish = audio.AddComponent<AudioSource>();
			// The three fields share one list object, so adding to any of them adds to all three.
			game.MatchedSFX = game.FailSFX = game.RainbowSFX = new List<AudioSource> { audio.AddComponent<AudioSource>() };
			game.CursorTex = new Texture2D(32, 32);
			game.BannerText = Kit.Match(canvas, "Banner");
			game.TimeText = Kit.Match(canvas, "Time");
			game.ScoreText = Kit.Match(Kit.Obj("ScorePanel", canvas, typeof(RectTransform)).transform, "Score");

			// Four fish to match, the rainbow special, then the boot that easy mode fills the board with.
			game.FishTypeData = new List<Fishing3.FishTypes>();
			foreach (var n in new[] { "Bass", "Trout", "Salmon", "Catfish", "Rainbow", "Boot" })
			{
				game.FishTypeData.Add(new Fishing3.FishTypes { Name = n, Visual = Engine.Prefab(n, g => { }), Mansplain1 = n + "1", Mansplain2 = n + "2", Mansplain3 = n + "3" });
				// Block names repeat the Mansplain keys: Trout with i = 2 gives block Trout2, the
				// value of Mansplain2. Six types make 18 blocks.
				for (int i = 1; i <= 3; i++) Kit.Say(Kit.NewBlock(fc, n + i), brian, "That's a " + n + ", son. Let me tell you about it. (" + i + ")");
			}
			var intro = Kit.NewBlock(fc, "Intro");
			Kit.Say(intro, brian, "Match three of a kind and reel 'em in!");
			var play = Kit.NewBlock(fc, "Play");
			Kit.Call(play, game, "StartGame");
			var easy = Kit.NewBlock(fc, "Easy");
			Kit.Call(easy, game, "SpecialEasyFishSetUp");
			Kit.Call(easy, game, "StartGame");
			foreach (var (text, block) in new[] { ("Let's fish!", play), ("Go easy on me.", easy) })
			{
				var m = intro.Add<Menu>();
				m.text = text;
				m.targetBlock = block;
			}
			Kit.Say(Kit.NewBlock(fc, "End"), brian, "Time's up! Now that's a haul.");
			Kit.Say(Kit.NewBlock(fc, "EasyEnd"), brian, "See? You're a natural.");
		}
	}
}
