// Scene "DDaDDsLoadingScreen" (TransitionManager.LoadingScreenSceneName): it goes straight on to the main menu.
namespace Host.Scenes
{
	public static class DDaDDsLoadingScreen
	{
		public static void Build()
		{
			Kit.Basics();
			Kit.Obj("Loader").AddComponent<LevelBoy>().TargetScene = "MainMenu";
		}
	}
}
