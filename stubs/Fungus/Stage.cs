// Replacement for the Fungus narrative library: characters, stage, portraits and views
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fungus
{
	public enum FacingDirection { None, Left, Right }
	public enum DisplayType { None, Show, Hide }
	public enum StageDisplayType { Show, Hide }

	public class PortraitState
	{
		public bool onScreen;
		public Image portraitImage;
		public Sprite portrait;
		public RectTransform position;
		public FacingDirection facing;
	}

	public class Character : MonoBehaviour
	{
		public string NameText = "";
		public List<Sprite> Portraits = new List<Sprite>();
		public PortraitState State = new PortraitState();

		public Sprite GetPortrait(string portraitName)
		{
			return Portraits.Find(p => p != null && p.name == portraitName);
		}
	}

	public class PortraitOptions
	{
		public Character character;
		public Character replacedCharacter;
		public Sprite portrait;
		public DisplayType display = DisplayType.Show;
		public RectTransform toPosition;
		public FacingDirection facing;
		public float fadeDuration;
		public float moveDuration;
		public bool move;
		public bool shiftIntoPlace;
		public bool waitUntilFinished;

		/// <summary>
		/// The body is empty, so whatever useDefaultSettings says, the durations stay 0 and the
		/// flags stay false, with display set to Show; Fungus fills in default durations when the
		/// argument is true.
		/// </summary>
		public PortraitOptions(bool useDefaultSettings = true) {}
	}

	public static class PortraitController
	{
		public static void SetRectTransform(RectTransform target, RectTransform from)
		{
			target.anchorMin = from.anchorMin;
			target.anchorMax = from.anchorMax;
			target.pivot = from.pivot;
			target.sizeDelta = from.sizeDelta;
			target.position = from.position;
			target.rotation = from.rotation;
			target.localScale = from.localScale;
		}
	}

	// Positions are RectTransforms (named e.g. "Left", "Right") under the stage's canvas; portraits are placed at once.
	public class Stage : MonoBehaviour
	{
		public List<RectTransform> Positions = new List<RectTransform>();
		public LeanTweenType FadeEaseType = LeanTweenType.easeOutSine;
		Canvas canvas;

		public Canvas PortraitCanvas
		{
			get
			{
				if (canvas == null) canvas = GetComponentInChildren<Canvas>(true);
				return canvas;
			}
		}

		public RectTransform GetPosition(string positionName)
		{
			return Positions.Find(p => p.name == positionName);
		}

		public string GetPositionName(RectTransform position)
		{
			return position != null ? position.name : "";
		}

		// Fills in missing portrait, position and facing from the character's state, so listeners see the result.
		public void RunPortraitCommand(PortraitOptions o, Action onComplete)
		{
			PortraitState s = o.character.State;
			if (o.portrait == null) o.portrait = s.portrait != null ? s.portrait : o.character.Portraits.Count > 0 ? o.character.Portraits[0] : null;
			if (o.toPosition == null) o.toPosition = s.position != null ? s.position : Positions.Count > 0 ? Positions[0] : null;
			if (o.facing == FacingDirection.None) o.facing = s.facing;
			if (s.portraitImage == null)
			{
				GameObject go = new GameObject(o.character.name + "_Portrait", typeof(RectTransform));
				go.transform.SetParent(PortraitCanvas.transform, false);
				s.portraitImage = go.AddComponent<Image>();
			}
			if (o.display != DisplayType.None) s.onScreen = o.display == DisplayType.Show;
			s.portraitImage.gameObject.SetActive(s.onScreen);
			s.portraitImage.sprite = o.portrait;
			if (o.toPosition != null) PortraitController.SetRectTransform(s.portraitImage.rectTransform, o.toPosition);
			s.portrait = o.portrait;
			s.position = o.toPosition;
			s.facing = o.facing;
			if (onComplete != null) onComplete();
		}
	}

	public class View : MonoBehaviour
	{
		public float ViewSize = 0.5f;
	}
}
