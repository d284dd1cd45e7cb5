// Scene "MainMenu": the title intro, the title, the main menu with its options panel, dad faces and tips.
using Fungus;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
	/// <summary>
	/// Builds the main menu scene on one canvas: a scrolling background, blinking prompt and tip
	/// labels, seven dad faces, an options panel and the menu buttons. A title object's animator
	/// steps through two intro states to the title screen and main menu. The TitleScreenManager on
	/// that title object supplies the New Game, Gallery, Back and Quit actions and holds the
	/// default selection. Options toggles the ModalMenu, Load activates a load menu, and a Flash
	/// image is set up last.
	/// </summary>
	public static class MainMenu
	{
		public static void Build()
		{
			var canvas = Kit.Basics();
			Kit.Add<Image>("Background", canvas).gameObject.AddComponent<ContinuousMove>().speed = new Vector2(-40, 0);

			var title = Kit.Obj("TitleScreen", canvas, typeof(RectTransform));
			var anim = title.AddComponent<Animator>();
			anim.AddState("TitleScreenIntro", 3f, ("PlayAudioClip", 0.1f));
			anim.AddState("TitleScreenIntroPart2", 3f);
			anim.AddState("TitleScreen");
			anim.AddState("MainMenu");
			// Each intro state has a Next transition and a second one with no condition.
			// TitleScreen leaves only on Next, and Back leads from MainMenu back to TitleScreen.
			anim.AddTransition("TitleScreenIntro", "TitleScreenIntroPart2", "Next");
			anim.AddTransition("TitleScreenIntro", "TitleScreenIntroPart2");
			anim.AddTransition("TitleScreenIntroPart2", "TitleScreen", "Next");
			anim.AddTransition("TitleScreenIntroPart2", "TitleScreen");
			anim.AddTransition("TitleScreen", "MainMenu", "Next");
			anim.AddTransition("MainMenu", "TitleScreen", "Back");
			// Off, so the whoosh source does not start playing by itself when the scene loads.
			Kit.Listen(title.AddComponent<AudioSource>(), "Sounds").playOnAwake = false;
			title.AddComponent<AnimationAudioArray>().clips = new[] { Resources.Load<AudioClip>("Audio/SFX/intro_whoosh_05") };
			var manager = title.AddComponent<TitleScreenManager>();
			manager.dadBGs = new[] { new Material { name = "DadBG" } };

			var press = Kit.Label(canvas, "PressAnyKey", "Press any key");
			press.gameObject.AddComponent<CanvasGroup>();
			press.gameObject.AddComponent<BlinkCanvasGroupAlpha>();
			Kit.Label(canvas, "DadTip", "Welcome to the cul-de-sac").gameObject.AddComponent<DadviceBlink>().blinkRate = 4;

			var faces = Kit.Obj("DadFaces", canvas, typeof(RectTransform)).AddComponent<TitleScreenPortraitsUnlock>();
			var locked = new Material { name = "Locked" };
			// All seven faces share the one Locked material instance.
			Image Face(string dad) { var i = Kit.Add<Image>(dad, faces.transform); i.material = locked; return i; }
			faces.BrianSprite = new[] { Face("Brian") };
			faces.CraigSprite = new[] { Face("Craig") };
			faces.DamienSprite = new[] { Face("Damien") };
			faces.HugoSprite = new[] { Face("Hugo") };
			faces.JosephSprite = new[] { Face("Joseph") };
			faces.MatSprite = new[] { Face("Mat") };
			faces.RobertSprite = new[] { Face("Robert") };

			var options = Kit.Obj("Options", canvas, typeof(RectTransform));
			var optionsAnim = options.AddComponent<Animator>();
			optionsAnim.AddState("Open");
			// Close moves Open to Closing, whose length of 0.25 matches the time given for
			// DeactivateSelf.
			optionsAnim.AddState("Closing", 0.25f, ("DeactivateSelf", 0.25f));
			optionsAnim.AddTransition("Open", "Closing", "Close");
			var modal = options.AddComponent<ModalMenu>();
			modal.anim = optionsAnim;
			options.AddComponent<AudioSource>().playOnAwake = false;
			options.AddComponent<AnimationPlaySound>().soundClip = Resources.Load<AudioClip>("Audio/SFX/intro_whoosh_05");
			var scroll = Kit.Add<ScrollRect>("Scroll", options.transform).transform;
			// The toggle keys Music and Sounds are the same strings passed to Kit.Listen for the
			// menu music and the title's audio source.
			Kit.PrefToggle(scroll, "Music", "Music");
			Kit.PrefToggle(scroll, "Sounds", "Sounds");
			var music = Kit.Listen(Kit.Sound("MenuMusic"), "Music");
			// Both loop and playOnAwake are set true, so the menu music starts when the scene
			// loads and repeats.
			music.loop = music.playOnAwake = true;

			var menu = Kit.Obj("MainMenu", canvas, typeof(RectTransform));
			menu.AddComponent<OptionLooper>();
			var newGame = Kit.Button(menu.transform, "NewGame", "New Game", manager.StartNewGame);
			manager.defaultSelect = newGame.gameObject.AddComponent<SelectOnEnable>();
			Kit.Button(menu.transform, "Options", "Options", modal.ToggleMenu);
			var load = Kit.LoadMenu(canvas).gameObject;
			Kit.Button(menu.transform, "Load", "Load", () => load.SetActive(true));
			Kit.Button(menu.transform, "Gallery", "Gallery", () => manager.GoToScene("Gallery"));
			var back = Kit.Button(menu.transform, "Back", "Back", manager.CloseMainMenu);
			// Back gets a second listener that clears the current UI selection.
			back.onClick.AddListener(back.gameObject.AddComponent<UISelectionHandler>().DeselectAny);
			Kit.Button(menu.transform, "Quit", "Quit", manager.QuitApplication);

			var flash = Kit.Add<Image>("Flash", canvas);
			flash.gameObject.AddComponent<Animator>().AddState("Flash", 0.5f, ("DeactivateSelf", 0.5f));
			flash.gameObject.AddComponent<AnimationEvents>();
		}
	}
}
