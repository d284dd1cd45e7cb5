// Scene "Penguins": the penguin and hands minigame: two penguins waddle from the right to a halfway
// spot and on to the catcher at the left; Fire1 throws a hand and space the money hand from the
// bottom toward the pointer; the student at the top left takes the money; edges clear hands and snow.
using UnityEngine;

namespace Host.Scenes
{
	/// <summary>
	/// Builds the penguin minigame around a GameFlow, using three helpers that make trigger boxes,
	/// zero-gravity hand prefabs and two-state animators. The student, the no-lerp zone and the
	/// catcher all get the GameFlow. Both penguins take the catcher as their end transform, and the
	/// catcher's two halfway spots sit on x 0. Four edge boxes detect projectiles, the SFX object
	/// supplies GameFlow's audio, and a snow machine and a sparkle effect complete the scene.
	/// </summary>
	public static class Penguins
	{
		/// <summary>
		/// Every box here is a trigger, so overlaps raise trigger events instead of blocking
		/// motion.
		/// </summary>
		static GameObject Box(string name, Vector3 at, Vector2 size, Transform parent = null)
		{
			var g = Kit.Obj(name, parent, typeof(BoxCollider2D));
			g.transform.position = at;
			var box = g.GetComponent<BoxCollider2D>();
			box.size = size;
			box.isTrigger = true;
			return g;
		}

		/// <summary>
		/// Hand prefabs have zero gravity and a trigger collider, so they are not pulled down and
		/// pass through what they touch.
		/// </summary>
		static GameObject Thrown(string name)
		{
			return Engine.Prefab(name, g =>
			{
				g.AddComponent<Rigidbody2D>().gravityScale = 0;
				g.AddComponent<BoxCollider2D>().isTrigger = true;
				g.AddComponent<HandProjectile>();
			});
		}

		/// <summary>
		/// Adds an animator with two states and one conditioned transition. Callers add the return
		/// transition where they need it, as for the door and the penguins.
		/// </summary>
		static Animator Anim(GameObject g, string from, string to, string condition)
		{
			var a = g.AddComponent<Animator>();
			a.AddState(from);
			a.AddState(to);
			a.AddTransition(from, to, condition);
			return a;
		}

		public static void Build()
		{
			var canvas = Kit.Basics();
			Kit.Label(canvas, "Instructions", "Fire1 throws a hand, space the money hand.").gameObject.AddComponent<TextController>().timeUntilHide = 3;
			var sfx = Kit.Obj("SFX").AddComponent<PenguinSFX>();
			sfx.handNoteToPlay = sfx.gameObject.AddComponent<AudioSource>();
			sfx.moneyHandSound = new AudioClip { name = "money hand" };
			sfx.handNotes = new[] { new AudioClip { name = "hand note" } };
			sfx.slaps = new[] { new AudioClip { name = "slap" } };

			var game = Kit.Obj("Game Controller").AddComponent<GameFlow>();
			game.penguinSFX = sfx;
			game.handPrefab = Thrown("Projectile Hand");
			game.moneyHandPrefab = Thrown("Projectile Hand Money");
			game.handSpawn = Kit.Obj("Hand Spawn").transform;
			game.handSpawn.position = new Vector3(0, -4, 0);
			game.handSpeed = 15;

			// The student's 1.5 square sits at the top left. The No Lerp Zone's 2 x 1 box lies
			// just below it, covering x -7 to -5 and y 1.5 to 2.5.
			var student = Box("Student", new Vector3(-6, 4, 0), new Vector2(1.5f, 1.5f)).AddComponent<StudentScript>();
			student.gameFlow = game;
			student.money = Kit.Obj("Money", student.transform);
			student.money.SetActive(false);
			student.studentAnim = Anim(student.gameObject, "Waiting", "Got Money", "get money=true");
			student.doorAnim = Anim(Kit.Obj("Door"), "Closed", "Open", "open=true");
			student.doorAnim.AddTransition("Open", "Closed", "open=false");
			game.studentScript = student;
			Box("No Lerp Zone", new Vector3(-6, 2, 0), new Vector2(2, 1)).AddComponent<PenguinNoLerpZone>().gameFlow = game;

			// A 1 x 10 box at x -8 spans y -5 to 5, covering both penguin rows at y 2 and -2.
			var catcher = Box("Catcher", new Vector3(-8, 0, 0), new Vector2(1, 10)).AddComponent<PenguinCatcher>();
			catcher.gameFlow = game;
			catcher.penguinHalfwaySpots = new[] { Kit.Obj("Spot 1").transform, Kit.Obj("Spot 2").transform };
			catcher.penguinHalfwaySpots[0].position = new Vector3(0, 2, 0);
			catcher.penguinHalfwaySpots[1].position = new Vector3(0, -1, 0);
			foreach (var y in new[] { 2, -2 })
			{
				var penguin = Box("Penguin", new Vector3(8, y, 0), new Vector2(1.2f, 1.2f)).AddComponent<PenguinController>();
				penguin.penguinRigid = penguin.gameObject.AddComponent<Rigidbody2D>();
				penguin.penguinRigid.gravityScale = 0;
				penguin.gameObject.AddComponent<AudioSource>();
				penguin.penguinAnim = Anim(penguin.gameObject, "Waddle", "Shoved", "shoved=true");
				penguin.penguinAnim.AddTransition("Shoved", "Waddle", "shoved=false");
				penguin.escaping = true;
				penguin.speed = 2;
				penguin.endTransform = catcher.transform;
				penguin.waddleSounds = new[] { new AudioClip { name = "waddle" } };
				penguin.squeaks = new[] { new AudioClip { name = "squeak" } };
			}

			// The edges overlap at the corners. The 24-wide top and bottom run from x -12 to 12
			// and the 14-tall sides from y -7 to 7, so their inner faces frame x -10 to 10 and y
			// -6 to 6 with no gap.
			foreach (var (name, at, size) in new[] { ("Edge Top", new Vector3(0, 6.5f, 0), new Vector2(24, 1)), ("Edge Bottom", new Vector3(0, -6.5f, 0), new Vector2(24, 1)), ("Edge Left", new Vector3(-10.5f, 0, 0), new Vector2(1, 14)), ("Edge Right", new Vector3(10.5f, 0, 0), new Vector2(1, 14)) })
				Box(name, at, size).AddComponent<ProjectileDetect>();
			Kit.Obj("Snow Machine").AddComponent<SnowMachine>().snowflakes = new[] { Engine.Prefab("snowflake clean 1", g =>
			{
				g.transform.position = new Vector3(-6, 5, 0);
				g.AddComponent<Rigidbody2D>().gravityScale = 0.05f;
				g.AddComponent<BoxCollider2D>().size = Vector2.one * 0.2f;
			}) };
			Kit.Obj("Sparkle").AddComponent<SparkleStarEffect>().sparkle = Kit.Obj("Stars").AddComponent<ParticleSystem>();
		}
	}
}
