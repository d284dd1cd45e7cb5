// Scene "Whittling": the whittling minigame: banner, knife with its blade, the wood with five
// zones in a chain, chips and their catcher, the counter, and a flowchart whose blocks ROBERT1..8
// show what was made and call waitandReset, and END GAME.
using Fungus;
using UnityEngine;

namespace Host.Scenes
{
	public static class Whittling
	{
		/// <summary>
		/// Index i ties together several things: the figure prefab "Figure " + name, the hidden
		/// "Made " + name object, and block ROBERT(i+1). For example, i = 6, "totem pole", uses
		/// ROBERT7.
		/// </summary>
		public static readonly string[] Figures = { "duck", "fish", "bear", "boat", "owl", "frog", "totem pole", "canoe" };

		public static void Build()
		{
			var canvas = Kit.Basics();
			var sfx = Kit.Obj("SFX").AddComponent<WhittleSFX>();
			sfx.whittleSource = Kit.Sound("Whittle", sfx.transform);
			// The carve and wood-fall arrays each hold a single clip.
			sfx.whittleClips = new[] { new AudioClip { name = "carve" } };
			sfx.woodFallingSounds = new[] { new AudioClip { name = "wood fall" } };
			sfx.newWoodSound = Kit.Sound("New Wood", sfx.transform);
			sfx.knifeOpenSound = Kit.Sound("Knife Open", sfx.transform);
			sfx.youDidItSound = Kit.Sound("You Did It", sfx.transform);

			var game = Kit.Obj("Game Controller").AddComponent<RDWGameController>();
			var wood = Kit.Obj("Wood", null, typeof(BoxCollider)).AddComponent<WhittleWoodController>();
			wood.GetComponent<BoxCollider>().size = new Vector3(1.5f, 5, 1); // pointer grip to turn the wood
			var spinner = Kit.Obj("Spinner", wood.transform);
			// The spinner starts inactive. Because the zones are its children, they are inactive
			// until it is shown.
			spinner.SetActive(false);
			var knife = Kit.Obj("Knife", null, typeof(BoxCollider)).AddComponent<KnifeController>();
			knife.transform.position = new Vector3(2, 0, 0);
			var blade = Kit.Obj("Blade", knife.transform, typeof(BoxCollider2D));
			// The blade sits two units left of the knife and carries the 2D box that is used
			// against the zones' 2D triggers.
			blade.transform.localPosition = new Vector3(-2, 0, 0);
			blade.GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.2f);
			knife.knifeAnim = knife.gameObject.AddComponent<Animator>();
			knife.knifeAnim.AddState("Closed");
			knife.knifeAnim.AddState("Open");
			knife.knifeAnim.AddTransition("Closed", "Open", "open=true");
			knife.whittleSFX = sfx; knife.gameController = game; knife.whittleWoodController = wood;
			knife.knifeObj = knife.gameObject; knife.knifeObjSub = blade.transform;
			knife.Elbow = Kit.Obj("Elbow");
			knife.Elbow.transform.position = new Vector3(6, -3, 0);
			// The knife moves between y = -3 and 3 at speed 4. Its elbow is at (6, -3).
			knife.minY = -3; knife.maxY = 3; knife.knifeSpeed = 4;
			// The knife and the wood (at woodObj below) both point at the same spinner.
			knife.woodObj = spinner;
			// The knife starts available. IMadeA.hideKnife is what sets this back to false.
			knife.knifeAvailable = true;

			var chips = new GameObject[3];
			for (int i = 0; i < 3; i++)
				chips[i] = Engine.Prefab("wood chip " + (i + 1), g => { g.AddComponent<Rigidbody>(); g.AddComponent<BoxCollider>().size = Vector3.one * 0.2f; g.AddComponent<WoodChip>(); });
			// The catcher is a wide 30 by 10 trigger at y = -7, below the wood.
			var catcher = Kit.Obj("Chip Catcher", null, typeof(WoodChipCatcher)).AddComponent<BoxCollider>();
			catcher.isTrigger = true;
			catcher.transform.position = new Vector3(0, -7, 0);
			catcher.size = new Vector3(30, 1, 10);

			wood.whittleZones = new WhittleZone[5];
			for (int i = 0; i < 5; i++)
			{
				var zone = Kit.Obj("Zone" + (i + 1), spinner.transform, typeof(BoxCollider2D)).AddComponent<WhittleZone>();
				// Zones stack at local y -2, -1, 0, 1 and 2 on the spinner.
				zone.transform.localPosition = new Vector3(0, i - 2, 0);
				var box = zone.GetComponent<BoxCollider2D>();
				box.isTrigger = true;
				box.size = new Vector2(1.5f, 0.6f);
				zone.associatedWood = Kit.Obj("Wood Piece", zone.transform);
				zone.whittleSFX = sfx; zone.woodChips = chips; zone.whittleWoodController = wood; zone.knifeController = knife;
				zone.pieceNumber = i;
				// Only the first zone starts ready.
				zone.ready = i == 0;
				if (i > 0) zone.whittleZoneNeighbor = wood.whittleZones[i - 1];
				wood.whittleZones[i] = zone;
			}

			var flowchart = Kit.Obj("Flowchart").AddComponent<Flowchart>();
			var robert = Kit.Obj("Robert").AddComponent<Character>();
			robert.NameText = "Robert";
			Kit.Add<SayDialog>("SayDialog", canvas);
			game.currentObj = new GameObject[8];
			wood.whittleObjs = new GameObject[8];
			for (int i = 0; i < 8; i++)
			{
				// Figure prefabs get kinematic Rigidbodies.
				wood.whittleObjs[i] = Engine.Prefab("Figure " + Figures[i], g => g.AddComponent<Rigidbody>().isKinematic = true);
				game.currentObj[i] = Kit.Obj("Made " + Figures[i], canvas);
				// Each "Made" object starts hidden.
				game.currentObj[i].SetActive(false);
				var result = Kit.NewBlock(flowchart, "ROBERT" + (i + 1));
				Kit.Say(result, robert, "You made a " + Figures[i] + "!");
				// Each result block speaks Robert's line and then calls waitandReset on the wood.
				Kit.Call(result, wood, "waitandReset");
			}
			Kit.Say(Kit.NewBlock(flowchart, "END GAME"), robert, "That's all the wood. Nice whittling!");

			wood.gameFlowChart = flowchart; wood.whittleSFX = sfx; wood.gameController = game; wood.knifeController = knife;
			wood.woodObj = spinner;
			// The wood's turn speed is set to 90.
			wood.turnSpeed = 90;
			wood.fadeAndChangeScene = Kit.Obj("Fader").AddComponent<FadeAndChangeScene>();
			wood.iMadeA = Kit.Obj("I Made A").AddComponent<IMadeA>();
			wood.iMadeA.knife = knife;

			game.whittleSFX = sfx; game.whittleWoodController = wood;
			// youMadeStuff is set to an empty array.
			game.youMadeStuff = new GameObject[0];
			game.youMadeText = Kit.Label(canvas, "You Made", "");
			game.totalNumMatchText = Kit.Match(canvas, "Total Made");
			// The total-made text is the source text of the match just created.
			game.totalMadeText = game.totalNumMatchText.sourceText;
			game.bannerKnifeThatStick = Kit.Label(canvas, "Banner", "Knife that stick!").gameObject;
			// The banner starts hidden.
			game.bannerKnifeThatStick.SetActive(false);
			game.knifeObj = knife.gameObject;
			game.announcer = Kit.Sound("Announcer", game.transform);
		}
	}
}
