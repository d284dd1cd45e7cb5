// Scene "Piano": the piano minigame: keys a..; (left hand a-g with w e r t black, right hand y-;),
// two hands over them, the banner, countdown and sing-along prompt, and a flowchart whose START
// block calls PianoGameFlow.IntroDone and whose END SONG block closes the song.
using Fungus;
using UnityEngine;

namespace Host.Scenes
{
	public static class Piano
	{
		/// <summary>
		/// Each character names one key. Index i sets its place: the first nine keys (a to g) are
		/// left-hand keys and the other ten (y to ;) are right-hand keys. Odd indices are black
		/// keys, so w (1) is black and y (9) is black too.
		/// </summary>
		public const string Keys = "awsedrftgyhujikolp;";

		public static void Build()
		{
			var canvas = Kit.Basics();
			// The hands controller sits on the "Piano" object. The skin-tone controller is added
			// to the same object, so the two always travel together.
			var hands = Kit.Obj("Piano").AddComponent<HandsController>();
			var skin = hands.gameObject.AddComponent<customCharSkinController>();
			// The chained assignment gives one Material instance to both skinTone0 and
			// playerSkinTone.
			skin.skinTone0 = skin.playerSkinTone = new Material { name = "Skin" };
			hands.skinToneController = skin;
			// Builds one hand with a thin 0.1 by 0.5 by 0.1 box collider at height 1, plus a
			// "skin" child carrying the renderer. It also creates a separate, unparented elbow at
			// the same x and z but y = -3.
			GameObject Hand(string side, float x, float z)
			{
				var hand = Kit.Obj("hand " + side, null, typeof(BoxCollider));
				hand.transform.position = new Vector3(x, 1, z);
				hand.GetComponent<BoxCollider>().size = new Vector3(0.1f, 0.5f, 0.1f);
				Kit.Obj("skin", hand.transform, typeof(MeshRenderer));
				Kit.Obj("elbow " + side).transform.position = new Vector3(x, -3, z);
				return hand;
			}
			hands.leftHand = Hand("left", -2, 0);
			hands.rightHand = Hand("right", 3, -0.34f);
			// The elbows are fetched by name, so these strings must match the "elbow " + side
			// names that Hand creates.
			hands.leftElbow = GameObject.Find("elbow left");
			hands.rightElbow = GameObject.Find("elbow right");
			// The value -4 is also the x of key 'a' (i = 0), the leftmost key.
			hands.leftHandMin = -4;
			hands.rightHandMin = 1;

			// All keys share this one particle system and this one AudioSource. Only the clip
			// differs per key.
			var stars = Kit.Obj("Stars").AddComponent<ParticleSystem>();
			var notes = Kit.Obj("Notes").AddComponent<AudioSource>();
			for (int i = 0; i < Keys.Length; i++)
			{
				bool lefty = i < 9, black = i % 2 == 1;
				var key = Kit.Obj(Keys.Substring(i, 1), null, typeof(BoxCollider)).AddComponent<KeyController>();
				// Keys sit 0.5 apart. The left run spans -4 ('a') to 0 ('g'), and the right run
				// starts at 0.5 ('y') and ends at 5 (';'). Black keys move back to z = 0.66.
				key.transform.position = new Vector3(lefty ? -4 + i * 0.5f : 0.5f + (i - 9) * 0.5f, 0, black ? 0.66f : 0);
				var box = key.GetComponent<BoxCollider>();
				// The keys are triggers, so a hand's collider reports overlaps instead of being
				// pushed off the key.
				box.isTrigger = true;
				// Black keys get a shallower box (0.5 deep against 0.6), so they don't overlap the
				// white keys placed in front of them.
				box.size = new Vector3(0.8f, 0.5f, black ? 0.5f : 0.6f);
				Kit.Obj("key", key.transform).transform.localEulerAngles = new Vector3(0, 180, 0); // the key mesh, turned as imported
				key.handsController = hands; key.leftHand = hands.leftHand; key.rightHand = hands.rightHand;
				key.noteToPlay = notes;
				key.clipToPlay = new AudioClip { name = "note " + key.name };
				key.blackKey = black; key.lefty = lefty;
				key.starParticle = stars;
			}

			var flow = Kit.Obj("Game Flow").AddComponent<PianoGameFlow>();
			var flowchart = Kit.Obj("Flowchart").AddComponent<Flowchart>();
			var emcee = Kit.Obj("Emcee").AddComponent<Character>();
			emcee.NameText = "Emcee";
			Kit.Add<SayDialog>("SayDialog", canvas);
			var start = Kit.NewBlock(flowchart, "START");
			// The GameStarted handler is what starts the START block. Without it, the emcee line
			// and the IntroDone call never run.
			flowchart.gameObject.AddComponent<GameStarted>().block = start;
			Kit.Say(start, emcee, "Next up on the keys: you!");
			Kit.Call(start, flow, "IntroDone");
			// END SONG only speaks a line. Nothing in this scene wires a call into it.
			Kit.Say(Kit.NewBlock(flowchart, "END SONG"), emcee, "What a performance!");

			flow.flowChart = flowchart;
			flow.countdownMatch = Kit.Match(canvas, "Countdown");
			// The countdown, banner and sing-along prompt all start hidden. They are only made
			// active later.
			flow.countdownMatch.gameObject.SetActive(false);
			flow.bannerPlayThatSka = Kit.Label(canvas, "Banner", "Play that ska!").gameObject;
			flow.pleaseSingAlong = Kit.Label(canvas, "Sing Along", "Please sing along!").gameObject;
			flow.bannerPlayThatSka.SetActive(false);
			flow.pleaseSingAlong.SetActive(false);
			flow.beatBossaNova = Kit.Sound("Bossa Nova", flow.transform);
			// This gives the bossa-nova beat a 60-second length.
			flow.beatBossaNova.clip.length = 60;
			flow.beepMain = Kit.Sound("Beep", flow.transform);
			flow.beepGo = Kit.Sound("Beep Go", flow.transform);
			flow.scatteredApplause = Kit.Sound("Applause", flow.transform);
			flow.roomTone = Kit.Sound("Room Tone", flow.transform);
			flow.tickleThatIvory = Kit.Sound("Tickle That Ivory", flow.transform);
			flow.karaokeAnim = Kit.Obj("Karaoke").AddComponent<Animator>();
			flow.karaokeAnim.AddState("Idle");
			flow.karaokeAnim.AddState("Playing");
			// The karaoke animator moves from Idle to Playing on the condition "play=true". No
			// transition back is added.
			flow.karaokeAnim.AddTransition("Idle", "Playing", "play=true");
			flow.fadeAndChangeScene = Kit.Obj("Fader").AddComponent<FadeAndChangeScene>();
		}
	}
}
