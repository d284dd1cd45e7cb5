// Scene "BuildADad": the dad builder. Section tabs open a picker per part (styles, colours) and the
// clothes picker; the naming panel names the dad and SaveMeDaddy goes on to "NewHouse".
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
	/// <summary>
	/// Builds the dad editor scene in code: a dad made of body, clothes, head and hair images, one
	/// picker per part plus a clothes picker, a tab for each picker, and a naming panel. Each call
	/// to Dad creates fresh part types and a fresh closet with named placeholder sprites, so every
	/// miniature dad gets its own assets. Pickers hold toggle thumbnails built with the same Piece
	/// and Dad helpers. The controller receives the parts, the clothes, the name fields and a
	/// canvas animator whose NameDad and ToEditor triggers move between its Editor and Naming
	/// states.
	/// </summary>
	public static class BuildADad
	{
		/// <summary>
		/// Palette for the skin parts, body and head; its three entries give three colour buttons
		/// in each of their pickers.
		/// </summary>
		static readonly Color[] Skin = { new Color(1f, 0.8f, 0.6f), new Color(0.6f, 0.4f, 0.3f), new Color(0.3f, 0.2f, 0.1f) };

		/// <summary>
		/// A sprite carrying only a name, so `show`, which prints an Image's sprite name, can tell
		/// styles apart.
		/// </summary>
		static Sprite Placeholder(string name) { return new Sprite { name = name }; }

		/// <summary>
		/// Style order sets the style index used elsewhere, and each style's sprite is named
		/// type_style: Type("hair", …, "bun") gives a sprite named hair_bun.
		/// </summary>
		static PartType Type(string name, bool skin, Color[] palette, params string[] styles)
		{
			var t = ScriptableObject.CreateInstance<PartType>();
			t.name = name;
			t.isSkin = skin;
			t.palette = palette;
			t.material = new Material { name = name };
			t.styles = Array.ConvertAll(styles, s => new PartData { name = s, sprite = Placeholder(name + "_" + s), secondaryColor = Color.gray, alphaColor = Color.white });
			return t;
		}

		/// <summary>
		/// style must index into type.styles, or the array access throws.
		/// </summary>
		static Part Piece(Transform parent, PartType type, int style = 0)
		{
			var p = Kit.Add<Image>(type.name, parent).gameObject.AddComponent<Part>();
			p.image.sprite = type.styles[style].sprite;
			p.partType = type;
			p.styleIndex = style;
			return p;
		}

		/// <summary>The dad's images (body, clothes, head, hair) with their assets; story scenes' portraits are the same.</summary>
		public static Part[] Dad(Transform parent, out Clothes clothes)
		{
			var bod = Piece(parent, Type("bod", true, Skin, "athletic", "thick", "slim"));
			// Clothes come second in sibling order, between body and head, and are linked to the
			// body's Part; each closet style holds one sprite per body style.
			clothes = Kit.Add<Clothes>("clothes", parent);
			clothes.bod = bod;
			clothes.closet = ScriptableObject.CreateInstance<ClothesCloset>();
			clothes.closet.styles = Array.ConvertAll(new[] { "none", "tshirt", "sweater" }, s => new ClothesStyle { name = s, athletic = Placeholder(s + "_athletic"), thick = Placeholder(s + "_thick"), slim = Placeholder(s + "_slim") });
			// Only the three Parts are returned; clothes leave through the out parameter, so code
			// looping over the array never sees them.
			return new[] { bod, Piece(parent, Type("head", true, Skin, "diamond", "round", "square")),
				Piece(parent, Type("hair", false, new[] { Color.black, Color.yellow, Color.red }, "bun", "mohawk", "bald")) };
		}

		/// <summary>A toggle button: its Selected animator, its group, on or off, wired to the button's handlers.</summary>
		static T Button<T>(Toggle toggle, ToggleGroup group, bool on) where T : DadBuilderToggleButton
		{
			var anim = toggle.gameObject.AddComponent<Animator>();
			anim.AddState("Normal");
			anim.AddState("Selected");
			anim.AddTransition("Normal", "Selected", "Selected=true");
			anim.AddTransition("Selected", "Normal", "Selected=false");
			var b = toggle.gameObject.AddComponent<T>();
			b.toggle = toggle;
			Kit.Set(b, "buttonAnimator", anim);
			toggle.group = group;
			// isOn is set before either handler is attached, so setting the initial state calls
			// neither onValueChanged nor OnToggle.
			toggle.isOn = on;
			toggle.onValueChanged.AddCall(b, "onValueChanged");
			toggle.onValueChanged.AddCall(b, "OnToggle");
			return b;
		}

		static PartPicker Picker(Transform parent, BuildADadController badc, string name, Part part)
		{
			var pp = Kit.Obj(name + "Picker", parent, typeof(RectTransform)).AddComponent<PartPicker>();
			// badc is private, so it is set by reflection.
			Kit.Set(pp, "badc", badc);
			var anim = pp.gameObject.AddComponent<Animator>();
			anim.AddState("Open");
			anim.AddState("Closing", 0.25f, ("DisableSelf", 0.25f));
			anim.AddTransition("Open", "Closing", "Open=false");
			anim.AddTransition("Closing", "Open", "Open=true");
			pp.partTitle = Kit.Label(pp.transform, "Title", "");
			pp.partToggleGroup = Kit.Add<ToggleGroup>("Styles", pp.transform);
			// The clothes picker passes no part: it gets no Prev/Next or colour buttons, and Build
			// fills its style group itself.
			if (part == null) return pp;
			pp.part = part;
			pp.partType = part.partType;
			Kit.Button(pp.transform, "Prev", "<", pp.PrevPart);
			Kit.Button(pp.transform, "Next", ">", pp.NextPart);
			// One PartButton per style, each showing a Piece of that style, with only Style0 on;
			// for hair that gives Style0 to Style2 showing bun, mohawk and bald.
			for (int i = 0; i < pp.partType.styles.Length; i++)
				Piece(Button<PartButton>(Kit.Add<Toggle>("Style" + i, pp.partToggleGroup.transform), pp.partToggleGroup, i == 0).transform, pp.partType, i);
			pp.colorButtonsRoot = Kit.Add<ToggleGroup>("Colors", pp.transform);
			for (int i = 0; i < pp.partType.palette.Length; i++)
			{
				// Colour buttons follow palette order with Color0 on; each swatch is tinted with
				// its colour.
				var c = Button<ColorButton>(Kit.Add<Toggle>("Color" + i, pp.colorButtonsRoot.transform), pp.colorButtonsRoot, i == 0);
				c.color = pp.partType.palette[i];
				var swatch = Kit.Add<Image>("Swatch", c.transform);
				swatch.color = c.color;
				Kit.Set(c, "swatch", swatch);
			}
			return pp;
		}

		public static void Build()
		{
			var canvas = Kit.Basics();
			var anim = canvas.gameObject.AddComponent<Animator>();
			anim.AddState("Editor");
			anim.AddState("Naming", 0f, ("FocusNameInput", 0f));
			anim.AddTransition("Editor", "Naming", "NameDad");
			anim.AddTransition("Naming", "Editor", "ToEditor");
			var badc = Kit.Obj("DadController", canvas).AddComponent<BuildADadController>();
			badc.canvasAnimator = anim;
			Kit.Obj("ScreenShotFrame", canvas, typeof(RectTransform));
			var dad = Kit.Obj("Dad", canvas, typeof(RectTransform), typeof(PartContainer)).transform;
			// One call fills both badc.parts and badc.clothes under the object the prefab builder
			// also uses as PartLocation.
			badc.parts = Dad(dad, out badc.clothes);
			var blueprints = badc.gameObject.AddComponent<BuildADadPrefabBuilder>();
			blueprints.badc = badc;
			blueprints.PartLocation = dad;

			var tabs = Kit.Add<UIAccordion>("Tabs", canvas);
			void Tab(PartPicker picker, string name)
			{
				var element = Kit.Add<UIAccordionElement>(name + "Tab", tabs.transform);
				Kit.Obj("FoldOut", element.transform, typeof(RectTransform));
				Kit.Label(element.transform, "Text", name);
				// childCount is 1 only while the first element is being added, so only the bod tab
				// starts on.
				Button<PartSectionTab>(element, tabs.GetComponent<ToggleGroup>(), tabs.transform.childCount == 1).partPicker = picker;
			}
			foreach (var part in badc.parts) Tab(Picker(canvas, badc, part.name, part), part.name);

			var clothes = Picker(canvas, badc, "clothes", null);
			clothes.clothesPicker = true;
			for (int i = 0; i < badc.clothes.closet.styles.Length; i++)
			{
				var toggle = Kit.Add<Toggle>("Clothes" + i, clothes.partToggleGroup.transform);
				toggle.group = clothes.partToggleGroup;
				toggle.isOn = i == 0;
				var thumb = toggle.gameObject.AddComponent<ClothesToggle>();
				thumb.targetClothes = badc.clothes;
				thumb.partPicker = clothes;
				thumb.toggleGroup = clothes.partToggleGroup;
				// Each thumbnail is a whole miniature dad; only its Clothes styleIndex differs, 0
				// to 2 for none, tshirt and sweater.
				Dad(toggle.transform, out var c);
				c.styleIndex = i;
				toggle.onValueChanged.AddCall(thumb, "SetStyle");
			}
			// Added last, the clothes tab is the fourth and starts off.
			Tab(clothes, "clothes");

			Kit.Button(canvas, "NameThatDad", "Name that dad", badc.NameThatDad).gameObject.AddComponent<RecolorController>();
			var naming = Kit.Obj("Naming", canvas, typeof(RectTransform)).transform;
			badc.firstNameInput = Kit.Add<InputField>("FirstName", naming);
			badc.firstNameInput.onValueChanged.AddListener(badc.ChangeName);
			badc.lastNameInput = Kit.Add<InputField>("LastName", naming);
			badc.lastNameInput.onValueChanged.AddListener(badc.ChangeLastName);
			canvas.gameObject.AddComponent<DadNamingController>().dadNameInput = badc.firstNameInput;
			Kit.Button(naming, "BackToEditor", "Back", badc.BackToEditor);
			var save = Kit.Button(naming, "SaveMeDaddy", "Save", null);
			// The persistent call passes the Save button itself as SaveMeDaddy's argument.
			save.onClick.AddCall(badc, "SaveMeDaddy", save);
		}
	}
}
