// Scene "Pinup": the romanced dad's pin-up drops in on his background; a key then fades out to the menu.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
	public static class Pinup
	{
		/// <summary>Sets a component's per-dad fields (<Dad>Sprite, <Dad>BG) to named placeholders.</summary>
		public static void PerDad(object c, string field, Func<string, UnityEngine.Object> make)
		{
			foreach (var dad in Utils.DAD_NAMES) c.GetType().GetField(dad + field).SetValue(c, make(dad));
		}

		public static void Build()
		{
			var canvas = Kit.Basics();
			var screen = Kit.Obj("Pinup", canvas, typeof(RectTransform));
			var anim = screen.AddComponent<Animator>();
			anim.AddState("PinupIn", 2f, ("setBackground", 0f), ("PlayHit", 0.5f), ("AllowContinue", 1.9f));
			anim.AddState("Shown");
			anim.AddState("PinupOut", 3f, ("FadeMusicOut", 0f), ("ExitScene", 2.9f));
			anim.AddTransition("PinupIn", "Shown");
			anim.AddTransition("Shown", "PinupOut", "Next");
			var pinup = screen.AddComponent<PinupScreenController>();
			PerDad(pinup, "Sprite", dad => new Sprite { name = dad + "Pinup" });
			PerDad(pinup, "BG", dad => new Material { name = dad + "BG" });
			pinup.hitSFX = Resources.Load<AudioClip>("Audio/SFX/intro_whoosh_05");
			pinup.audio = screen.AddComponent<AudioSource>();
			pinup.background = Kit.Add<Image>("Background", screen.transform);
			pinup.pinup = Kit.Add<Image>("Dad", screen.transform);
		}
	}
}
