// Scene "Gallery": a thumbnail per unlocked pin-up; a thumbnail opens it full screen, Close shuts it.
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
	/// <summary>
	/// Builds the pin-up gallery around a GalleryController. It gets per-dad sprites, a scroll area
	/// holding the thumbnail root, a Thumb prefab and a full-screen view that starts hidden. Each
	/// thumb's button calls openPinup on its GalleryThumb, Close calls ClosePinup, and Back starts
	/// a transition to MainMenu.
	/// </summary>
	public static class Gallery
	{
		public static void Build()
		{
			var canvas = Kit.Basics();
			var gallery = Kit.Obj("Gallery", canvas, typeof(RectTransform)).AddComponent<GalleryController>();
			// Each sprite is named after its dad, so Craig gives CraigPinup.
			Pinup.PerDad(gallery, "Sprite", dad => new Sprite { name = dad + "Pinup" });
			gallery.scrollRect = (RectTransform)Kit.Obj("Scroll", gallery.transform, typeof(RectTransform)).transform;
			gallery.thumbsRoot = Kit.Obj("Thumbs", gallery.scrollRect, typeof(RectTransform));
			gallery.thumbPrefab = Engine.Prefab("Thumb", g =>
			{
				g.AddComponent<RectTransform>();
				var thumb = g.AddComponent<GalleryThumb>();
				thumb.thumb = g.AddComponent<Image>();
				g.AddComponent<Button>().onClick.AddCall(thumb, "openPinup");
			});
			gallery.pinupRoot = Kit.Obj("PinupView", gallery.transform, typeof(RectTransform));
			gallery.pinupFullscreen = Kit.Add<Image>("Pinup", gallery.pinupRoot.transform);
			Kit.Button(gallery.pinupRoot.transform, "Close", "Close", gallery.ClosePinup);
			gallery.pinupRoot.SetActive(false);
			// The button is made with no action because its TransitionToScene only exists
			// afterwards. The listener is added once the component is there.
			var toMenu = Kit.Button(gallery.transform, "Back", "Back", null).gameObject.AddComponent<TransitionToScene>();
			toMenu.sceneName = "MainMenu";
			toMenu.GetComponent<Button>().onClick.AddListener(toMenu.StartTransition);
		}
	}
}
