// Scene "Minimal2D" (loaded additively by MiniLoader): the runner: game and level managers, the
// jumping player, a spawner of pooled clouds placed top or bottom, a parallax background.
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using UnityEngine;

namespace Host.Scenes
{
	/// <summary>
	/// Builds the runner scene without a canvas. It sets up game and level managers with a level
	/// speed of 8, and a camera at z -10 that a half-depth parallax background targets. The player
	/// has a trigger collider, a Jumper and low gravity. A spawner at x 12 emits pooled Cloud
	/// prefabs every 0.5 to 1 seconds.
	/// </summary>
	public static class Minimal2D
	{
		public static void Build()
		{
			Kit.Obj("GameManager").AddComponent<GameManager>();
			Kit.Obj("LevelManager").AddComponent<LevelManager>().Speed = 8;
			var cam = Kit.Obj("RunnerCamera").AddComponent<Camera>();
			cam.transform.position = new Vector3(0, 0, -10);
			var background = Kit.Obj("Background").AddComponent<Parallaxer>();
			background.TargetCamera = cam.gameObject;
			background.depth = 0.5f;

			var player = Kit.Obj("Player", null, typeof(BoxCollider2D), typeof(Jumper)).AddComponent<Rigidbody2D>();
			player.transform.position = new Vector3(-5, 0, 0);
			player.gravityScale = 0.5f;
			player.GetComponent<BoxCollider2D>().isTrigger = true;

			var cloud = Engine.Prefab("Cloud", g =>
			{
				// At Unity's default 100 pixels per unit, the 200 x 600 rect is 2 x 6 units, the
				// same as the collider size below.
				g.AddComponent<SpriteRenderer>().sprite = Sprite.Create(null, new Rect(0, 0, 200, 600), Vector2.one * 0.5f);
				g.AddComponent<BoxCollider2D>().size = new Vector2(2, 6);
				g.AddComponent<PoolableObject>();
				var sky = g.AddComponent<FlappyCloudPenguin>();
				sky.SkyBottomY = -5;
				sky.SkyTopY = 5;
				g.AddComponent<OutOfBoundsRecycle>().DestroyDistanceBehindBounds = 0;
				var link = g.AddComponent<LinkedSpawnedObject>();
				link.In = new Vector3(-1, 0, 0);
				link.Out = new Vector3(1, 0, 0);
			});
			var spawner = Kit.Obj("CloudSpawner").AddComponent<ObjectSpawner>();
			spawner.transform.position = new Vector3(12, 0, 0);
			spawner.Prefab = cloud;
			spawner.MinInterval = 0.5f;
			spawner.MaxInterval = 1;
			// Offsets run from y -4 to 4, inside the cloud's sky bounds of -5 to 5.
			spawner.MinOffset = new Vector3(0, -4, 0);
			spawner.MaxOffset = new Vector3(0, 4, 0);
		}
	}
}
