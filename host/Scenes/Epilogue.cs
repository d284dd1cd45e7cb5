// Scene "Epilogue": the story's end; its START block sets the ending, flags the end of the game, sets an
// achievement and goes on to the credits.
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
			foreach (var (key, value) in new[] { ("RomancedDad", "Craig"), ("DadEndingKey", "CraigGoodEnding") })
			{
				flowchart.SetStringVariable(key, "");
				var set = start.Add<SetVariable>();
				set.variable = flowchart.GetVariable(key);
				set.value = value;
			}
			start.Add<EndGameFlag>();
			var achievement = start.Add<SetAchievement>();
			achievement.API_ID = "ACHIEVEMENT_ENDING_CRAIG";
			achievement.API_STAT_ID = "STAT_ENDINGS_CRAIG";
			achievement.current_progress = achievement.max_progress = 1;
			start.Add<TransitionLoadScene>().sceneToLoad = "Credits";
			Kit.Obj("SceneController").AddComponent<SceneController>().flowchart = flowchart;
		}
	}
}
