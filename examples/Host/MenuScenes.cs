// The menu scenes: Intro, SplashScene, MainMenu, LanguageSelection, LevelSelection, LoadingScene and
// BusSelection, each with the scripts that run there and what they look up.
// Touch buttons lie on the z = 0 plane in front of the scene's UI camera at (0, 0, -10), which sees
// x -8.33..8.33, y -5..5; the showroom in BusSelection lies far below, out of its rays.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// A [SerializeField] private field, as the scene file would hold it.
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}

	// A picture without a hit area.
	static GameObject Pic(string name, Transform parent, float x, float y)
	{
		var go = Build.Obj(name, parent, x, y);
		go.Add<SpriteRenderer>(r => r.sprite = Build.Sprite(name));
		return go;
	}

	// The scene's localization, saved with English as its language.
	static void Localized()
	{
		Build.Localization().CurrentLanguage = "English";
	}

	static void Intro()
	{
		Build.Obj("Splash").Add<Splash>();
		Build.Obj("GameStartAds").Add<GameStartAds>();
	}

	static void SplashScene()
	{
		Build.Obj("Splash").Add<Splash>();
	}

	// UI buttons call MainMenu_btns through their OnClick (`click MainMenu PlayBtn`).
	static void MainMenu()
	{
		Localized();
		var menu = Build.Obj("MainMenu");
		var t = menu.transform;
		Build.Text("PlayText", t, "Play", 0, 1);
		Build.Text("LanguageText", t, "Language", 0, -1);
		var sound = Build.Obj("SoundButton", t, 6, 4).Add<Image>();
		var music = Build.Obj("MusicButton", t, 7.5f, 4).Add<Image>();
		var help = Build.Obj("HelpPanel", t);
		var about = Build.Obj("AboutPanel", t);
		var exit = new GameObject("ExitPanel", typeof(RectTransform));
		exit.transform.SetParent(t, false);
		menu.Add<AudioSource>();
		menu.Add<ShowToast>();
		var buttons = menu.Add<MainMenu_btns>(b => { b.helpObject = help; b.aboutObject = about; b.ExitPanel = exit; b.buttonClick = Build.Clip("ButtonClick"); });
		Set(buttons, "gameLink", "https://example.com/game");
		Set(buttons, "M_On", Build.Sprite("MusicOn"));
		Set(buttons, "M_Off", Build.Sprite("MusicOff"));
		Set(buttons, "Sou_On", Build.Sprite("SoundOn"));
		Set(buttons, "Sou_Off", Build.Sprite("SoundOff"));
		Set(buttons, "Music_Component", music);
		Set(buttons, "Sound_Component", sound);
	}

	// Language buttons, the toggle and Next call the screen through OnClick (`click LanguageScreen FrenchClicked`).
	static void LanguageSelection()
	{
		Localized();
		var screen = Build.Obj("LanguageScreen");
		Build.Text("ChooseLanguage", screen.transform, "ChooseLanguage", 0, 4);
		var toggle = Build.Obj("RememberMe", screen.transform, 0, -3).Add<Toggle>();
		Build.Text("RememberMeText", toggle.transform, "RememberMe", 1, 0);
		screen.Add<LanguageSelectionScreen>(s => s.rememberMeToggle = toggle);
	}

	static void LevelSelection()
	{
		Localized();
		var cam = Build.Camera("UICamera", 0, 0, -10);
		var root = Build.Obj("LevelSelection");
		var t = root.transform;
		Build.Obj("Levels", t, 0, 1);                           // 0: the row of levels, 4 apart
		Build.Button("Left_Arrow", t, -7, 1, 1.5f, 1.5f);       // 1
		Build.Button("Right_Arrow", t, 7, 1, 1.5f, 1.5f);       // 2
		var locked = Pic("LevelLocked", t, 0, 1);               // 3
		var lockBackground = Pic("LockBackground", t, 0, 1);    // 4
		Build.Text("Title", t, "SelectLevel", 0, 4.3f);         // 5
		var data = Build.Obj("PlayerData", t, -5, 3.5f);        // 6: best time, trip value, highest income, coins
		Build.Text("BestTime", data.transform, null, 0, 0);
		Build.Text("TripValue", data.transform, null, 0, -0.5f);
		Build.Text("HighestIncome", data.transform, null, 0, -1);
		Build.Text("Coins", data.transform, null, 0, -1.5f);
		root.Add<LevelSelection>(l => { l.camera = cam; l.levelLocked = locked; l.lockBackground = lockBackground; });
		Build.Obj("TripData").Add<TripData>(d => d.tripValue = new[] { 100, 150, 200, 250, 300, 350, 400, 450, 500, 600 });
		Build.Obj("CPReset").Add<CPReset>();
		var coins = Build.Obj("TotalCoins", null, 6, 4.3f);
		Build.Text("CoinsText", coins.transform);
		coins.Add<TotalCoins>();
		Drawer(cam);
		Build.Obj("GameStartAds").Add<GameStartAds>();
	}

	// The settings drawer of LevelSelection and BusSelection: child 0 holds About, Controls (with
	// Dots), Audio and Music, child 1 NextScene and BackScene; the SlideArrow rides on it. Open at
	// y -3 its buttons show at y -4; closed at -4.66 they are below the screen.
	static void Drawer(Camera cam)
	{
		var slider = Build.Obj("Slider", null, 0, -3);
		var settings = Build.Obj("Settings", slider.transform, 0, -1);
		Build.Button("About", settings.transform, -3, 0);
		var controls = Build.Button("Controls", settings.transform, -1, 0);
		Pic("Dots", controls.transform, 0, -0.4f);
		Build.Button("Audio", settings.transform, 1, 0);
		Build.Button("Music", settings.transform, 3, 0);
		var scenes = Build.Obj("SceneButtons", slider.transform, 0, -1);
		Build.Button("NextScene", scenes.transform, 6.5f, 0);
		Build.Button("BackScene", scenes.transform, -6.5f, 0);
		Build.Button("SlideArrow", slider.transform, 0, 0, 1, 0.6f);
		Pic("SlideArrow_Strechable", null, 0, -2.81f);
		var audio = Build.Obj("AudioSource");
		audio.Add<AudioSource>();
		audio.Add<AudioSource>();
		audio.Add<OneShotAudioPlay>(o => { o.ScreenChange_Sound = Build.Clip("ScreenChange"); o.popUp_Sound = Build.Clip("PopUp"); });
		var info = Pic("InfoPanel", null, 0, 1);
		slider.Add<SliderScript>(s =>
		{
			s.camera = cam;
			s.infoGameObject = info;
			s.About_Sprite = Build.Sprites("About", 2);
			s.right_Controls_Sprite = Build.Sprites("RightControls", 2);
			s.left_Controls_Sprite = Build.Sprites("LeftControls", 2);
			s.Dots_Sprite = Build.Sprites("Dots", 2);
			s.Audio_Sprite = Build.Sprites("Audio", 2);
			s.Music_Sprite = Build.Sprites("Music", 2);
			s.nextScene_Sprite = Build.Sprites("NextScene", 2);
		});
	}

	static void LoadingScene()
	{
		var screen = Build.Obj("LoadingScreen");
		var wait = Pic("PleaseWait", screen.transform, 0, -3);
		screen.Add<LoadingScreen>(l => l.pleaseWaitText = wait);
		var image = Build.Obj("LoadingImage");
		image.Add<Animator>(a => a.runtimeAnimatorController = new RuntimeAnimatorController { name = "LoadingImage" });
		image.Add<LoadingImageAnimation>(a =>
		{
			a.englishLoadingImageAnim = new AnimationClip { name = "LoadingEnglish" };
			a.otherLoadingImageAnim = new AnimationClip { name = "LoadingOther" };
		});
	}

	// The UI camera comes first, so taps find their buttons through it; the buses stand 50 apart
	// at y -100, bus i at x -50 i, and slide +50 for each step right.
	static void BusSelection()
	{
		Localized();
		var cam = Build.Camera("UICamera", 0, 0, -10);
		var buses = new Transform[5];
		for (int i = 0; i < 5; i++) buses[i] = Build.Obj("Bus" + (i + 1), null, -50 * i, -100, 0).transform;
		Build.Obj("BusSelection").Add<BusSelection>(b => b.Buses = buses);
		Build.Button("LeftArrow", null, -7, 0, 1.5f, 1.5f);
		Build.Button("RightArrow", null, 7, 0, 1.5f, 1.5f);
		Build.Button("SelectButton", null, 4, -1.5f, 2, 0.8f);
		Build.Obj("UIController").Add<UIController>(u => { u.camera = cam; u.selectButton_Sprite = Build.Sprites("SelectButton", 2); });

		var bars = Build.Obj("BusPropertyBar", null, -5, 3);
		Build.Obj("SpeedBar", bars.transform, 0, 0).Add<Image>();
		Build.Obj("AccelerationBar", bars.transform, 0, -0.5f).Add<Image>();
		Build.Obj("HandlingBar", bars.transform, 0, -1).Add<Image>();
		bars.Add<BusPropertyBar>(b =>
		{
			b.Speed = new float[] { 90, 100, 110, 125, 140 };
			b.Acceleration = new float[] { 250, 300, 350, 400, 450 };
			b.Handling = new float[] { 400, 450, 500, 600, 650 };
		});

		var pivot = Build.Obj("CameraPivot", null, 0, -100, 0);
		pivot.transform.eulerAngles = new Vector3(0, 178.93f, 0);
		var target = Build.Obj("CameraTarget", null, 0, -99, 0);
		var showroom = Build.Obj("ShowroomCamera", pivot.transform, -5.18f, 1.04f, 10.14f);
		showroom.Add<Camera>();
		showroom.Add<CameraLookAt>(c => c.target = target.transform);

		// BusPurchaseController reads child 5 (the purchase button) and child 6 (the lock).
		var purchase = Build.Obj("BusPurchase", null, 0, 2);
		var p = purchase.transform;
		var price = Build.Text("BusPrice", p, null, 1, 0);     // 0
		Pic("CoinIcon", p, 0, 0);                               // 1
		var video = Pic("RewardedVideo", p, 3, 0);              // 2
		Build.Text("Title", p, "SelectBus", 0, 2.3f);           // 3
		Build.Text("PriceLabel", p, "Price", -1, 0);            // 4
		var buy = Build.Obj("BuyButton", p, 0, -1);             // 5
		Build.Text("BuyText", buy.transform, "Buy");
		Pic("Lock", p, 0, -2);                                  // 6
		purchase.Add<ShowToast>();
		purchase.Add<BusPurchaseController>(c => { c.busPrice = price; c.rewardedVideoButton = video; });

		Drawer(cam);
		Build.Obj("GameStartAds").Add<GameStartAds>();
	}
}
