// Scene "ShittyLevelSelect": the Dadbook hub; a dad's thumbnail opens his profile, Message starts his next date.
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
	public static class ShittyLevelSelect
	{
		public static void Build()
		{
			var canvas = Kit.Basics();
			var c = Kit.Obj("LevelSelect", canvas).AddComponent<ShittyLevelSelectController>();
			c.thumbs = Kit.Obj("Thumbs", canvas, typeof(RectTransform));
			// Kit.Set assigns by name, so the controller needs a field called thumbsDefaultSelect.
			Kit.Set(c, "thumbsDefaultSelect", Kit.Obj("ThumbsNav", canvas));
			var slots = Kit.Obj("Slots", canvas).transform;
			// Makes a square RectTransform under Slots, placed at (x, 0) with side length size.
			RectTransform Slot(string n, float x, float size) { var r = Kit.Add<RectTransform>(n, slots); r.anchoredPosition = new Vector2(x, 0); r.sizeDelta = new Vector2(size, size); return r; }
			// These three targets are shared by every thumbnail: a 700 expanded frame, a 600
			// expanded portrait and a 180 thumb portrait.
			var expanded = Slot("Expanded", 0, 700);
			var expandedPortrait = Slot("ExpandedPortrait", 0, 600);
			var thumbPortrait = Slot("ThumbPortrait", 0, 180);
			for (int i = 0; i < Utils.DAD_NAMES.Length; i++)
			{
				var dad = Utils.DAD_NAMES[i];
				var b = Kit.Button(c.thumbs.transform, dad, dad, null);
				b.gameObject.AddComponent<ShittyLevelButton>().dadname = b.GetComponentInChildren<Text>();
				var thumb = b.gameObject.AddComponent<DadThumbnailBehavior>();
				thumb.dadName = dad;
				// thumb is declared inside the loop, so each button's listener opens its own dad's
				// profile.
				b.onClick.AddListener(() => c.goToProfile(thumb));
				// Slots are 200 square and sit 250 apart. i = 0 gives -750, i = 3 gives 0, and i =
				// 6 gives 750.
				var slot = Slot(dad + "Slot", 250 * i - 750, 200);
				// Each button starts on its own slot, which is also its thumbFrameTarget.
				b.GetComponent<RectTransform>().anchoredPosition = slot.anchoredPosition;
				var rotate = Kit.Add<ThumbRotateBehavior>("Frame", b.transform);
				rotate.gameObject.AddComponent<AudioSource>();
				// The mask's image uses the dad's BG material, named dad + "BG".
				Kit.Add<Mask>("Mask", rotate.transform).gameObject.AddComponent<Image>().material = new Material { name = dad + "BG" };
				Kit.Set(thumb, "btn", b);
				Kit.Set(thumb, "thmbRotate", rotate);
				Kit.Set(thumb, "portrait", Kit.Add<Image>("Portrait", b.transform).rectTransform);
				Kit.Set(thumb, "thumbFrameTarget", slot);
				Kit.Set(thumb, "thumbPortraitTarget", thumbPortrait);
				Kit.Set(thumb, "expandedFrameTarget", expanded);
				Kit.Set(thumb, "expandedPortraitTarget", expandedPortrait);
			}

			var page = Kit.Obj("ProfilePage", canvas, typeof(RectTransform));
			// The profile page closes through its animator's Close trigger, which ends with the
			// page deactivated.
			c.profilePage = Closable(page);
			page.AddComponent<AnimationEvents>();
			page.AddComponent<ProfilePageBehavior>();
			c.profileScroll = Kit.Add<ScrollRect>("Scroll", page.transform);
			c.profileScroll.gameObject.AddComponent<ResetScroll>();
			var content = c.profileScroll.transform;
			c.profileName = Kit.Match(content, "Name");
			c.profileBio = Kit.Label(content, "Bio", "");
			// The profile shows eight answer texts and three heart images.
			c.profileAnswers = new Text[8];
			for (int i = 0; i < 8; i++) c.profileAnswers[i] = Kit.Label(content, "Answer" + i, "");
			c.hearts = Kit.Obj("Hearts", content).AddComponent<HeartsMonitor>();
			c.hearts.hearts = new GameObject[3];
			for (int i = 0; i < 3; i++) c.hearts.hearts[i] = Kit.Add<Image>("Heart" + i, c.hearts.transform).gameObject;
			// Message calls MessageDad(true), while the final-date prompt's Yes calls
			// MessageDad(false). No only toggles the prompt.
			Kit.Button(page.transform, "Message", "Message", () => c.MessageDad(true));
			// The page starts hidden.
			page.SetActive(false);

			var prompt = Kit.Obj("FinalDatePrompt", canvas, typeof(RectTransform)).AddComponent<ModalMenu>();
			prompt.anim = Closable(prompt.gameObject);
			Kit.Label(prompt.transform, "Text", "This will be your final date with him. Are you sure?");
			Kit.Button(prompt.transform, "Yes", "Yes", () => c.MessageDad(false));
			Kit.Button(prompt.transform, "No", "No", prompt.ToggleMenu);
			Kit.Set(c, "finalDatePrompt", prompt);
		}

		// Open until the Close trigger; the closing clip ends with DeactivateSelf.
		static Animator Closable(GameObject g)
		{
			var a = g.AddComponent<Animator>();
			a.AddState("Open");
			// There is no transition from Closing back to Open.
			a.AddState("Closing", 0.3f, ("DeactivateSelf", 0.3f));
			a.AddTransition("Open", "Closing", "Close");
			return a;
		}
	}
}
