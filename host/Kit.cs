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
				Add<Image>("logo", Obj("LoadingProgress", stripes.transform, typeof(RectTransform)).transform);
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
					case Image i: if (i.sprite != null) sb.Append("sprite=").Append(i.sprite.name).Append(' '); if (i.material != null) sb.Append("material=").Append(i.material.name).Append(' '); break;
					case Animator a: sb.Append("state=").Append(a.CurrentStateName).Append(' '); break;
					case AudioSource s when s.clip != null: sb.Append("clip=").Append(s.clip.name).Append(s.isPlaying ? " (playing) " : " "); break;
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
