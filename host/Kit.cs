// The host's scene kit: builds the objects every scene holds (camera, event system, canvas, the
// transition manager prefab), UI pieces, and turns `click`, `type` and `show` into engine calls.
using System;
using System.Linq;
using System.Text;
using Fungus;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
	public static class Kit
	{
		public static GameObject Obj(string name, Transform parent = null, params Type[] components)
		{
			var g = new GameObject(name, components);
			if (parent != null) g.transform.SetParent(parent, false);
			return g;
		}

		public static T Add<T>(string name, Transform parent = null) where T : Component
		{
			return Obj(name, parent, typeof(RectTransform)).AddComponent<T>();
		}

		/// <summary>The main camera, the event system and a screen canvas: what every scene holds.</summary>
		public static Transform Basics()
		{
			var cam = Obj("Main Camera").AddComponent<Camera>();
			cam.tag = "MainCamera";
			Obj("EventSystem").AddComponent<EventSystem>();
			var canvas = Add<Canvas>("Canvas");
			canvas.gameObject.AddComponent<CanvasScaler>();
			canvas.gameObject.AddComponent<GraphicRaycaster>();
			return canvas.transform;
		}

		/// <summary>A story scene started directly, with no block pending, opens at START as a story transition would.</summary>
		public static void OpenAtStart()
		{
			var game = MainGameController.Instance;
			if (string.IsNullOrEmpty(game.BlockToLoad)) game.BlockToLoad = "START";
		}

		/// <summary>Sets a serialized field as the inspector would, private ones too.</summary>
		public static void Set(object target, string field, object value)
		{
			System.Reflection.FieldInfo f = null;
			for (var t = target.GetType(); f == null; t = t.BaseType) f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			f.SetValue(target, value);
		}

		public static Text Label(Transform parent, string name, string text)
		{
			var t = Add<Text>(name, parent);
			t.text = text;
			return t;
		}

		public static Button Button(Transform parent, string name, string label, UnityEngine.Events.UnityAction onClick)
		{
			var b = Add<Button>(name, parent);
			b.gameObject.AddComponent<Image>();
			Label(b.transform, "Text", label);
			if (onClick != null) b.onClick.AddListener(onClick);
			return b;
		}

		/// <summary>A MatchText drawing its source and destination with one Text.</summary>
		public static MatchText Match(Transform parent, string name)
		{
			var m = Add<MatchText>(name, parent);
			m.sourceText = m.destinationText = m.gameObject.AddComponent<Text>();
			return m;
		}

		/// <summary>A flowchart block, filled by Say and Call below.</summary>
		public static Block NewBlock(Flowchart fc, string name)
		{
			var b = fc.CreateBlock(Vector2.zero);
			b.BlockName = name;
			return b;
		}
		public static void Say(Block b, Character who, string text)
		{
			var s = b.Add<Say>();
			s.character = who;
			s.storyText = text;
		}
		public static void Call(Block b, Component target, string method)
		{
			var c = b.Add<CallMethod>();
			c.targetObject = target.gameObject;
			c.methodName = method;
		}

		/// <summary>An AudioSource with a blank clip of its name, silent until the game plays it.</summary>
		public static AudioSource Sound(string name, Transform parent = null)
		{
			var s = Obj(name, parent).AddComponent<AudioSource>();
			s.clip = new AudioClip { name = name };
			s.playOnAwake = false;
			return s;
		}

		/// <summary>Pauses source while PlayerPrefs pref is off and plays it again when switched on.</summary>
		public static AudioSource Listen(AudioSource source, string pref)
		{
			var listener = source.gameObject.AddComponent<AudioPlayerPrefListener>();
			listener.pref = pref;
			listener.audioSource = source;
			return source;
		}

		/// <summary>An options toggle keeping its state in PlayerPrefs under pref (on by default).</summary>
		public static void PrefToggle(Transform parent, string name, string pref)
		{
			var toggle = Add<Toggle>(name, parent);
			var p = toggle.gameObject.AddComponent<PlayerPrefsToggle>();
			p.pref = pref;
			p.defaultValue = 1;
			toggle.onValueChanged.AddCall(p, "OnToggle");
		}

		/// <summary>The load menu (inactive): one SavedGameUI row per save, with Continue and Delete, then Yes or No.</summary>
		public static LoadGameMenu LoadMenu(Transform parent)
		{
			var menu = Obj("LoadMenu", parent, typeof(RectTransform)).AddComponent<LoadGameMenu>();
			menu.gameObject.SetActive(false);
			menu.contentLocation = Obj("Content", menu.transform, typeof(RectTransform)).transform;
			menu.saveFilesList = new System.Collections.Generic.List<GameState>();
			Button(menu.transform, "Close", "Back", () => menu.gameObject.SetActive(false));
			menu.menuItem = Engine.Prefab("SavedGame", g =>
			{
				g.AddComponent<RectTransform>();
				var row = g.AddComponent<SavedGameUI>();
				row.playerName = Label(g.transform, "Name", "");
				row.lastLocation = Label(g.transform, "Location", "");
				row.lastPlayed = Label(g.transform, "Played", "");
				row.playerAvatar = Add<Image>("Avatar", g.transform);
				row.AutoSaveTag = Label(g.transform, "AutoSave", "Auto").rectTransform;
				row.AutoSaveTag.gameObject.SetActive(false);
				row.anim = g.AddComponent<Animator>();
				row.anim.AddState("Idle");
				row.anim.AddState("Prompt");
				row.anim.AddState("Deleting", 0.3f, ("DeleteSelf", 0.3f));
				row.anim.AddTransition("Idle", "Prompt", "PromptDelete=true");
				row.anim.AddTransition("Prompt", "Idle", "PromptDelete=false");
				row.anim.AddTransition("Prompt", "Deleting", "Delete");
				Button(g.transform, "Continue", "Continue", null).onClick.AddCall(row, "ContinueGame");
				Button(g.transform, "Delete", "Delete", null).onClick.AddCall(row, "PromptDelete", true);
				Button(g.transform, "Yes", "Yes", null).onClick.AddCall(row, "TriggerDelete");
				Button(g.transform, "No", "No", null).onClick.AddCall(row, "PromptDelete", false);
			});
			return menu;
		}

		/// <summary>The TransitionManager prefab that SingletonPrefab loads: its stripe animator swipes in
		/// while Transitioning is set and out when it clears.</summary>
		public static void RegisterPrefabs()
		{
			Resources.Prefabs["TransitionManager"] = Engine.Prefab("TransitionManager", root =>
			{
				root.AddComponent<RectTransform>();
				var stripes = Add<Animator>("Stripes", root.transform);
				stripes.AddState("Idle");
				stripes.AddState("SwipeIn");
				stripes.AddTransition("Idle", "SwipeIn", "Transitioning=true");
				stripes.AddTransition("SwipeIn", "Idle", "Transitioning=false");
				var progress = Obj("LoadingProgress", stripes.transform, typeof(RectTransform)).transform;
				Add<Image>("logo", progress);
				var chunk = Add<ImageFillController>("Chunk", progress);
				chunk.img = chunk.gameObject.AddComponent<Image>();
				var manager = root.AddComponent<TransitionManager>();
				manager.stripeAnim = stripes;
			});
		}

		/// <summary>A pointer click: UI handlers first; a collider gets the mouse over it and Fire1.</summary>
		public static void Click(GameObject g)
		{
			if (PointerClick.Click(g)) return;
			var box = g.GetComponent<Collider>();
			var box2 = g.GetComponent<Collider2D>();
			if ((box == null && box2 == null) || Camera.main == null)
			{
				Debug.LogWarning("Nothing to click at " + g.name);
				return;
			}
			Input.mousePosition = Camera.main.WorldToScreenPoint(box != null ? box.bounds.center : box2.bounds.center);
			Player.Frames(1);
			Input.Press("Mouse0");
		}

		public static void Type(GameObject g, string text)
		{
			var field = g.GetComponent<InputField>();
			if (field == null) { Debug.LogWarning("No InputField at " + g.name); return; }
			field.ActivateInputField();
			field.text = text;
			field.DeactivateInputField();
		}

		/// <summary>What `show` prints beside an object's name: its texts and state.</summary>
		public static string Describe(GameObject g)
		{
			var sb = new StringBuilder();
			foreach (var c in g.GetComponents<Component>())
			{
				switch (c)
				{
					case Text t: sb.Append("text=\"").Append(t.text).Append("\" "); break;
					case InputField f: sb.Append("input=\"").Append(f.text).Append("\" "); break;
					case Toggle t: sb.Append("isOn=").Append(t.isOn).Append(' '); break;
					case Button b: sb.Append(b.interactable ? "[button] " : "[button, off] "); break;
					case Image i: if (i.sprite != null) sb.Append("sprite=").Append(i.sprite.name).Append(' '); if (i.material != Graphic.defaultGraphicMaterial) sb.Append("material=").Append(i.material.name).Append(' '); break;
					case Part p: sb.Append("color=").Append(p.mainColor).Append(' '); break;
					case Animator a: sb.Append("state=").Append(a.CurrentStateName).Append(' '); break;
					case AudioSource s when s.clip != null: sb.Append("clip=").Append(s.clip.name).Append(s.isPlaying ? " (playing) " : " "); break;
					case AudioSource s when s.oneShots.Count > 0: sb.Append("oneShot=").Append(s.oneShots[s.oneShots.Count - 1].name).Append(' '); break;
					case RawImage ri when ri.texture != null: sb.Append("texture=").Append(ri.texture.name).Append(' ').Append(ri.texture.width).Append('x').Append(ri.texture.height).Append(' '); break;
					case Camera cam when cam.targetTexture != null: sb.Append("renders to ").Append(cam.targetTexture.name).Append(' '); break;
					case Rigidbody r: sb.Append("pos=").Append(r.position).Append(r.isKinematic ? " (kinematic) " : " "); break;
					case GargPiece p: sb.Append("faces=").Append(p.Child.transform.forward).Append(" up=").Append(p.Child.transform.up).Append(p.isLocked ? " (fitted) " : " "); break;
					case CanvasGroup cg: sb.Append("alpha=").Append(cg.alpha).Append(' '); break;
					case Flowchart fc:
						sb.Append("blocks running=").Append(fc.HasExecutingBlocks()).Append(' ');
						foreach (var v in fc.Variables) sb.Append(v.Key).Append('=').Append(v.ToString()).Append(' ');
						break;
				}
			}
			return sb.ToString().TrimEnd();
		}
	}
}
