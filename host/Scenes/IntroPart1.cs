// Scene "IntroPart1": the story's first scene; its flowchart's START block opens the tale.
using Fungus;
using UnityEngine;

namespace Host.Scenes
{
	/// <summary>
	/// Builds the first story scene: a flowchart holds an IntroStarted integer variable and a START
	/// block that sets it to 1, then loads BuildADad. A SceneController gets the flowchart, and an
	/// ambience object lists IntroPart1 and BuildADad as its scenes.
	/// </summary>
	public static class IntroPart1
	{
		public static void Build()
		{
			Kit.Basics();
			var flowchart = Kit.Obj("Flowchart").AddComponent<Flowchart>();
			var started = flowchart.gameObject.AddComponent<IntegerVariable>();
			started.Key = "IntroStarted";
			var start = flowchart.gameObject.AddComponent<Block>();
			start.BlockName = "START";
			var set = start.Add<SetVariable>();
			set.variable = started;
			set.value = "1";
			start.Add<TransitionLoadScene>().sceneToLoad = "BuildADad";
			Kit.Obj("SceneController").AddComponent<SceneController>().flowchart = flowchart;
			Kit.Obj("IntroAmbience").AddComponent<DontDestroyInScene>().sceneNames = new[] { "IntroPart1", "BuildADad" };
		}
	}
}
