// Scene "MiniGolf": Brian's mini golf, two holes on a flat field that runs along +z from the ball
// (hole 1: cup straight ahead, a pit to the right; hole 2: cup to the left). After a hole Brian
// speaks and his block calls Setup for the next; after the last the game swipes back to his date
// (its sample blocks Compliment for two holes in one, else Tease).
using System.Collections.Generic;
using Fungus;
using UnityEngine;

namespace Host.Scenes
{
	public static class MiniGolf
	{
		public static void Build()
		{
			var canvas = Kit.Basics();
			var cam = Camera.main.transform;
			cam.position = new Vector3(0, 6, -8);
			var fc = Kit.Obj("Flowchart").AddComponent<Flowchart>();
			var brian = Kit.Obj("Brian").AddComponent<Character>();
			brian.NameText = "Brian";
			var golf = Kit.Obj("Golf").AddComponent<GolfGame>();
			golf.FlowChart = fc;
			golf.GolfCamera = cam.gameObject;
			golf.Ball = Kit.Obj("ball", null, typeof(SphereCollider));
			golf.Ball.AddComponent<Rigidbody>().useGravity = false; // no floor here to hold it up
			golf.Club = Kit.Obj("club");
			Kit.Obj("power", golf.Club.transform);
			golf.Lines = Kit.Obj("aim").AddComponent<LineRenderer>();
			golf.Bonk = Kit.Obj("bonk", null, typeof(ParticleSystem), typeof(Renderer));
			golf.WinFX = Kit.Obj("win", null, typeof(ParticleSystem), typeof(Renderer));
			golf.BadFX = Kit.Obj("bad", null, typeof(ParticleSystem), typeof(Renderer));
			golf._begin = Kit.Sound("Begin");
			golf._winAnnounce = golf._loseAnnounce = new List<AudioSource> { golf._begin };
			golf.BannerText = Kit.Match(canvas, "Banner");
			golf.HoleNumText = Kit.Match(canvas, "HoleNum");

			var field = Kit.Obj("playingfield").transform;
			void Trigger(string name, Transform hole, System.Type type, Vector3 at, float size)
			{
				var g = Kit.Obj(name, hole, type);
				g.transform.position = at;
				var box = g.AddComponent<BoxCollider>();
				box.isTrigger = true;
				box.size = new Vector3(size, 1, size);
			}
			Trigger("holegoal", Kit.Obj("hole1", field).transform, typeof(HoleTrigger), new Vector3(0, 0, 8), 2);
			Trigger("pit", field.GetChild(0), typeof(GolfPitTrigger), new Vector3(7, 0, 7), 4);
			Trigger("holegoal", Kit.Obj("hole2", field).transform, typeof(HoleTrigger), new Vector3(-4, 0, 7), 2);

			GolfGame.TransitionSelect To(string scene, string block) { return new GolfGame.TransitionSelect { SwipeInScene = scene, FlowChartBlock = block }; }
			golf.Transitions = new[] { To("BrianDate1", "Compliment"), To("BrianDate1", "Tease"), To("", "Score"), To("", "Miss") };
			golf.Transitions[0].AfterGolfHole = golf.Transitions[1].AfterGolfHole = 2;
			golf.Transitions[0].AboveOrEqualScore = 2;
			golf.Transitions[2].OnScore = golf.Transitions[3].OnMiss = true;
			foreach (var (block, line) in new[] { ("Score", "Hole in one! Yo ho ho!"), ("Miss", "Arr, so close.") })
			{
				var b = Kit.NewBlock(fc, block);
				Kit.Say(b, brian, line);
				Kit.Call(b, golf, "Setup");
			}
		}
	}
}
