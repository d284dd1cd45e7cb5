// Scenes "<Dad>Date<N>": one sample date per dad and number: stage, the dad and "You", say and menu
// dialogs, the pause (save) menu, and a flowchart whose START block plays the date up to a choice.
using System.Linq;
using Fungus;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
	/// <summary>
	/// Builds every numbered date scene for every dad from one method: a water background, an
	/// ambience player, a stage with three positions, the dad as a Character with portraits, facial
	/// expressions, stat particles and a cut-out prefab, a DadsonaPortrait, say and menu dialogs,
	/// the pause menu with save and load, and a flowchart. START sets the dialogs and view, shows
	/// the dad, plays music, changes several stats and saves, then branches to Compliment or Tease.
	/// Both branches end by calling GoToScoreScreen on the scene controller.
	/// </summary>
	public static class DadDate
	{
		public static void Register()
		{
			// If DatesPerDad were 3, each dad would get <dad>Date1 to <dad>Date3. The copy date is
			// needed because a for loop variable is shared by all iterations; capturing n would
			// give every builder its final value, DatesPerDad + 1.
			foreach (var dad in Utils.DAD_NAMES)
				for (int n = 1; n <= Utils.DatesPerDad; n++) { int date = n; Engine.SceneBuilders[dad + "Date" + n] = () => Build(dad, date); }
		}

		/// <summary>
		/// dad is both the scene name's prefix and the prefix of the &lt;dad&gt;BG field names set
		/// below; date only chooses START's first line.
		/// </summary>
		static void Build(string dad, int date)
		{
			// Opened with no block pending (from the command line, as the editor would): block START runs
			// and, with no date under way, LoadIntoScene takes the date from the scene name.
			Kit.OpenAtStart();

			var canvas = Kit.Basics();
			// These two clips are shared: the ambience player, START's PlayMusic, the stat
			// listener and the fast-forward button all use them.
			var music = Resources.Load<AudioClip>("Audio/Music/date_theme");
			var sfx = Resources.Load<AudioClip>("Audio/SFX/intro_whoosh_05");
			var bg = Kit.Obj("Background", null, typeof(MeshRenderer), typeof(WaterAnim), typeof(TonesShaderMediator));
			bg.GetComponent<MeshRenderer>().material = new Material { name = "Water" };
			var tones = Kit.Add<Image>("Tones", canvas);
			tones.material = new Material { name = "Tones" };
			tones.gameObject.AddComponent<TonesShaderMediatorShared>().controlColor1 = true;
			var player = Kit.Obj("Ambience", null, typeof(FungusMusicPlayer), typeof(FungusPlaySoundOnAwake));
			player.GetComponent<FungusMusicPlayer>().musicClip = music;
			player.GetComponent<FungusPlaySoundOnAwake>().clip = sfx;

			var stage = Kit.Obj("Stage").AddComponent<Stage>();
			var stageCanvas = Kit.Add<Canvas>("Canvas", stage.transform).transform;
			// The positions must exist before the flowchart is built, because START's Portrait
			// looks up Right by name while the scene is built.
			foreach (var p in new[] { "Left", "Right", "OSLeft" }) stage.Positions.Add(Kit.Obj(p, stageCanvas, typeof(RectTransform)).GetComponent<RectTransform>());
			var view = Kit.Obj("DateView").AddComponent<View>();
			view.transform.position = new Vector3(0, 1, -10);

			var you = Kit.Obj("You").AddComponent<Character>();
			you.NameText = "You";
			var man = Kit.Obj(dad, null, typeof(AudioSource)).AddComponent<Character>();
			man.NameText = dad;
			// Portraits come from the dad's own resource folder; START asks for "neutral" from
			// this list.
			man.Portraits = Resources.LoadAll<Sprite>("Image/FacialExpressions/" + dad).ToList();
			var faces = man.gameObject.AddComponent<FacialExpressions>();
			faces.stage = stage; faces.mouth1 = new Sprite { name = "mouth1" }; faces.mouth2 = new Sprite { name = "mouth2" }; faces.blank = new Sprite { name = "blank" };
			man.gameObject.AddComponent<DadVoice>();
			var stats = man.gameObject.AddComponent<DadStatListener>();
			stats.DadPoints = DadStat.Support; stats.DaddyPoints = DadStat.Thirsty; stats.MomPoints = DadStat.Sarcasm; stats.MommyPoints = DadStat.DadJoke;
			ParticleSystem Burst(string n) { return Kit.Obj(n, man.transform).AddComponent<ParticleSystem>(); }
			stats.GoodDaddyParticles = Burst("Good"); stats.BadDaddyParticles = Burst("Bad"); stats.ThirstyParticles = Burst("Thirsty"); stats.EggplantParticles = Burst("Eggplant");
			stats.goodSFX = stats.daddySFX = stats.badSFX = sfx;
			var cut = man.gameObject.AddComponent<PortraitCutOut>();
			cut.cutOutPrefab = Engine.Prefab("CutOut", g =>
			{
				g.AddComponent<RectTransform>();
				Kit.Obj("Portrait", g.transform, typeof(RectTransform));
				var frame = g.AddComponent<PortraitCutoutAssetManager>();
				frame.cutoutBG = g.AddComponent<Image>();
				// The field name depends on the dad, so PortraitCutoutAssetManager and
				// NameTextMonitor each need a field named <dad>BG; without one, Kit.Set's search
				// runs past object and throws.
				Kit.Set(frame, dad + "BG", new Material { name = dad + "CutOut" });
			});

			var dadBG = Kit.Add<Image>("DadBG", stageCanvas).gameObject;
			var portrait = Kit.Obj("DadsonaPortrait").AddComponent<DadsonaPortrait>();
			portrait.StageCanvas = stageCanvas; portrait.DadBG = dadBG;
			portrait.hidePostition = new Vector3(-1000, 0, 0); portrait.showPosition = new Vector3(-500, 0, 0); portrait.BGshowPosition = new Vector3(0, 0, 8);
			// The DadParts prefab holds only a body and clothes with one style each.
			portrait.DadPartsRef = Engine.Prefab("DadParts", g =>
			{
				g.AddComponent<RectTransform>();
				var bod = Kit.Add<Image>("bod", g.transform).gameObject.AddComponent<Part>();
				bod.partType = new PartType { name = "bod", material = new Material(), styles = new[] { new PartData { name = "athletic" } } };
				var clothes = Kit.Add<Image>("clothes", g.transform).gameObject.AddComponent<Clothes>();
				clothes.closet = new ClothesCloset { styles = new[] { new ClothesStyle { name = "none" } } };
				clothes.bod = bod;
			});
			portrait.gameObject.AddComponent<customCharSkinController>().skinTone0 = new Material { name = "Skin" };

			var say = Kit.Add<SayDialog>("SayDialog", canvas);
			var nameBox = Kit.Obj("NameBox", say.transform, typeof(RectTransform));
			say.nameText = Kit.Label(nameBox.transform, "NameText", "");
			say.storyText = Kit.Label(say.transform, "StoryText", "");
			var shadow = say.gameObject.AddComponent<MatchText>();
			shadow.sourceText = say.nameText; shadow.destinationText = Kit.Label(nameBox.transform, "NameShadow", "");
			var monitor = say.gameObject.AddComponent<NameTextMonitor>();
			say.gameObject.AddComponent<Animator>().AddState("Idle");
			Kit.Set(monitor, "nameText", say.nameText);
			Kit.Set(monitor, "nameTextWrapper", nameBox.GetComponent<RectTransform>());
			monitor.dialogBG = say.gameObject.AddComponent<Image>();
			monitor.nameBG = nameBox.AddComponent<Image>();
			monitor.defaultDialogBG = new Material { name = "Dialog" }; monitor.narratorDialogBG = new Material { name = "Narrator" }; monitor.defaultNameBG = new Material { name = "Name" };
			Kit.Set(monitor, dad + "BG", new Material { name = dad + "Name" });
			var falseParent = nameBox.AddComponent<FalseParent>();
			// The shadow name follows NameBox's position, while IgnoreParentRotation is given the
			// story text's rect.
			falseParent.parent = nameBox.GetComponent<RectTransform>(); falseParent.child = shadow.destinationText.rectTransform; falseParent.matchPosition = true;
			nameBox.AddComponent<IgnoreParentRotation>().rect = say.storyText.rectTransform;
			var scaler = say.gameObject.AddComponent<SayDialogScaler>();
			Kit.Set(scaler, "dialogText", say.storyText);

			var ff = Kit.Button(say.transform, "FastForward", "Fast forward", null).gameObject.AddComponent<FastForwardButton>();
			// inner is the Image that Kit.Button already put on the button.
			ff.GetComponent<Button>().onClick.AddListener(() => ff.FastForward(true));
			ff.inner = ff.GetComponent<Image>(); ff.border = Kit.Add<Image>("Border", ff.transform);
			ff.defaultMaterial = new Material { name = "FF" }; ff.downMaterial = new Material { name = "FFDown" }; ff.shadowMaterial = new Material { name = "FFShadow" };
			// The hum is paused while the Sounds pref is off, the same pref that the pause menu's
			// Sounds toggle stores.
			Kit.Set(ff, "hum", Kit.Listen(Kit.Sound("Hum", ff.transform), "Sounds")); Kit.Set(ff, "sfx", Kit.Sound("Sfx", ff.transform));
			Kit.Set(ff, "startSound", sfx); Kit.Set(ff, "stopSound", sfx); Kit.Set(ff, "disabledSound", sfx);
			Kit.Set(ff, "effectAnim", Kit.Add<Animator>("Effect", ff.transform));

			var menu = Kit.Add<MenuDialog>("MenuDialog", canvas);
			Kit.Set(menu.gameObject.AddComponent<MenuDialogScaler>(), "layoutGroup", menu.gameObject.AddComponent<VerticalLayoutGroup>());

			// The pause menu: Pause opens it; Save, the load menu, rewind and restart, back to the title.
			var pause = Kit.Obj("SaveMenu", canvas, typeof(RectTransform), typeof(AudioSource)).AddComponent<SaveMenuController>();
			var pauseAnim = pause.gameObject.AddComponent<Animator>();
			pauseAnim.AddState("Closed"); pauseAnim.AddState("Open");
			pauseAnim.AddTransition("Closed", "Open", "Open=true"); pauseAnim.AddTransition("Open", "Closed", "Open=false");
			// The pause controller's fields are private, so each is set by reflection; the Title
			// button is not stored, only wired to PromptGoToTitle.
			Kit.Set(pause, "menuAnimator", pauseAnim);
			Kit.Set(pause, "saveMenuGroup", pause.gameObject.AddComponent<CanvasGroup>());
			Kit.Set(pause, "saveButton", Kit.Button(pause.transform, "Save", "Save", pause.Save));
			Kit.Set(pause, "loadButton", Kit.Button(pause.transform, "Load", "Load", pause.Load));
			Kit.Set(pause, "rewindButton", Kit.Button(pause.transform, "Rewind", "Rewind", pause.Rewind));
			Kit.Set(pause, "forwardButton", Kit.Button(pause.transform, "Forward", "Forward", pause.FastForward));
			Kit.Set(pause, "restartButton", Kit.Button(pause.transform, "Restart", "Restart", pause.Restart));
			Kit.Button(pause.transform, "Title", "Title", pause.PromptGoToTitle);
			Kit.PrefToggle(pause.transform, "Music", "Music");
			Kit.PrefToggle(pause.transform, "Sounds", "Sounds");
			var prompt = Kit.Obj("TitlePrompt", pause.transform, typeof(RectTransform));
			// Yes loads MainMenu through the controller; No only hides the prompt, which starts
			// inactive.
			Kit.Button(prompt.transform, "Yes", "Yes", () => pause.GoToScene("MainMenu"));
			Kit.Button(prompt.transform, "No", "No", () => prompt.SetActive(false));
			prompt.SetActive(false);
			Kit.Set(pause, "titlePrompt", prompt);
			var saving = Kit.Label(pause.transform, "SavingIndicator", "Saving...").gameObject;
			// The indicator starts inactive; its Show state names DeactivateSelf at one second.
			saving.AddComponent<Animator>().AddState("Show", 1f, ("DeactivateSelf", 1f));
			saving.AddComponent<AnimationEvents>();
			saving.SetActive(false);
			Kit.Set(pause, "savingIndicator", saving);
			var debug = Kit.Add<ScrollRect>("Debug", pause.transform);
			debug.enabled = false;
			Kit.Set(pause, "debugView", debug);
			Kit.Set(pause, "loadMenuGroup", Kit.LoadMenu(pause.transform));
			var loadTest = Kit.Add<Image>("LoadThumbTest", pause.transform).gameObject.AddComponent<LoadTestController>();
			loadTest.portrait = portrait;
			// One button per LoadTestController method, each calling the method of the same name.
			foreach (var m in new[] { "SaveGameState", "GameLoaded", "BeginPlaying" }) Kit.Button(loadTest.transform, m, m, null).onClick.AddCall(loadTest, m);

			var fc = Kit.Obj("Flowchart").AddComponent<Flowchart>();
			var start = Kit.NewBlock(fc, "START");
			// SetSayDialog and SetMenuDialog come first so that the Say and Menu commands after
			// them use these dialogs.
			start.Add<SetSayDialog>().sayDialog = say;
			start.Add<SetMenuDialog>().menuDialog = menu;
			start.Add<MoveToView>().targetView = view;
			var show = start.Add<Portrait>();
			// The neutral portrait is taken from the portraits loaded above when the scene is
			// built.
			show.stage = stage; show.character = man; show.portrait = man.GetPortrait("neutral"); show.toPosition = stage.GetPosition("Right"); show.facing = FacingDirection.Left;
			start.Add<PlayMusic>().musicClip = music;
			var minMax = start.Add<AddDadMinMax>(); minMax.name = dad; minMax.minPoints = 5; minMax.maxPoints = 20;
			// Date 1 greets; any later date says "Back again, neighbor?".
			Kit.Say(start, man, date == 1 ? "Hey there, neighbor. Glad you could make it." : "Back again, neighbor?");
			var face = start.Add<ExpressionChange>(); face.character = dad; face.expression = "smile";
			Kit.Say(start, you, "Wouldn't miss it.");
			start.Add<AddDad>().name = dad;
			start.Add<AddDaddy>().name = dad;
			var bad = start.Add<AddBad>(); bad.name = dad; bad.points = 2;
			start.Add<EmitDadStat>().stat = "Support";
			// The save point falls after START's stat changes and before the two menu options.
			start.Add<GameSavePoint>();
			var nice = Kit.NewBlock(fc, "Compliment");
			var rude = Kit.NewBlock(fc, "Tease");
			var m1 = start.Add<Menu>(); m1.text = "Nice shirt."; m1.targetBlock = nice;
			var m2 = start.Add<Menu>(); m2.text = "Is that a dad joke?"; m2.targetBlock = rude;
			// Compliment scales the cut-out up from zero and moves it to (100, 50, 0); the later
			// SetCutOut sets only the name, leaving its other fields at their defaults.
			var cutIn = nice.Add<SetCutOut>(); cutIn.characterName = dad; cutIn.active = true; cutIn.AnimateScale = true; cutIn.ScaleStart = Vector3.zero;
			var cutMove = nice.Add<SetCutOutAnim>(); cutMove.characterName = dad; cutMove.Move = true; cutMove.PositionTo = new Vector3(100, 50, 0);
			nice.Add<AddNad>().name = dad;
			Kit.Say(nice, man, "Why thank you!");
			// A narrator line with no character that does not wait for a click.
			var narration = nice.Add<Say>(); narration.storyText = "He beams."; narration.waitForClick = false;
			nice.Add<SetCutOut>().characterName = dad;
			var smirk = rude.Add<ExpressionChange>(); smirk.character = "You"; smirk.expression = "smirk";
			var baddy = rude.Add<AddBaddy>(); baddy.name = dad; baddy.points = 3;
			rude.Add<CheckStanding>();
			Kit.Say(rude, man, "Hey, now.");

			var controller = Kit.Obj("SceneController").AddComponent<SceneController>();
			controller.flowchart = fc; controller.DadsonaPortrait = portrait;
			// The controller must exist before these calls because CallMethod targets its
			// GameObject; added last, GoToScoreScreen ends both branches.
			Kit.Call(nice, controller, "GoToScoreScreen");
			Kit.Call(rude, controller, "GoToScoreScreen");
		}
	}
}
