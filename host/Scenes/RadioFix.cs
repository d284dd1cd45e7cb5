// Scene "RadioFix": the radio-fix minigame: items resting (asleep) above the radio to grab and throw
// onto it, the coconut's camera shake, sticky gum, a spark the floor sweeps; dev screenshot tools.
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
	public static class RadioFix
	{
		/// <summary>
		/// Returns a two-clip set named after the prefix. For example, Clips("wire") gives wire1
		/// and wire2.
		/// </summary>
		static AudioClip[] Clips(string name) { return new[] { new AudioClip { name = name + "1" }, new AudioClip { name = name + "2" } }; }

		/// <summary>
		/// Makes a half-scale box at (x, y, 0) and returns the Rigidbody added to it.
		/// </summary>
		static Rigidbody Body(string name, float x, float y)
		{
			var g = Kit.Obj(name, null, typeof(BoxCollider));
			g.transform.position = new Vector3(x, y, 0);
			g.transform.localScale = Vector3.one * 0.5f;
			return g.AddComponent<Rigidbody>();
		}

		public static void Build()
		{
			var canvas = Kit.Basics();
			var cam = GameObject.Find("Main Camera");
			// The camera moves to z = -0.7, and the screen shaker is placed on it.
			cam.transform.position = new Vector3(0, 0, -0.7f);
			var shaker = cam.AddComponent<screenShake>();
			cam.AddComponent<HiResScreenShots>();
			cam.AddComponent<ScreenShotImage>();
			Kit.Add<RawImage>("Photo", canvas).gameObject.AddComponent<LoadImageFromFile>();
			Kit.Obj("DebugLine").AddComponent<DebugLineHUD>();

			var banner = Kit.Add<Image>("Banner", canvas).gameObject;
			banner.SetActive(false);
			var announcer = Kit.Sound("Announcer");

			var radio = Kit.Obj("Radio", null, typeof(BoxCollider));
			// The radio is tagged "Player" and uses a 3 by 1 trigger box at y = -2.
			radio.tag = "Player";
			radio.transform.position = new Vector3(0, -2, 0);
			radio.GetComponent<BoxCollider>().size = new Vector3(3, 1, 1);
			radio.GetComponent<BoxCollider>().isTrigger = true;
			var player = radio.AddComponent<PlayerController>();
			player.bannerMacgyver = banner;
			player.announcer = announcer;
			radio.AddComponent<AddedObject>().screenShaker = shaker;
			var sfx = radio.AddComponent<RadioSFXPlayer>();
			sfx.sfxSource = radio.AddComponent<AudioSource>();
			sfx.coinScrewSound = Clips("coin_screw");
			sfx.wireSounds = Clips("wire");
			sfx.duckSounds = Clips("duck");
			sfx.chargerSounds = Clips("charger");

			// The seven items start at x = -6 and step by 2, so they land at -6, -4, -2, 0, 2, 4
			// and 6, all at height 3.
			float x = -6;
			foreach (var name in new[] { "coin", "screw", "wire", "duck", "charger", "coconut", "gum" })
			{
				var body = Body(name, x, 3);
				x += 2;
				// Each body is put to sleep so it rests in place until something wakes it.
				body.Sleep();
				var item = body.gameObject.AddComponent<ItemPickup>();
				item.playerController = player;
				item.radioSFXPlayer = sfx;
				item.coin = name == "coin";
				item.coconut = name == "coconut";
				// Only the coin gets a hit sound and pitch bend.
				if (item.coin)
				{
					item.hitSound = Kit.Sound("Hit", body.transform);
					item.pitchBend = true;
				}
				// Every item except the gum stops here. The gum also gets a Gum component with its
				// own AudioSource.
				if (name != "gum") continue;
				var gum = body.gameObject.AddComponent<Gum>();
				gum.itemPickup = item;
				gum.gumSoundSource = body.gameObject.AddComponent<AudioSource>();
				gum.gumSounds = Clips("gum");
			}

			// The floor is a 20-wide trigger box at y = -4.75, below everything else.
			var floor = Kit.Obj("Floor", null, typeof(BoxCollider), typeof(FloorCleanup));
			floor.transform.position = new Vector3(0, -4.75f, 0);
			floor.GetComponent<BoxCollider>().size = new Vector3(20, 0.5f, 1);
			floor.GetComponent<BoxCollider>().isTrigger = true;
			// The spark sits at x = 7, just right of the last item.
			Body("spark", 7, -3.5f);
		}
	}
}
