// Scene "ScoreScreen": the date's results; its animator's clip sends the events that count, fill and badge.
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
	public static class ScoreScreen
	{
		public static void Build()
		{
			var canvas = Kit.Basics();
			var c = Kit.Add<Image>("Background", canvas).gameObject.AddComponent<ScoreScreenController>();
			// For each dad the fields are set by name. A dad named X fills XSprite, XBG and
			// XRecolor, so the controller needs a field with each of those names.
			foreach (var dad in Utils.DAD_NAMES)
			{
				Kit.Set(c, dad + "Sprite", new Sprite { name = dad });
				Kit.Set(c, dad + "BG", new Material { name = dad + "BG" });
				Kit.Set(c, dad + "Recolor", new Material { name = dad + "Recolor" });
			}
			// The background is the Image the controller sits on.
			c.background = c.GetComponent<Image>();
			c.backgroundMat = new Material { name = "Shadow" };
			var g = c.gameObject;
			g.AddComponent<AudioSource>();
			// Each clip field gets a clip carrying its own name.
			foreach (var f in new[] { "digitRotate", "clearTheme", "dateComplete", "crash" }) Kit.Set(c, f, new AudioClip { name = f });
			c.titleShaker = Kit.Label(g.transform, "Title", "DATE COMPLETE").gameObject.AddComponent<rectShake>();
			c.HeadlinePortrait = Kit.Add<Image>("Portrait", g.transform);
			c.HeadlinePortraitImage = Kit.Add<Image>("Dad", c.HeadlinePortrait.transform);
			c.HeadlinePortraitImage.gameObject.AddComponent<rectShake>();
			c.HeadlinePortraitShadow = Kit.Add<Image>("Shadow", c.HeadlinePortrait.transform);
			c.badgeBacking = Kit.Add<Image>("Badge", g.transform);
			// The badge shaker is a one-element array holding the badge's own shaker.
			c.badgeShaker = new[] { c.badgeBacking.gameObject.AddComponent<rectShake>() };
			c.badgeFill = Kit.Add<Image>("Fill", c.badgeBacking.transform);
			c.badgeText = Kit.Label(c.badgeBacking.transform, "Letter", "");
			c.rankText = Kit.Label(g.transform, "Rank", "RANK");
			// There are five rank colours, ordered gray, blue, green, yellow, red.
			c.rankColors = new[] { Color.gray, Color.blue, Color.green, Color.yellow, Color.red };
			Image Bar(string n) { return Kit.Add<Image>(n, g.transform); }
			c.supportScoreBar = Bar("Support"); c.thirstyScoreBar = Bar("Thirsty"); c.coolScoreBar = Bar("Cool");
			c.sarcasmScoreBar = Bar("Sarcasm"); c.wisdomScoreBar = Bar("Wisdom"); c.dadJokeScoreBar = Bar("DadJoke");
			// Six joke texts are made, the same count as the six score bars.
			c.jokeScoreTexts = new Text[6];
			for (int i = 0; i < 6; i++) c.jokeScoreTexts[i] = Kit.Label(g.transform, "Joke" + i, "");
			// These are placeholder digits: six for the dad and daddy counters, eight for the
			// total.
			c.dadScoreText = Kit.Label(g.transform, "DadPoints", "000000");
			c.daddyScoreText = Kit.Label(g.transform, "DaddyPoints", "000000");
			c.totalScoreText = Kit.Label(g.transform, "Total", "00000000");

			var anim = g.AddComponent<Animator>();
			// The intro runs 2 s. In time order: crash and title shake at 0.1, the date-complete
			// sound at 0.3, the total countdown start at 0.5, all six bars at 0.6, dad points at
			// 0.8, daddy points at 1.0, and the total count at 1.2.
			var intro = anim.AddState("Intro", 2f, ("playCrash", 0.1f), ("ShakeTitle", 0.1f), ("playDateComplete", 0.3f), ("AnimateCountTotalScore", 1.2f));
			intro.Event("CountDownStart", 0.5f, "total").Event("AnimateCountScoreUp", 0.8f, "dadpoints").Event("AnimateCountScoreUp", 1f, "daddypoints");
			foreach (var bar in new[] { "support", "thirsty", "cool", "sarcasm", "wisdom", "dadjoke" }) intro.Event("animateBar", 0.6f, bar);
			anim.AddState("Badge", 2f, ("setBadge", 0.1f), ("shakeBadge", 0.3f), ("playDateEndMusic", 0.3f), ("PlayVoiceClip", 0.6f), ("ActivateEndListener", 1.5f));
			// The intro only reaches the badge state when the BadgeStart trigger is set. There is
			// no automatic exit.
			anim.AddTransition("Intro", "Badge", "BadgeStart");
		}
	}
}
