// The levels, as the Unity scenes would hold them: the objects the scripts find, point at or need, with no art.
// Panels, pop-ups, pickups and effects are prefabs under an inactive holder; buttons are named after what they post.
using System.Linq;
using UnityEngine;

public static class Levels
{
	/// <summary>
	/// Each name maps to a builder that Engine runs at the end of the frame in which
	/// Application.LoadLevel named it. The insertion order gives the index passed to
	/// OnLevelWasLoaded. The key "scene" must match the levelName that Loading is given further
	/// down.
	/// </summary>
	public static void Register()
	{
		Engine.Levels["Splash"] = Splash;
		Engine.Levels["MainMenu"] = MainMenu;
		Engine.Levels["Loading"] = Loading;
		Engine.Levels["scene"] = Scene;
	}

	/// <summary>
	/// Builders run while Engine defers all life-cycle calls, so Awake and OnEnable come only after
	/// the whole level is built. A child attached here keeps its world position. An object starts
	/// active, so passing active as false is the only case that changes anything.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Returns the UILocalize, not the label it sits on. Callers that need the text reach the label
	/// through GetComponent&lt;UILabel&gt; on the same object.
	/// </summary>
	static UILocalize Localized(string name, GameObject parent, string key)
	{
		UILocalize localize = Label(name, parent).gameObject.AddComponent<UILocalize>();
		localize.key = key;
		return localize;
	}

	/// <summary>
	/// Receiver and function stay null for the sliders that scripts only read.
	/// </summary>
	static UISlider Slider(string name, GameObject parent, GameObject receiver = null, string function = null)
	{
		UISlider slider = Obj(name, parent).AddComponent<UISlider>();
		slider.eventReceiver = receiver;
		slider.functionName = function;
		return slider;
	}

	/// <summary>A button that posts the notifications it is named after, or the ones given.</summary>
	static GameObject Button(string name, GameObject parent, params string[] posts)
	{
		GameObject button = Obj(name, parent);
		foreach (string post in posts.Length > 0 ? posts : new[] { name })
			button.AddComponent<SendMessageInClick>().functionName = post;
		return button;
	}

	/// <summary>
	/// Each button name is both the child's name and the notification it posts.
	/// </summary>
	static GameObject Panel(string name, GameObject parent, params string[] buttons)
	{
		GameObject panel = Obj(name, parent);
		foreach (string button in buttons) Button(button, panel);
		return panel;
	}

	/// <summary>
	/// The tween is a child of its own receiver, and both alpha and from start at the from value.
	/// Fades that a script shows later are made inactive. Fades left active, which fade from 1 to
	/// 0, run as soon as the level wakes.
	/// </summary>
	static TweenAlpha Fade(string name, GameObject receiver, string callWhenFinished, float from, float to, bool active = true)
	{
		TweenAlpha tween = Obj(name, receiver, active).AddComponent<TweenAlpha>();
		tween.from = tween.alpha = from;
		tween.to = to;
		tween.eventReceiver = receiver;
		tween.callWhenFinished = callWhenFinished;
		return tween;
	}

	static GameObject Camera()
	{
		// Tagged MainCamera, the tag Unity's Camera.main looks up.
		GameObject camera = Obj("Main Camera", null, true, "MainCamera");
		camera.AddComponent<Camera>();
		return camera;
	}

	/// <summary>The sound manager lives from the first level on, so that its volumes carry into the game.</summary>
	static GameObject Sound()
	{
		// FindObjectOfType sees only active objects. The manager made by an earlier level is found
		// here because its root is kept and EndOfFrame does not destroy kept roots. Splash creates
		// it, and MainMenu and Scene reuse the same one with its volumes.
		SoundManager found = Object.FindObjectOfType(typeof(SoundManager)) as SoundManager;
		// A destroyed manager converts to false and is rebuilt.
		if (found) return found.gameObject;
		GameObject go = Obj("SoundManager");
		Object.DontDestroyOnLoad(go);
		foreach (string source in new[] { "backgroundMusic", "soundFX1", "fanMusic" })
			Obj(source, go).AddComponent<AudioSource>();
		SoundManager sound = go.AddComponent<SoundManager>();
		sound.gameBackgroundMusic = new AudioClip("gameBackgroundMusic");
		sound.fanSoundMusic = new AudioClip("fanSoundMusic");
		sound.planeLaunchSoundFX = new AudioClip("planeLaunchSoundFX");
		sound.explsionSoundFX = new AudioClip("explsionSoundFX");
		sound.pickupSoundFX = new AudioClip("pickupSoundFX");
		return go;
	}

	static void Splash()
	{
		Camera();
		Sound();
		GameObject root = Obj("Splash");
		SplashScreenNGUI splash = root.AddComponent<SplashScreenNGUI>();
		// The logo's fade calls setSplashState on the root when it finishes. All three fades start
		// hidden until the splash script shows them.
		splash.SplashScreen = Fade("logo", root, "setSplashState", 0, 1, false).gameObject;
		splash.title = Fade("title", root, null, 0, 1, false);
		splash.content = Fade("content", root, null, 0, 1, false);
	}

	static void MainMenu()
	{
		GameObject camera = Camera();
		camera.AddComponent<FadingInOut>().isDestroy = true;
		GameObject sound = Sound();
		GameObject root = Obj("UI Root");
		// Tagged GUI_Anchor so that scripts can find it with FindGameObjectWithTag.
		GameObject anchor = Obj("Anchor", root, true, "GUI_Anchor");
		MenuGui menu = root.AddComponent<MenuGui>();
		// Each menu button carries a GotoNewState whose newState is its own name. The array keeps
		// the order Play, Option, About, Exit.
		menu.MenuButtons = new[] { "Play", "Option", "About", "Exit" }.Select(name =>
		{
			GameObject button = Obj(name, anchor);
			button.AddComponent<GotoNewState>().newState = name;
			return button;
		}).ToArray();
		Obj("planet", anchor).AddComponent<RotatePlanet>();
		menu.fadeIn = Fade("fadeIn", root, "FadeInFinish", 0, 1, false).gameObject;
		menu.fadeOut = Fade("fadeOut", root, "FadeOutFinish", 1, 0).gameObject;

		// The holder is inactive, so the panels under it never wake. Their own active flags stay
		// true, and CloneTree copies that flag to a root of its own. So a panel made with
		// Instantiate comes up active, and fields that point into it, such as those of About and
		// Credits, point at the clone's parts.
		GameObject prefabs = Obj("Prefabs", null, false);
		GameObject about = Panel("AboutPanel", prefabs, "altator", "MainMenu");
		About version = about.AddComponent<About>();
		version.version = "1.0";
		version.versionValue = Label("version", about);
		about.AddComponent<Credits>().credits = Label("credits", about, "Credits");
		menu.about = about;

		GameObject option = Panel("OptionPanel", prefabs, "MainMenu");
		GameOption options = option.AddComponent<GameOption>();
		// The language buttons keep the order English, Russian, Ukrainian in GameOption.buttons.
		options.buttons = new[] { "English", "Russian", "Ukrainian" }.Select(name => Button(name, option).AddComponent<UIButtonOffset>()).ToArray();
		options.resetBtn = Button("ResetUpgrades", option).AddComponent<UIButtonOffset>();
		options.upgradeLabel = Localized("upgrades", option, "Reset upgrades");
		// The sound manager object is named as receiver and function, so the volume sliders reach
		// it even from a cloned OptionPanel. The manager lives outside the clone and is not
		// remapped.
		Slider("soundSlider", option, sound, "OnSoundSliderChange");
		Slider("musicSlider", option, sound, "OnMusicSliderChange");
		menu.option = option;

		menu.play = PlayPanel(prefabs);
		menu.exit = Panel("ExitPanel", prefabs, "QuitGame", "MainMenu");

		menu.resetUpgrades = Panel("ResetUpgradesPopup", prefabs, "confirmResetUpgrades", "noConfirmResetUpgrades");
		menu.resetUpgrades.AddComponent<ResetUpgradeMenu>();
		// A popup whose only button closes it. The SendRequest button added next posts both
		// SendRequest and RemoveConfirm on one click.
		menu.redeemMessage = Panel("RedeemPopup", prefabs, "RemoveConfirm");
		Button("SendRequest", menu.redeemMessage, "SendRequest", "RemoveConfirm");
		RedeemMessage redeem = menu.redeemMessage.AddComponent<RedeemMessage>();
		// The key text is kept exactly as given, placeholders included. msgValue is the label on
		// the same object.
		redeem.msg = Localized("message", menu.redeemMessage, "Redeem % for the number %?");
		redeem.msgValue = redeem.msg.GetComponent<UILabel>();

		menu.successMessage = Obj("SuccessPopup", prefabs);
		SuccessMenu success = menu.successMessage.AddComponent<SuccessMenu>();
		// Two-step popup: menu_1's button posts GotoMenu2, and menu_2 starts hidden. The Error01
		// popup below has the same shape.
		success.menu_1 = Panel("menu_1", menu.successMessage, "GotoMenu2");
		success.menu_2 = Panel("menu_2", menu.successMessage, "Meloring", "RemoveConfirm");
		success.menu_2.SetActive(false);
		menu.error01Message = Obj("Error01Popup", prefabs);
		Error01Menu error01 = menu.error01Message.AddComponent<Error01Menu>();
		error01.menu_1 = Panel("menu_1", menu.error01Message, "GotoMenu2");
		error01.menu_2 = Panel("menu_2", menu.error01Message, "SubscribeLife", "RemoveConfirm");
		error01.menu_2.SetActive(false);
		menu.error02Message = Panel("Error02Popup", prefabs, "RemoveConfirm");
		menu.error02Message.AddComponent<Error02Menu>();
		menu.error03Message = Panel("Error03Popup", prefabs, "RemoveConfirm");
		Error03Menu error03 = menu.error03Message.AddComponent<Error03Menu>();
		error03.msg = Localized("message", menu.error03Message, "Available in %s days");
		error03.msgValue = error03.msg.GetComponent<UILabel>();
	}

	static GameObject PlayPanel(GameObject prefabs)
	{
		GameObject panel = Obj("PlayPanel", prefabs);
		PlayMenu play = panel.AddComponent<PlayMenu>();
		play.sharedMenu = Obj("sharedMenu", panel);
		play.pickupWhite = Label("pickupWhite", play.sharedMenu);
		play.pickupBrown = Label("pickupBrown", play.sharedMenu);
		Button("BaseMenu", play.sharedMenu);

		play.baseMenu = Panel("baseMenu", panel, "ShowAlert", "FadeInStart");
		// The button object also carries the label and localizer; the UILocalize is what is
		// stored. A second button with the same name sits in the hidden upgradeMenu.
		// GameObject.Find returns the first active object in creation order, so a lookup by that
		// name reaches this one while upgradeMenu is hidden.
		play.upgradeBtn = Button("UpgradeMenu", play.baseMenu).AddComponent<UILabel>().gameObject.AddComponent<UILocalize>();
		play.tutorialBtn = Button("UpdateTutorialBtn", play.baseMenu).transform;
		Obj("right", play.tutorialBtn.gameObject);

		// Each name is also the notification posted, so upgrades are raised and lowered through
		// six separate buttons.
		play.upgradeMenu = Panel("upgradeMenu", panel, "increaseEfficiency", "decreaseEfficiency", "increaseChance", "decreaseChance", "increaseDuration", "decreaseDuration");
		play.upgradeMenu.SetActive(false);
		play.upgradeBtn2 = Button("UpgradeMenu", play.upgradeMenu).AddComponent<UILabel>().gameObject.AddComponent<UILocalize>();
		UpgradeMenu upgrade = play.upgradeMenu.AddComponent<UpgradeMenu>();
		upgrade.pickups1 = Button("PickUps1", play.upgradeMenu);
		upgrade.pickups2 = Button("PickUps2", play.upgradeMenu);
		// pickups2 is the only button given a local offset, 100 on x.
		upgrade.pickups2.transform.localPosition = new Vector3(100, 0, 0);
		upgrade.arrows = Obj("arrows", play.upgradeMenu);
		upgrade.pickupWhite = Label("pickupWhite", play.upgradeMenu);
		upgrade.pickupBrown = Label("pickupBrown", play.upgradeMenu);
		// Each gauge holds a Red and a Green filled sprite, whose fillAmount the host's Show
		// prints.
		upgrade.engineEfficiencyGuage = Gauge("engineEfficiency", play.upgradeMenu);
		upgrade.chancePowerUpsGuage = Gauge("chancePowerUps", play.upgradeMenu);
		upgrade.durationPowerups = Gauge("durationPowerUps", play.upgradeMenu);

		play.redeemMenu = Panel("redeemMenu", panel, "BaseMenu");
		play.redeemMenu.SetActive(false);
		RedeemProducts redeem = play.redeemMenu.AddComponent<RedeemProducts>();
		redeem.pickupWhite = Label("pickupWhite", play.redeemMenu);
		redeem.pickupBrown = Label("pickupBrown", play.redeemMenu);
		// Six products, i from 1 to 6, named 0001 to 0006 and posting GetProduct0001 to
		// GetProduct0006. The type is SMS for 1 to 3 and MB for 4 to 6. The value is picked by (i
		// - 1) % 3, so i = 5 gives index 1 and "25". Each product also gets five empty children,
		// value0 to value4.
		redeem.products = Enumerable.Range(1, 6).Select(i =>
		{
			GameObject product = Button("000" + i, play.redeemMenu, "GetProduct000" + i);
			Label("type", product, i <= 3 ? "SMS" : "MB");
			Label("value", product, new[] { "10", "25", "50" }[(i - 1) % 3]);
			for (int n = 0; n < 5; n++) Obj("value" + n, product);
			return product.transform;
		}).ToArray();

		play.alertMenu = Panel("alertMenu", panel, "GoToRedeemMenu", "BaseMenu");
		play.alertMenu.SetActive(false);
		// The placeholder shows until the host's type command writes into it. The host finds it by
		// name, so alertMenu must be showing for that to work.
		play.currentPhoneNumber = Label("phoneNumber", play.alertMenu, "----");
		play.currentPhoneNumberLabel = Label("operators", play.alertMenu);
		return panel;
	}

	static Transform Gauge(string name, GameObject parent)
	{
		GameObject gauge = Obj(name, parent);
		Obj("Red", gauge).AddComponent<UIFilledSprite>();
		Obj("Green", gauge).AddComponent<UIFilledSprite>();
		return gauge.transform;
	}

	static void Loading()
	{
		Camera();
		GameObject root = Obj("Loading");
		Loading loading = root.AddComponent<Loading>();
		// Must equal the key registered for the game level in Register, or EndOfFrame finds no
		// builder.
		loading.levelName = "scene";
		// Made active, so this fade-out starts when the level wakes. The loading level builds no
		// sound manager; it keeps the one from earlier levels.
		loading.fadeOut = Fade("fadeOut", root, "FadeOutFinish", 1, 0).gameObject;
	}

	static void Scene()
	{
		GameObject camera = Camera();
		Sound();
		GameObject root = Obj("UI Root");
		GameObject anchor = Obj("Anchor", root, true, "GUI_Anchor");
		GameGui gui = root.AddComponent<GameGui>();
		// The blur is added to the camera itself, and GameGui holds only the component.
		gui.cameraBlur = camera.AddComponent<BlurEffect>();
		gui.fadeOut = Fade("fadeOut", root, "FadeOutFinish", 1, 0).gameObject;
		GameObject pause = Obj("pauseBtn", anchor, true, "pauseBtn");
		pause.AddComponent<UIButtonOffset>();
		Button("GamePause", pause);
		Label("meterValue", anchor);
		// These sliders have no receiver; scripts set and read their values.
		foreach (string slider in new[] { "powerup1", "powerup2", "powerup3", "guage", "pickups1", "pickups2" }) Slider(slider, anchor);
		Label("NumWhite", anchor, "0");
		Label("NumBrown", anchor, "0");

		// End-of-run and tutorial objects start hidden inside the active anchor, so showing one
		// needs only SetActive(true).
		gui.Darklayer = Obj("Darklayer", anchor, false);
		gui.BKEnd = Obj("BKEnd", anchor, false);
		gui.PickUpsEndPanel = Obj("PickUpsEndPanel", anchor, false);
		gui.WhiteEndValue = Label("WhiteEndValue", gui.PickUpsEndPanel);
		gui.BrownEndValue = Label("BrownEndValue", gui.PickUpsEndPanel);
		gui.DistanceEndPanel = Obj("DistanceEndPanel", anchor, false);
		gui.DistanceSlider = Slider("DistanceSlider", gui.DistanceEndPanel);
		gui.minMeter = Label("minMeter", gui.DistanceEndPanel);
		gui.maxMeter = Label("maxMeter", gui.DistanceEndPanel);
		gui.restartPanel = Panel("restartPanel", anchor, "GameRestart", "gotoMainMenu");
		gui.restartPanel.SetActive(false);
		gui.tutorialLayer = Panel("tutorialLayer", anchor, "GameResume");
		gui.tutorialLayer.SetActive(false);
		gui.PauseTutorial = Panel("PauseTutorial", anchor, "ResumeTutorial");
		gui.PauseTutorial.SetActive(false);

		GameObject prefabs = Obj("Prefabs", null, false);
		gui.pausePanel = Panel("PausePanel", prefabs, "GameUnpause", "GameRestart", "gotoMainMenu");
		// Lives inside the pause panel prefab but targets PauseTutorial under the live anchor.
		// That object is outside any clone, so the reference is kept as it is.
		EnableOnClick tutorial = Obj("Tutorial", gui.pausePanel).AddComponent<EnableOnClick>();
		tutorial.target = gui.PauseTutorial;
		tutorial.enableForEver = true;
		gui.endPanel = Obj("EndPanel", prefabs);
		GameObject gameOver = Obj("gameOver", gui.endPanel, false);
		// When EndPanel is instantiated, Clone remaps waiter's panel to the cloned gameOver, not
		// the original under the inactive holder.
		Obj("waiter", gui.endPanel).AddComponent<waitSeconds>().panel = gameOver;

		// A root object outside the prefab holder, so it wakes with the level.
		GameObject plane = Obj("Plane");
		plane.transform.position = new Vector3(-0.6554792f, 0.6898073f, 9.760378f);
		PlaneMovement movement = plane.AddComponent<PlaneMovement>();
		// Engine simulates every active Rigidbody2D once per fixed step of 0.02 s.
		plane.AddComponent<Rigidbody2D>();
		// The host's hit command checks this collider's enabled flag before delivering any
		// trigger.
		movement.Collide = plane.AddComponent<Collider2D>();
		GameObject body = Obj("body", plane);
		body.AddComponent<Animator>();
		// The same Material instance is both the body renderer's material and movement.Normal.
		// Blink and Transparent are only held in fields.
		movement.Normal = body.AddComponent<Renderer>().material = new Material("Normal");
		movement.Blink = new Material("Blink");
		movement.TransparentMaterial = new Material("Transparent");
		movement.Plane = body.transform;
		GameObject helix = Obj("helix", plane);
		movement.HelixPlane = helix.transform;
		// Only helix0 starts active; the other two frames are hidden.
		movement.Helix = new[] { Obj("helix0", helix), Obj("helix1", helix, false), Obj("helix2", helix, false) };
		movement.planeEffect = Obj("planeEffect", plane, false);
		movement.planeEffect.AddComponent<planeEffect>();
		movement.tutorialLayer = gui.tutorialLayer;
		movement.Heart = Obj("Heart", anchor);
		movement.Up = Obj("Up", plane).transform;
		movement.Down = Obj("Down", plane).transform;
		movement.fire = Obj("fire", prefabs);
		// Pickups keep their tags on clones, because CloneTree copies the tag.
		movement.whitePickUp = Obj("whitePickUp", prefabs, true, "PickUpWhite");
		movement.brownPickUp = Obj("brownPickUp", prefabs, true, "PickUpBrown");
		movement._magnetEffect = Obj("magnetEffect", prefabs);
		movement._hideEffect = Obj("hideEffect", prefabs);
		movement._2xEffect = Obj("2xEffect", prefabs);
		movement._powerEffect = Obj("powerEffect", prefabs);
	}
}
