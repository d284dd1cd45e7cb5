// Scene "Skeeball": a spawned ball rolling up the lane onto the ramp, Bryan and the mosh crowd; the
// camera renders at the quality level's size onto the screen's raw image; Escape quits.
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
	public static class Skeeball
	{
		public static void Build()
		{
			var canvas = Kit.Basics();
			var sizes = new[] { new RenderTexture(480, 270, 24) { name = "Low" }, new RenderTexture(960, 540, 24) { name = "Medium" }, new RenderTexture(1920, 1080, 24) { name = "High" } };
			var resize = GameObject.Find("Main Camera").AddComponent<GraphicsSettingsResize>();
			resize.renderCamera = resize.GetComponent<Camera>();
			resize.sizes = sizes;
			Kit.Add<RawImage>("Screen", canvas).gameObject.AddComponent<TextureForGraphicsQuality>().sizes = sizes;
			Kit.Obj("ExitBoy").AddComponent<ExitBoy>();

			var ramp = Kit.Obj("Ramp", null, typeof(BoxCollider)).AddComponent<Ramp>();
			ramp.GetComponent<BoxCollider>().isTrigger = true;
			ramp.rampForce = new Vector3(0, 4, 0);
			var ball = Kit.Obj("Ball(Clone)", null, typeof(SphereCollider)).AddComponent<Rigidbody>();
			ball.transform.position = new Vector3(-4, 0, 0);
			ball.useGravity = false;
			ball.velocity = new Vector3(5, 0, 0);
			ball.gameObject.AddComponent<SkeeballBall>().ballForce = 4;

			Kit.Obj("Bryan").AddComponent<SkeeballBryan>();
			var crowd = Kit.Obj("Crowd");
			for (int i = 0; i < 3; i++)
				Kit.Obj("Mosher" + i, crowd.transform, typeof(BoxCollider), typeof(WallEnemy)).transform.localPosition = new Vector3(i * 3 - 3, 0, 5);
		}
	}
}
