// Scene "Arcade": a story scene with an arcade cabinet; its flowchart's block "Play" has MiniLoader
// load the runner "Minimal2D" additively; blocks "FooBar" and "Over" mark the run's start and end.
using Fungus;
using UnityEngine;

namespace Host.Scenes
{
	public static class Arcade
	{
		public static void Build()
		{
			var canvas = Kit.Basics();
			var flowchart = Kit.Obj("Flowchart").AddComponent<Flowchart>();
			var loader = Kit.Obj("MiniLoader").AddComponent<MiniLoader>();
			loader.flowchart = flowchart;
			var playing = flowchart.gameObject.AddComponent<IntegerVariable>();
			playing.Key = "Playing";
			Kit.Call(Kit.NewBlock(flowchart, "Play"), loader, "LoadMiniGame");
			foreach (var name in new[] { "FooBar", "Over" })
			{
				var set = Kit.NewBlock(flowchart, name).Add<SetVariable>();
				set.variable = playing;
				set.value = name == "FooBar" ? "1" : "0";
			}
			Kit.Button(canvas, "Cabinet", "Play", () => flowchart.ExecuteBlock("Play"));
		}
	}
}
