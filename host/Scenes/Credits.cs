// Scene "Credits": the credits roll up the screen, faster while a key is held.
using UnityEngine;

namespace Host.Scenes
{
	public static class Credits
	{
		public static void Build()
		{
			var canvas = (RectTransform)Kit.Basics();
			canvas.sizeDelta = new Vector2(1920, 1080);
			var root = (RectTransform)Kit.Obj("CreditsRoot", canvas, typeof(RectTransform)).transform;
			root.sizeDelta = new Vector2(1920, 1000);
			Kit.Label(root, "Title", "Credits");
			Kit.Label(root, "Thanks", "Thanks for playing");
			canvas.gameObject.AddComponent<CreditsController>().CreditsRoot = root;
		}
	}
}
