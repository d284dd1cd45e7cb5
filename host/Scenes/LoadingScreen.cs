// Scene TransitionManager.LoadingScreenSceneName, the loading screen: it goes straight on to the main menu.
using UnityEngine;

namespace Host.Scenes
{
	public static class LoadingScreen
	{
		public static void Register()
		{
			Engine.SceneBuilders[TransitionManager.LoadingScreenSceneName] = () =>
			{
				Kit.Basics();
				Kit.Obj("Loader").AddComponent<LevelBoy>().TargetScene = "MainMenu";
			};
		}
	}
}
