// Scene "Epilogue": the story's end; its START block offers three endings (Craig's good one, Robert's bad one, and
// Amanda's, whose name has no pin-up).
// The chosen block sets the romanced dad and the ending, flags the end of the game, sets an achievement and
// goes on to the credits.
using Fungus;
using UnityEngine;

namespace Host.Scenes
{
	public static class Epilogue
	{
		public static void Build()
		{
			Kit.OpenAtStart();
			Kit.Basics();
			var flowchart = Kit.Obj("Flowchart").AddComponent<Flowchart>();
			var start = flowchart.CreateBlock(Vector2.zero);
			start.BlockName = "START";
			foreach (var (dad, ending, line) in new[] { ("Craig", "CraigGoodEnding", "Move in with Craig."), ("Robert", "RobertBadEnding", "Leave with Robert."), ("Amanda", "AmandaGoodEnding", "Stay home with Amanda.") })
			{
				var end = Kit.NewBlock(flowchart, ending);
				var option = start.Add<Menu>(); option.text = line; option.targetBlock = end;
				foreach (var (key, value) in new[] { ("RomancedDad", dad), ("DadEndingKey", ending) })
				{
					flowchart.SetStringVariable(key, "");
					var set = end.Add<SetVariable>();
					set.variable = flowchart.GetVariable(key);
					set.value = value;
				}
				end.Add<EndGameFlag>();
				var achievement = end.Add<SetAchievement>();
				achievement.API_ID = "ACHIEVEMENT_ENDING_" + dad.ToUpper();
				achievement.API_STAT_ID = "STAT_ENDINGS_" + dad.ToUpper();
				achievement.current_progress = achievement.max_progress = 1;
				end.Add<TransitionLoadScene>().sceneToLoad = "Credits";
			}
			Kit.Obj("SceneController").AddComponent<SceneController>().flowchart = flowchart;
		}
	}
}
