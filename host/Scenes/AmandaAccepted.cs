// Scenes "AmandaAccepted", "AmandaCrying", "WalkMaryHome": the talks the score screen may send to; a line,
// then the swipe back to the Dadbook. AmandaCryingTransition is the flowchart's copy of the game's value.
using Fungus;

namespace Host.Scenes
{
	public static class AmandaAccepted
	{
		public static void Register()
		{
			UnityEngine.Engine.SceneBuilders["AmandaCrying"] = () => Talk("Amanda", "Can we talk, Dad?");
			UnityEngine.Engine.SceneBuilders["WalkMaryHome"] = () => Talk("Mary", "Walk me home, neighbor?");
		}

		public static void Build() { Talk("Amanda", "Dad, I got in!"); }

		static void Talk(string who, string line)
		{
			Kit.OpenAtStart();
			Kit.Basics();
			var fc = Kit.Obj("Flowchart").AddComponent<Flowchart>();
			fc.SetIntegerVariable("AmandaCryingTransition", 0);
			var c = Kit.Obj(who).AddComponent<Character>();
			c.NameText = who;
			var start = Kit.NewBlock(fc, "START");
			Kit.Say(start, c, line);
			var swipe = start.Add<TransitionSwipeIn>();
			swipe.sceneToLoad = "ShittyLevelSelect";
			swipe.loadAfter = true;
			swipe.blockName = "none";
			Kit.Obj("SceneController").AddComponent<SceneController>().flowchart = fc;
		}
	}
}
