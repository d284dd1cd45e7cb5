// Replacement for the Fungus narrative library: the stock commands the game's flowcharts use
using System;
using UnityEngine;

namespace Fungus
{
	public class Say : Command
	{
		public static event Action<Character, string> SayDialogEvent;

		public Character character;
		[TextArea] public string storyText = "";
		public bool waitForClick = true;

		/// <summary>
		/// This Say has no show count, showAlways or voice-over clip, so the line plays on every
		/// entry. Fungus's Say can skip a line after it has been shown showCount times.
		/// </summary>
		public override void OnEnter()
		{
			string text = GetFlowchart().SubstituteVariables(storyText);
			SayDialog.GetSayDialog().Say(character, text, waitForClick ? (Action)Continue : null);
			if (SayDialogEvent != null) SayDialogEvent(character, text);
			if (!waitForClick) Continue();
		}
	}

	public class Menu : Command
	{
		public static event Action SetActiveEvent;

		public string text = "";
		public Block targetBlock;

		/// <summary>
		/// The option is added every time. Fungus's Menu can hide an option whose target block has
		/// already run (hideIfVisited), or make it non-interactable.
		/// </summary>
		public override void OnEnter()
		{
			MenuDialog.GetMenuDialog().AddOption(GetFlowchart().SubstituteVariables(text), targetBlock);
			if (SetActiveEvent != null) SetActiveEvent();
			Continue();
		}
	}

	public class Portrait : Command
	{
		public static event Action<PortraitOptions> PortraitChangedEvent;

		public Stage stage;
		public Character character;
		public Sprite portrait;
		public DisplayType display = DisplayType.Show;
		public RectTransform toPosition;
		public FacingDirection facing;

		public override void OnEnter()
		{
			PortraitOptions o = new PortraitOptions(true);
			o.character = character;
			o.portrait = portrait;
			o.display = display;
			o.toPosition = toPosition;
			o.facing = facing;
			(stage != null ? stage : FindObjectOfType<Stage>()).RunPortraitCommand(o, null);
			if (PortraitChangedEvent != null) PortraitChangedEvent(o);
			Continue();
		}
	}

	// Assigns value (parsed to the variable's type) to the variable.
	public class SetVariable : Command
	{
		public static event Action<Variable> SetVariableEvent;

		public Variable variable;
		public string value = "";

		public override void OnEnter()
		{
			variable.SetFromString(value);
			if (SetVariableEvent != null) SetVariableEvent(variable);
			Continue();
		}
	}

	public class PlayMusic : Command
	{
		public static event Action<string> CueMusicEvent;

		public AudioClip musicClip;
		public float atTime;
		public bool loop = true;
		public float fadeDuration = 1f;

		public override void OnEnter()
		{
			FungusManager.Instance.MusicManager.PlayMusic(musicClip, loop, fadeDuration, atTime);
			if (CueMusicEvent != null) CueMusicEvent(musicClip.name);
			Continue();
		}
	}

	public class StopMusic : Command
	{
		public static event Action<string> CueMusicEvent;

		public override void OnEnter()
		{
			FungusManager.Instance.MusicManager.StopMusic();
			if (CueMusicEvent != null) CueMusicEvent("STOP");
			Continue();
		}
	}

	public class MoveToView : Command
	{
		public static event Action<View> CameraMovedEvent;

		public View targetView;
		public float duration = 1f;
		public bool waitUntilFinished = true;
		public Camera targetCamera;

		public override void OnEnter()
		{
			if (CameraMovedEvent != null) CameraMovedEvent(targetView);
			FungusManager.Instance.CameraManager.PanToView(targetCamera, targetView, duration, waitUntilFinished ? (Action)Continue : null);
			if (!waitUntilFinished) Continue();
		}
	}

	// No screen fade is drawn: the camera jumps to the view, then the command waits out the duration.
	public class FadeToView : Command
	{
		public static event Action<View> CameraMovedEvent;

		public View targetView;
		public float duration = 1f;
		public Camera targetCamera;

		public override void OnEnter()
		{
			if (CameraMovedEvent != null) CameraMovedEvent(targetView);
			FungusManager.Instance.CameraManager.PanToView(targetCamera, targetView, 0f, null);
			Invoke("Continue", duration);
		}
	}

	public class SetSayDialog : Command
	{
		public static event Action<string> SetEvent;

		public SayDialog sayDialog;

		public override void OnEnter()
		{
			SayDialog.ActiveSayDialog = sayDialog;
			if (SetEvent != null) SetEvent(sayDialog.name);
			Continue();
		}
	}

	public class SetMenuDialog : Command
	{
		public static event Action<string> SetEvent;

		public MenuDialog menuDialog;

		public override void OnEnter()
		{
			MenuDialog.ActiveMenuDialog = menuDialog;
			if (SetEvent != null) SetEvent(menuDialog.name);
			Continue();
		}
	}

	// Fungus's "Call Method": sends methodName to targetObject with SendMessage.
	public class CallMethod : Command
	{
		public GameObject targetObject;
		public string methodName = "";

		public override void OnEnter()
		{
			targetObject.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
			Continue();
		}
	}
}
