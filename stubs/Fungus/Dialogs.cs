// Replacement for the Fungus narrative library: say dialog, its writer, and menu dialog
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fungus
{
	// Shows a Say line in the child Texts "NameText" and "StoryText" (made if missing). The Button on the
	// dialog's own GameObject continues the waiting Say: the host clicks the SayDialog object itself.
	public class SayDialog : MonoBehaviour
	{
		public static SayDialog ActiveSayDialog;

		public Text nameText;
		public Text storyText;
		Action pending;
		Writer writer;

		public static SayDialog GetSayDialog()
		{
			return ActiveSayDialog = FungusManager.FindOrMake(ActiveSayDialog, "SayDialog");
		}

		void Awake()
		{
			if (ActiveSayDialog == null) ActiveSayDialog = this;
			writer = GetComponent<Writer>();
			if (writer == null) writer = gameObject.AddComponent<Writer>();
			Button b = GetComponent<Button>();
			if (b == null) b = gameObject.AddComponent<Button>();
			b.onClick.AddListener(Next);
		}

		void Update()
		{
			if (pending != null && writer.FastForward) Next();
		}

		public void Say(Character character, string text, Action onClicked)
		{
			gameObject.SetActive(true);
			Label(ref nameText, "NameText").text = character != null ? character.NameText : "";
			Label(ref storyText, "StoryText").text = text;
			pending = onClicked;
		}

		public void Next()
		{
			Action p = pending;
			pending = null;
			if (p != null) p();
		}

		Text Label(ref Text t, string n)
		{
			if (t != null) return t;
			foreach (Text x in GetComponentsInChildren<Text>(true))
				if (x.name == n) return t = x;
			GameObject go = new GameObject(n, typeof(RectTransform));
			go.transform.SetParent(transform, false);
			return t = go.AddComponent<Text>();
		}
	}

	// Receives SetFastForward (sent upwards by the fast-forward button); while on, Say lines do not wait.
	public class Writer : MonoBehaviour
	{
		public bool FastForward;
		public void SetFastForward(bool on) { FastForward = on; }
	}

	// Each option is a child "Option<N>" with a Button and a Text; clicking it hides the menu and runs its block.
	public class MenuDialog : MonoBehaviour
	{
		public static MenuDialog ActiveMenuDialog;

		readonly List<Button> options = new List<Button>();

		public static MenuDialog GetMenuDialog()
		{
			return ActiveMenuDialog = FungusManager.FindOrMake(ActiveMenuDialog, "MenuDialog");
		}

		void Awake()
		{
			if (ActiveMenuDialog == null) ActiveMenuDialog = this;
		}

		public bool IsActive() { return gameObject.activeSelf; }

		public int DisplayedOptionsCount { get { return options.FindAll(o => o.gameObject.activeSelf).Count; } }

		public void AddOption(string text, Block targetBlock)
		{
			gameObject.SetActive(true);
			Button b = options.Find(o => !o.gameObject.activeSelf);
			if (b == null)
			{
				GameObject go = new GameObject("Option" + options.Count, typeof(RectTransform));
				go.transform.SetParent(transform, false);
				go.AddComponent<Text>();
				b = go.AddComponent<Button>();
				options.Add(b);
			}
			b.gameObject.SetActive(true);
			b.GetComponent<Text>().text = text;
			b.onClick.RemoveAllListeners();
			b.onClick.AddListener(() => Choose(targetBlock));
		}

		public void Clear()
		{
			foreach (Button o in options) o.gameObject.SetActive(false);
		}

		void Choose(Block targetBlock)
		{
			Clear();
			gameObject.SetActive(false);
			targetBlock.GetFlowchart().ExecuteBlock(targetBlock);
		}
	}
}
