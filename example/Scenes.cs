/*
 * Builds the game's two scenes in code and registers them as "splash" and "main" for
 * Engine.loadScene to call. Small helpers create named objects, optionally parented and inactive,
 * and give each one a component. main then fills each controller's public fields with the objects,
 * sprites, clips and button listeners that it uses. Objects that must start hidden are made
 * inactive, either when created or at the end of their section. Templates passed through
 * Engine.prefab are taken out of the scene, so they get no lifecycle calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the two scenes the scripts load by name, setting the fields a Unity
/// scene would. Art and sounds are blank placeholders named after their field.
/// </summary>
public static class Scenes
{
	public static void register()
	{
		Engine.registerScene("splash", splash);
		Engine.registerScene("main", main);
	}

	static GameObject make(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		// Passing false keeps the child's local position and scale as they are, rather than
		// adjusting them to hold a world position.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		// Deactivating here sends no messages, because Engine.loadScene sets its building flag
		// around the builder. The wake-up after the build skips inactive objects, so their scripts
		// first get Awake when they are activated.
		go.SetActive(active);
		return go;
	}

	static T add<T>(string name, GameObject parent) where T : Component, new()
	{
		// Each component gets its own object, named for it, so Program.find can reach it by that
		// name.
		return make(name, parent).AddComponent<T>();
	}

	static Button button(string name, GameObject parent, Action onClick)
	{
		Button b = add<Button>(name, parent);
		b.onClick.AddListener(onClick);
		return b;
	}

	static Text text(string name, GameObject parent, string value)
	{
		Text t = add<Text>(name, parent);
		t.text = value;
		return t;
	}

	static Image image(string name, GameObject parent)
	{
		return add<Image>(name, parent);
	}

	static Sprite sprite(string name)
	{
		return new Sprite { name = name };
	}

	static AudioClip clip(string name)
	{
		return new AudioClip { name = name };
	}

	static void splash()
	{
		SplashScreen screen = add<SplashScreen>("splash", null);
		// The emulator alert starts hidden under the splash object, with its text as a child.
		screen._emulatorAlerts = make("emulatorAlert", screen.gameObject, false);
		text("emulatorText", screen._emulatorAlerts, "The game does not run on an emulator");
	}

	static void main()
	{
		// Most of the interface hangs under this root. The analytics, applovin, screenshot, ads
		// and audio objects are separate roots.
		GameObject canvas = make("canvas", null);
		canvas.AddComponent<Rebuilder>();
		add<Analytics>("analytics", null);
		add<ApplovinKey>("applovin", null);
		add<Screenshot>("screenshot", null);

		GameObject ads = make("ads", null);
		// When an AdsController already exists from an earlier load, this one's Awake destroys the
		// new component and leaves the empty ads object.
		ads.AddComponent<AdsController>();

		AudioManager audio = add<AudioManager>("audio", null);
		audio.gameObject.AddComponent<AudioSource>();
		audio.gameObject.AddComponent<AudioSource>();
		audio.eggClickNormal = clip("eggClickNormal");
		audio.eggClickBoost = clip("eggClickBoost");
		audio.eggCrashPiece = clip("eggCrashPiece");
		audio.eggCrashFinal = clip("eggCrashFinal");
		audio.startBoost = clip("startBoost");
		audio.showVideoOffer = clip("showVideoOffer");
		audio.taskComplete = clip("taskComplete");
		audio.gotPrize = clip("gotPrize");

		RootController root = add<RootController>("root", canvas);
		// The tutorial and first-screen objects are made as roots and then removed from the scene,
		// so only RootController's references keep them. Their texts and the close button still
		// become their children, because make parents by object.
		root.Tutorial = Engine.prefab(make("tutorial", null));
		text("tutorialText", root.Tutorial, "Tap the egg to break it!");
		root.FirstScreen = Engine.prefab(make("firstScreen", null));
		FirstScreen first = root.FirstScreen.AddComponent<FirstScreen>();
		text("firstScreenText", root.FirstScreen, "Break the egg and get a gift card!");
		button("closeFirstScreen", root.FirstScreen, first.close);

		CounterController counter = add<CounterController>("counter", canvas);
		counter.numberSprites = new Sprite[20];
		// Two sprites per digit: index i names digit i / 2, with even indices Top and odd ones
		// Bottom. So i = 7 gives "digit3Bottom" and i = 8 gives "digit4Top".
		for (int i = 0; i < 20; i++) counter.numberSprites[i] = sprite("digit" + i / 2 + (i % 2 == 0 ? "Top" : "Bottom"));
		// Seven items, as many as the digits of Account.maxValue (1000000). Each item gets four
		// images and a link back to its counter.
		counter.items = new CounterItem[7];
		for (int i = 0; i < counter.items.Length; i++)
		{
			CounterItem item = add<CounterItem>("counterItem" + i, counter.gameObject);
			item._counterController = counter;
			item.topStatic = image("topStatic", item.gameObject);
			item.bottomStatic = image("bottomStatic", item.gameObject);
			item.topScalable = image("topScalable", item.gameObject);
			item.bottomScalable = image("bottomScalable", item.gameObject);
			counter.items[i] = item;
		}

		MultiplierController multiplier = add<MultiplierController>("multiplier", canvas);
		multiplier._eggX2Label = add<Animation>("x2", multiplier.gameObject);

		NuberSpawner spawner = add<NuberSpawner>("numbers", canvas);
		// The spawner keeps the template's DeductNumberItem rather than its object. The template's
		// Text goes into the item's number field, and an Animation sits beside it.
		spawner.prefab = Engine.prefab(make("number", null)).AddComponent<DeductNumberItem>();
		spawner.prefab.number = spawner.prefab.gameObject.AddComponent<Text>();
		spawner.prefab.gameObject.AddComponent<Animation>();

		EggController egg = add<EggController>("egg", canvas);
		egg.gameObject.AddComponent<Animator>();
		egg._counterController = counter;
		egg._multiplierController = multiplier;
		egg.numberSpawner = spawner;
		egg._crashCounts = new int[] { 999990, 800000, 600000, 400000, 200000 };
		// Sizing the pieces from _crashCounts keeps the two arrays the same length, so piece i
		// pairs with _crashCounts[i].
		egg._eggPieses = new Image[egg._crashCounts.Length];
		for (int i = 0; i < egg._eggPieses.Length; i++)
		{
			egg._eggPieses[i] = image("piece" + i, egg.gameObject);
			egg._eggPieses[i].sprite = sprite("piece" + i);
			// With gravityScale 0, gravity does not pull the pieces, so they stay in place at
			// first.
			egg._eggPieses[i].gameObject.AddComponent<Rigidbody2D>().gravityScale = 0f;
			egg._eggPieses[i].gameObject.AddComponent<EggPies>();
		}

		CardRandomizer card = add<CardRandomizer>("card", canvas);
		card._eggCard = image("eggCard", card.gameObject);
		card._animCard = image("animCard", card.gameObject);
		card._card_25 = sprite("card_25");
		card._card_50 = sprite("card_50");
		card._card_100 = sprite("card_100");

		BottomPanelController panel = add<BottomPanelController>("bottomPanel", canvas);
		panel.eggController = egg;
		// The boost button sits under the bottom panel and calls the panel's runVideoMultiplier.
		// It is stored on MultiplierController, and its label is a child of the button.
		multiplier._buttonVideo = button("boost", panel.gameObject, panel.runVideoMultiplier);
		multiplier._buttonText = text("boostText", multiplier._buttonVideo.gameObject, "Boost\nClicks");
		button("super", panel.gameObject, panel.runSuperOfferwall);
		button("cool", panel.gameObject, panel.runCoolOfferwall);
		button("mega", panel.gameObject, panel.runMegaOfferwall);
		button("best", panel.gameObject, panel.runBestOffers);
		button("top", panel.gameObject, panel.runTopOffers);
		button("amazing", panel.gameObject, panel.runAmazingOffers);
		button("perfect", panel.gameObject, panel.runPerfectOffers);

		SocialController social = add<SocialController>("social", canvas);
		social._eggController = egg;
		social.rateUsButton = button("rateUs", social.gameObject, social.rateUs).gameObject;
		button("share", social.gameObject, social.share);
		button("settings", social.gameObject, social.openSettings);

		PeriodicalVideoController ribbon = add<PeriodicalVideoController>("ribbon", canvas);
		ribbon.gameObject.AddComponent<Animator>();
		// The ribbon's button calls the egg's openPeriodicalVideo, not a method of the ribbon.
		button("ribbonButton", ribbon.gameObject, egg.openPeriodicalVideo);

		PrizeController prize = add<PrizeController>("prize", canvas);
		prize.givePrize = new UnityEngine.Events.UnityEvent();
		// The event's only listener is the egg's givePrize.
		prize.givePrize.AddListener(egg.givePrize);

		Settings settings = add<Settings>("settingsPanel", canvas);
		// The sound button carries its own Image, which the soundOn and soundOff sprites are for.
		settings.sounds = button("sound", settings.gameObject, settings.sound).gameObject.AddComponent<Image>();
		settings.inputText = add<InputField>("email", settings.gameObject);
		settings.soundOn = sprite("soundOn");
		settings.soundOff = sprite("soundOff");
		settings.go = make("debugPanel", settings.gameObject, false);
		button("save", settings.gameObject, settings.save);
		button("closeSettings", settings.gameObject, settings.close);
		// The panel is hidden only after its children are built. AlertsController.showSettings
		// shows it again through alerts.settings, and the Settings script gets Awake at that
		// point.
		settings.gameObject.SetActive(false);

		Swype swype = add<Swype>("swype", canvas);
		GameObject scroll = make("scroll", swype.gameObject);
		swype.parentAnimator = scroll.AddComponent<Animator>();
		// The scroll view starts centred horizontally.
		scroll.AddComponent<ScrollRect>().horizontalNormalizedPosition = 0.5f;
		swype.pnl = make("offersPanel", scroll);
		swype.img = make("offerImage", swype.pnl);
		((RectTransform)swype.img.transform).size = new Vector2(50, 50);
		swype.round1 = make("dot1", swype.gameObject);
		swype.round2 = make("dot2", swype.gameObject);
		// Both arrow buttons call the same BtnPresed and pass their direction as a string.
		swype.buttonLeft = button("left", swype.gameObject, () => swype.BtnPresed("left")).gameObject;
		swype.buttonLeft.AddComponent<Image>();
		swype.buttonRight = button("right", swype.gameObject, () => swype.BtnPresed("right")).gameObject;
		swype.buttonRight.AddComponent<Image>();

		AlertsController alerts = add<AlertsController>("alerts", canvas);
		alerts.noInternetAlert = make("noInternetAlert", alerts.gameObject);
		text("noInternetText", alerts.noInternetAlert, "No internet connection");
		button("ok", alerts.noInternetAlert, alerts.closeNoInternetAlert);
		alerts.rateUsAlert = make("rateUsAlert", alerts.gameObject);
		text("rateUsText", alerts.rateUsAlert, "Like our app? Rate us and get 10000 clicks!");
		button("rate", alerts.rateUsAlert, alerts.rate);
		button("later", alerts.rateUsAlert, alerts.later);
		alerts.rewardAlert = make("rewardAlert", alerts.gameObject);
		alerts.rewardText = text("rewardText", alerts.rewardAlert, string.Empty);
		button("take", alerts.rewardAlert, alerts.take);
		button("double", alerts.rewardAlert, alerts.doubleReward);
		alerts.prizeAlert = make("prizeAlert", alerts.gameObject);
		text("prizeText", alerts.prizeAlert, "A gift of 500 clicks!");
		button("takePrize", alerts.prizeAlert, alerts.takePrize);
		alerts.settings = settings.gameObject;
		alerts.winAlert = add<WinAlert>("winAlert", alerts.gameObject);
		text("winText", alerts.winAlert.gameObject, "You broke the egg! Where shall we send your gift card?");
		alerts.winAlert.email = add<InputField>("winEmail", alerts.winAlert.gameObject);
		button("send", alerts.winAlert.gameObject, alerts.winAlert.send);
		// All five dialogs are hidden once built. AlertsController's show methods and
		// WinAlert.show turn them back on, and WinAlert is first woken then.
		foreach (GameObject dialog in new[] { alerts.noInternetAlert, alerts.rateUsAlert, alerts.rewardAlert, alerts.prizeAlert, alerts.winAlert.gameObject })
			dialog.SetActive(false);

		Toast toast = add<Toast>("toast", canvas);
		toast.text = text("toastText", toast.gameObject, string.Empty);
		// The toast's text stays hidden until Toast.Show activates it.
		toast.text.gameObject.SetActive(false);
	}
}
