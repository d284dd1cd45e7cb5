// Scene "NewHouse": the story after the dad builder; the dadsona portrait is built from the game state
// and block START greets the player by name.
using Fungus;
using UnityEngine;

namespace Host.Scenes
{
	public static class NewHouse
	{
		public static void Build()
		{
			var canvas = Kit.Basics();
			var portrait = Kit.Obj("DadsonaPortrait").AddComponent<DadsonaPortrait>();
			portrait.StageCanvas = Kit.Obj("Stage", canvas, typeof(RectTransform)).transform;
			portrait.DadBG = Kit.Obj("DadBG", portrait.StageCanvas, typeof(RectTransform));
			portrait.DadPartsRef = Engine.Prefab("DadParts", g => BuildADad.Dad(g.AddComponent<RectTransform>(), out _));
			portrait.hidePostition = new Vector3(-1000, 0, 0);
			Kit.Obj("SayDialog", canvas, typeof(RectTransform)).AddComponent<SayDialog>();

			var flowchart = Kit.Obj("Flowchart").AddComponent<Flowchart>();
			flowchart.gameObject.AddComponent<StringVariable>().Key = "PlayerName";
			var you = Kit.Obj("You").AddComponent<Character>();
			you.NameText = "You";
			Kit.Say(Kit.NewBlock(flowchart, "START"), you, "So this is the new house, {$PlayerName}.");
			var scene = Kit.Obj("SceneController").AddComponent<SceneController>();
			scene.flowchart = flowchart;
			scene.DadsonaPortrait = portrait;
		}
	}
}
