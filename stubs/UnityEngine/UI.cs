// Stand-in for the Unity engine: UI widgets (Image, Text, Button, Toggle, InputField, ScrollRect, layout, Canvas) and the event system.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	[RequireComponent(typeof(RectTransform))]
	public partial class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public int sortingOrder;
		/// <summary>
		/// Empty in this stub, whereas Unity recomputes the layout of every canvas at once.
		/// </summary>
		public static void ForceUpdateCanvases() { }
	}

	public partial class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true, blocksRaycasts = true;

		internal static bool Allows(Transform from, Func<CanvasGroup, bool> ok)
		{
			for (var t = from; t != null; t = t.parent)
				foreach (var g in t.GetComponents<CanvasGroup>())
				{
					if (!g.enabled) continue;
					if (!ok(g)) return false;
				}
			return true;
		}
	}

	public class CanvasRenderer : Component { }
	public class Font : Object { }

	public static partial class Resources
	{
		public static Object GetBuiltinResource(Type type, string path)
		{
			var o = (Object)Activator.CreateInstance(type, true);
			// Each call makes a new empty object named after the path's file name, while Unity
			// returns the engine's own built-in asset.
			o.name = System.IO.Path.GetFileNameWithoutExtension(path);
			return o;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

	public partial class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> enabledSystems = new List<EventSystem>();
		GameObject selected;

		/// <summary>The last enabled event system.</summary>
		public static EventSystem current { get { return enabledSystems.LastOrDefault(s => s != null); } }
		public GameObject currentSelectedGameObject { get { return selected; } }
		public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { this.selected = selected; }
		/// <summary>
		/// Always false in this stub, whereas Unity raycasts to tell whether the pointer is over
		/// UI.
		/// </summary>
		public bool IsPointerOverGameObject() { return false; }
		protected override void OnEnable() { enabledSystems.Remove(this); enabledSystems.Add(this); }
		protected override void OnDisable() { enabledSystems.Remove(this); }
	}

	/// <summary>The host's click: what a pointer click does to that object.</summary>
	public static class PointerClick
	{
		/// <summary>Sends the click to the nearest object, from this one up, that handles clicks (Button presses if
		/// interactable, Toggle flips, InputField focuses, any IPointerClickHandler runs); a CanvasGroup that does
		/// not block raycasts lets it through to nothing. Returns whether any handler got it.</summary>
		public static bool Click(GameObject go)
		{
			if (go == null || !go.activeInHierarchy || !CanvasGroup.Allows(go.transform, g => g.blocksRaycasts)) return false;
			for (var t = go.transform; t != null; t = t.parent)
			{
				var handlers = t.GetComponents<IPointerClickHandler>().Where(h => !(h is Behaviour b) || b.enabled).ToList();
				if (handlers.Count == 0) continue;
				var sel = t.GetComponent<UI.Selectable>();
				if (sel != null && sel.IsActive() && sel.IsInteractable()) sel.Select();
				var e = new PointerEventData(EventSystem.current);
				// As Unity's event system does, an exception thrown by a handler is logged and the player goes on.
				foreach (var h in handlers) try { h.OnPointerClick(e); } catch (Exception x) { Debug.LogException(x); }
				return true;
			}
			return false;
		}
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract partial class Graphic : UIBehaviour
	{
		static Material defaultMaterial;
		public static Material defaultGraphicMaterial { get { return defaultMaterial ?? (defaultMaterial = new Material { name = "Default UI Material" }); } }
		[SerializeField] protected Material m_Material;
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public virtual Material material
		{
			get { return m_Material ?? defaultGraphicMaterial; }
			set { m_Material = value; }
		}
		public virtual Material materialForRendering { get { return material; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public partial class Image : MaskableGraphic
	{
		public Sprite sprite;
		public bool preserveAspect;
		float m_FillAmount = 1f;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public partial class RawImage : MaskableGraphic
	{
		public Texture texture;
	}

	public partial class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public Font font;
		public int fontSize = 14;
		public TextAnchor alignment;
		public bool supportRichText = true;

		/// <summary>Estimated: lines (wrapped at the rect width, about half a font size a character) times the line height.</summary>
		public virtual float preferredHeight
		{
			get
			{
				float width = rectTransform.sizeDelta.x, charsPerLine = Mathf.Max(1f, width / (fontSize * 0.5f));
				int lines = m_Text.Split('\n').Sum(l => Mathf.Max(1, Mathf.CeilToInt(l.Length / charsPerLine)));
				return lines * fontSize * 1.15f;
			}
		}
	}

	public struct Navigation
	{
		public Selectable selectOnUp, selectOnDown, selectOnLeft, selectOnRight;
	}

	public partial class Selectable : UIBehaviour
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		public Transition transition = Transition.ColorTint;
		public Navigation navigation;
		[SerializeField] bool m_Interactable = true;
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

		/// <summary>Interactable itself and under every enclosing CanvasGroup.</summary>
		public virtual bool IsInteractable() { return m_Interactable && CanvasGroup.Allows(transform, g => g.interactable); }
		public virtual void Select() { var es = EventSystem.current; if (es != null) es.SetSelectedGameObject(gameObject); }
	}

	public partial class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
		/// <summary>
		/// eventData is ignored here, whereas Unity's Button reacts only to a left-button click.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) m_OnClick.Invoke(); }
	}

	public partial class Toggle : Selectable, IPointerClickHandler
	{
		public enum ToggleTransition { None, Fade }
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleTransition toggleTransition = ToggleTransition.Fade;
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] bool m_IsOn;
		[SerializeField] ToggleGroup m_Group;

		/// <summary>Setting it raises onValueChanged on a change; turning on switches the group's others off; the
		/// last one on in a group stays on.</summary>
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (value == m_IsOn) return;
				bool inGroup = m_Group != null && m_Group.toggles.Contains(this);
				if (!value && inGroup && !m_Group.toggles.Any(t => t != this && t.m_IsOn)) return;
				m_IsOn = value;
				if (value && inGroup) m_Group.NotifyToggleOn(this);
				onValueChanged.Invoke(value);
			}
		}

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				if (m_Group != null) m_Group.toggles.Remove(this);
				m_Group = value;
				if (value == null) return;
				if (!value.toggles.Contains(this)) value.toggles.Add(this);
				if (m_IsOn) value.NotifyToggleOn(this);
			}
		}

		protected override void OnEnable() { if (m_Group != null && !m_Group.toggles.Contains(this)) m_Group.toggles.Add(this); }
		protected override void OnDisable() { if (m_Group != null) m_Group.toggles.Remove(this); }
		public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) isOn = !isOn; }
	}

	public partial class ToggleGroup : UIBehaviour
	{
		[NonSerialized] internal List<Toggle> toggles = new List<Toggle>();
		public void NotifyToggleOn(Toggle toggle) { foreach (var t in toggles.ToList()) if (t != toggle) t.isOn = false; }
	}

	public partial class InputField : Selectable, IPointerClickHandler
	{
		public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		public OnChangeEvent onValueChanged = new OnChangeEvent();
		public Text textComponent;
		public LineType lineType;
		[SerializeField] string m_Text = "";
		[NonSerialized] bool focused;

		/// <summary>Setting it shows it in textComponent and raises onValueChanged on a change.</summary>
		public string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if (textComponent != null) textComponent.text = value;
				if (value == m_Text) return;
				m_Text = value;
				onValueChanged.Invoke(value);
			}
		}
		public void ActivateInputField() { focused = true; }
		public void DeactivateInputField() { focused = false; }
		/// <summary>
		/// Does nothing here, whereas Unity moves the caret to the end of the text, selecting up to
		/// it when shift is true.
		/// </summary>
		public void MoveTextEnd(bool shift) { }
		public virtual void OnPointerClick(PointerEventData eventData) { if (IsActive() && IsInteractable()) ActivateInputField(); }
	}

	public partial class ScrollRect : UIBehaviour
	{
		public Vector2 normalizedPosition = new Vector2(0f, 1f);
		public float verticalNormalizedPosition { get { return normalizedPosition.y; } set { normalizedPosition.y = value; } }
	}

	/// <summary>
	/// These do nothing in this stub, whereas in Unity a Mask clips its children's graphics and a
	/// GraphicRaycaster finds the UI under the pointer.
	/// </summary>
	public class Mask : UIBehaviour { }
	public class GraphicRaycaster : UIBehaviour { }

	public class LayoutElement : UIBehaviour
	{
		public float preferredHeight = -1f;
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		/// <summary>Vertical stacking: the active children's preferred heights.</summary>
		public virtual float preferredHeight
		{
			get
			{
				var kids = transform.Cast<Transform>().Where(c => c.gameObject.activeSelf).ToList();
				// No padding or spacing is added here, whereas Unity's vertical layout includes
				// both in its preferred height.
				return kids.Sum(c => LayoutUtility.GetPreferredHeight(c as RectTransform));
			}
		}
	}

	public class VerticalLayoutGroup : LayoutGroup { }

	public class ContentSizeFitter : UIBehaviour { }

	/// <summary>
	/// It only holds settings in this stub and scales nothing, unlike Unity's CanvasScaler.
	/// </summary>
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
		public ScaleMode uiScaleMode;
		public Vector2 referenceResolution = new Vector2(800, 600);
		public ScreenMatchMode screenMatchMode;
		public float matchWidthOrHeight;
	}

	public static class LayoutRebuilder
	{
		/// <summary>
		/// Both are empty here, whereas Unity rebuilds or queues the layout of the given rect.
		/// </summary>
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
		public static void MarkLayoutForRebuild(RectTransform rect) { }
	}

	public static class LayoutUtility
	{
		/// <summary>A LayoutElement's preferred height if set, else a layout group's or a Text's, else the rect's height.</summary>
		public static float GetPreferredHeight(RectTransform rect)
		{
			if (rect == null) return 0f;
			var le = rect.GetComponent<LayoutElement>();
			if (le != null && le.enabled && le.preferredHeight >= 0) return le.preferredHeight;
			var lg = rect.GetComponent<LayoutGroup>();
			if (lg != null) return lg.preferredHeight;
			var tx = rect.GetComponent<Text>();
			return tx != null ? tx.preferredHeight : rect.sizeDelta.y;
		}
	}
}
