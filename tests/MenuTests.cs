// The menu scenes of examples/Host driven by typed commands, then the rules they rest on.
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static DriveTests;

public class MenuTests
{
	// A blank engine with the scenes registered; prefs set here count as saved by an earlier run.
	static void Fresh() { Engine.Reset(); Scenes.Register(); }

	// Loads the scene and runs its Starts.
	static void Load(string scene) { Run("load " + scene, "frames 1"); }

	/// <summary>
	/// The loaded scene's name, read after commands to see where navigation went.
	/// </summary>
	static string Scene { get { return Application.loadedLevelName; } }
	/// <summary>
	/// Log lines of the interstitial being loaded and shown; tests check their presence or absence
	/// in Engine.Log.
	/// </summary>
	const string LoadIns = "[android] SuperADManager.loadIns(Activity)", Ins = "[android] SuperADManager.Ins(Activity)";

	[Fact]
	public void IntroThenSplashThenMainMenuInEnglishAndLaterLaunchShowsInterstitial()
	{
		// Starts at the intro: 2.2 s later the splash loads, 2.2 s after that the main menu, with
		// English stored and the launch key set.
		Program.Start();
		Run("wait 2.2");
		Assert.Equal("SplashScene", Scene);
		Run("wait 2.2");
		Assert.Equal("MainMenu", Scene);
		Assert.Equal("English", PlayerPrefs.GetString("MountainRide_LanguageSelected"));
		Assert.Equal("launched", PlayerPrefs.GetString("gameLaunch"));
		// This first launch loads no interstitial.
		Assert.DoesNotContain(LoadIns, Engine.Log);

		// With the launch key now saved, loading the intro again loads and shows the interstitial
		// within 0.5 s.
		Run("load Intro", "wait 0.5");

		Assert.Contains(LoadIns, Engine.Log);
		Assert.Contains(Ins, Engine.Log);
	}

	[Fact]
	public void LanguageButtonSetsAndSavesItRememberMeSavesAndNextGoesToSplash()
	{
		Fresh();
		Load("LanguageSelection");
		Assert.Equal("Choose your language", Text("ChooseLanguage"));

		// German is stored and the scene's texts are relabelled at once.
		Run("click LanguageScreen GermanClicked");
		Assert.Equal("German", PlayerPrefs.GetString("MountainRide_LanguageSelected"));
		Assert.Equal("Wähle deine Sprache", Text("ChooseLanguage"));
		Assert.Equal("Angemeldet bleiben", Text("RememberMeText"));

		// The toggle's state is set before each click because the saved YES or NO follows isOn.
		Find("RememberMe").GetComponent<Toggle>().isOn = true;
		Run("click LanguageScreen RememberMeToggle");
		Assert.Equal("YES", PlayerPrefs.GetString("MountainRide_RememberMe"));
		Find("RememberMe").GetComponent<Toggle>().isOn = false;
		Run("click LanguageScreen RememberMeToggle");
		Assert.Equal("NO", PlayerPrefs.GetString("MountainRide_RememberMe"));

		Run("click LanguageScreen NextScene");
		Assert.Equal("SplashScene", Scene);
	}

	[Fact]
	public void MainMenuSoundMusicPanelsLinksAndEscapeQuits()
	{
		Fresh();
		Load("MainMenu");
		var sound = Find("SoundButton").GetComponent<Image>();
		var music = Find("MusicButton").GetComponent<Image>();
		var exit = Find("ExitPanel").transform;
		Assert.Equal("SoundOn", sound.sprite.name);
		// The exit panel starts scaled to zero, so it is hidden until asked for.
		Assert.Equal(Vector3.zero, exit.localScale);
		Assert.Equal("Play", Text("PlayText"));

		Run("click MainMenu Music_Btn");
		Assert.Equal("MusicOff", music.sprite.name);
		Assert.True(AudioController.musicMute);
		Assert.Equal(0, AudioListener.volume);
		// Music mute sets its flag, listener volume 0 and saves YES for music only; the sound key
		// stays unset and reads as an empty string.
		Assert.Equal(("", "YES"), (PlayerPrefs.GetString("MountainRide_soundMuted"), PlayerPrefs.GetString("MountainRide_musicMuted")));
		Run("click MainMenu Sound_Btn");
		Assert.Equal("SoundOff", sound.sprite.name);
		Assert.True(AudioController.audioMute);
		Assert.Equal("YES", PlayerPrefs.GetString("MountainRide_soundMuted"));

		Run("click MainMenu HelpButton");
		Assert.NotNull(Find("HelpPanel"));
		// Escape while Help is open closes the panel and does not quit.
		Run("key Escape");
		Assert.Null(Find("HelpPanel"));
		Assert.False(Engine.QuitRequested);
		// About opens and closes its panel; ExitWindows scales the exit panel to one and
		// DontExitGame back to zero.
		Run("click MainMenu AboutButton", "click MainMenu AboutButtonBack", "click MainMenu ExitWindows");
		Assert.Null(Find("AboutPanel"));
		Assert.Equal(Vector3.one, exit.localScale);
		Run("click MainMenu DontExitGame");
		Assert.Equal(Vector3.zero, exit.localScale);

		// Share logs an intent whose text ends with the game's link and starts it, Rate opens that
		// link, and MoreGames opens the link passed with the click.
		Run("click MainMenu Share_Btn", "click MainMenu Rateus_Btn", "click MainMenu MoreGames_Btn https://example.com/more");
		Assert.Contains(Engine.Log, l => l.StartsWith("[android] Intent.putExtra(EXTRA_TEXT,") && l.EndsWith("https://example.com/game)"));
		Assert.Contains("[android] Activity.startActivity(Intent)", Engine.Log);
		Assert.Contains("[url] https://example.com/game", Engine.Log);
		Assert.Contains("[url] https://example.com/more", Engine.Log);

		// Escape with no panel open logs the exit call and requests quit.
		Run("key Escape");
		Assert.Contains("[android] SuperADManager.exit(Activity)", Engine.Log);
		Assert.True(Engine.QuitRequested);

		// Play is checked on a fresh engine, after the quit request above.
		Fresh();
		Load("MainMenu");
		Run("click MainMenu PlayBtn");
		Assert.Equal("LevelSelection", Scene);
	}

	[Fact]
	public void LevelSelectionStartsAtCrossedLevelShowsItsDataAndEscapeGoesToMainMenu()
	{
		Fresh();
		// Saved before loading: level 3 crossed, its best time of 125, its top income, the coin
		// total and a checkpoint key.
		PlayerPrefs.SetInt("MountainRide_levelCrossed", 3);
		PlayerPrefs.SetInt("Level3", 125);
		PlayerPrefs.SetInt("mountainRide_highestIncomeEarnOfLevel3", 800);
		PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", 1500);
		PlayerPrefs.SetInt("LevelIndexerCheckPoint", 2);
		Load("LevelSelection");

		Assert.Equal(3, LevelSelection.levelIndex);
		// 125 seconds shows as minutes and seconds without zero padding: 2 : 5.
		Assert.Equal("2 : 5", Text("BestTime"));
		Assert.Equal("250", Text("TripValue"));
		Assert.Equal("800", Text("HighestIncome"));
		Assert.Equal("1500", Text("Coins"));
		Assert.Equal("1500", Text("CoinsText"));
		Assert.Equal("Select level", Text("Title"));
		// Loading deletes the checkpoint key, and level 3, being crossed, shows no lock.
		Assert.False(PlayerPrefs.HasKey("LevelIndexerCheckPoint"));
		Assert.Null(Find("LevelLocked"));

		// Level 4 has no saved best time; after 2 s the Levels strip has slid to x -16, to one
		// decimal place.
		Run("tap Right_Arrow", "wait 2");
		Assert.Equal(4, LevelSelection.levelIndex);
		Assert.Equal("0 : 0", Text("BestTime"));
		Assert.Equal(-16, Find("Levels").transform.position.x, 1);

		// Escape goes through the loading scene with MainMenu as its target.
		Run("key Escape");
		Assert.Equal("LoadingScene", Scene);
		Assert.Equal("MainMenu", LoadingScreen.loadSceneName);
	}

	[Fact]
	public void DrawerButtonsAndDragWithinLimitsSettlingOnRelease()
	{
		Fresh();
		Load("LevelSelection");
		var drawer = Find("Slider").transform;

		Run("tap About");
		Assert.NotNull(Find("InfoPanel"));
		Run("click Slider InfoBack");
		Assert.Null(Find("InfoPanel"));

		// Controls switches to right-hand steering and its matching sprite.
		Run("tap Controls");
		Assert.True(SliderScript.rightSteer);
		Assert.Equal("RightControls0", Find("Controls").GetComponent<SpriteRenderer>().sprite.name);
		// Music and Audio mute as on the main menu, with Audio showing its muted sprite.
		Run("tap Music");
		Assert.True(AudioController.musicMute);
		Assert.Equal(("", "YES"), (PlayerPrefs.GetString("MountainRide_soundMuted"), PlayerPrefs.GetString("MountainRide_musicMuted")));
		Run("tap Audio");
		Assert.True(AudioController.audioMute);
		Assert.Equal("Audio1", Find("Audio").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("YES", PlayerPrefs.GetString("MountainRide_soundMuted"));

		// Dragging up 100 moves the drawer to -2.13; after release it settles at -3 within 2 s.
		Run("drag SlideArrow 0 100");
		Assert.Equal(-2.13f, drawer.localPosition.y, 2);
		Run("wait 2");
		Assert.Equal(-3f, drawer.localPosition.y, 2);
		// Dragging down 100 moves it to -4.9, settling at -4.66.
		Run("drag SlideArrow 0 -100");
		Assert.Equal(-4.9f, drawer.localPosition.y, 2);
		Run("wait 2");
		Assert.Equal(-4.66f, drawer.localPosition.y, 2);
	}

	[Fact]
	public void ArrowsSlideBusesAndBarsCameraTurnsZoomsAndResetsSelectLoadsGame()
	{
		Fresh();
		Load("BusSelection");
		var pivot = Find("CameraPivot").transform;
		var showroom = Find("ShowroomCamera").GetComponent<Camera>();

		// After 3 s the second bus sits at x 0 and the first has moved to x 50.
		Run("tap RightArrow", "wait 3");
		Assert.Equal(1, BusSelection.BusIndex);
		Assert.Equal(0, Find("Bus2").transform.position.x, 1);
		Assert.Equal(50, Find("Bus1").transform.position.x, 1);
		// Each bar is the bus's value over a maximum: speed 100/150, acceleration 300/500,
		// handling 450/700.
		Assert.Equal(100 / 150f, Find("SpeedBar").GetComponent<Image>().fillAmount, 2);
		Assert.Equal(300 / 500f, Find("AccelerationBar").GetComponent<Image>().fillAmount, 2);
		Assert.Equal(450 / 700f, Find("HandlingBar").GetComponent<Image>().fillAmount, 2);

		var yaw = pivot.eulerAngles.y;
		// A one-finger drag of 25 px to the right turns the pivot by 5 degrees, 0.2 degree per
		// pixel.
		Input.SetTouches(new Touch { position = new Vector2(400, 300), deltaPosition = new Vector2(25, 0), phase = TouchPhase.Moved });
		Run("frames 1");
		Assert.Equal(yaw + 5, pivot.eulerAngles.y, 1);

		// A pinch that follows the drag without a lift zooms and does not turn.
		Run("touch 300,240,Began,0 500,240,Began,1", "touch 300,240,Stationary,0 550,240,Moved,1");
		// Spreading the fingers from 200 to 250 apart lowers the field of view from 60 by 250/24,
		// about 10.42.
		Assert.Equal(60 - 250 / 24f, showroom.fieldOfView, 1);
		Assert.Equal(yaw + 5, pivot.eulerAngles.y, 1);
		// A spread of 500 would go further, but the field of view stops at 30.
		Run("touch 300,240,Stationary,0 800,240,Moved,1");
		Assert.Equal(30, showroom.fieldOfView);

		// Changing bus resets the field of view to 60 and the pivot's yaw to about 178.93.
		Run("tap LeftArrow", "frames 1");
		Assert.Equal(0, BusSelection.BusIndex);
		Assert.Equal(60, showroom.fieldOfView);
		Assert.Equal(178.93f, pivot.eulerAngles.y, 1);

		Run("tap SelectButton");
		Assert.Equal("BusGameScene", Scene);
	}

	[Fact]
	public void BuyingAnUnboughtBusTakesThePriceAndHidesTheLock()
	{
		Fresh();
		PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", 1200);
		Load("BusSelection");
		// The first bus is owned from the start, so no lock shows.
		Assert.Null(Find("Lock"));

		// Index 2 is the third bus, hence the Bus3 key; it costs 1000.
		Run("tap RightArrow", "tap RightArrow", "frames 1");
		Assert.NotNull(Find("Lock"));
		Assert.NotNull(Find("BuyButton"));
		Assert.Equal("1000", Text("BusPrice"));

		Run("click BusPurchase BuyBus");
		// 1200 coins minus 1000 leaves 200, and the purchase is saved.
		Assert.Equal(200, PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer"));
		Assert.Equal("YES", PlayerPrefs.GetString("MountainRide_Bus3Purchased"));
		Assert.Null(Find("Lock"));
		Assert.Null(Find("BuyButton"));
	}

	[Fact]
	public void LoadingShowsPleaseWaitAfterThreeSecondsAndLoadsTheSceneWithTheLanguagesClip()
	{
		Fresh();
		LoadingScreen.loadSceneName = "MainMenu";
		// With no language chosen in this test, the loading animation uses the LoadingOther clip.
		Run("load LoadingScene");
		var wait = Commands.Object("PleaseWait");
		Assert.False(wait.activeSelf);
		var animator = Find("LoadingImage").GetComponent<Animator>();
		Assert.Equal("LoadingOther", ((AnimatorOverrideController)animator.runtimeAnimatorController)["LoadingAnimation"].name);

		// The target scene loads, and Please Wait appears, between 2.9 and 3.1 s.
		Run("wait 2.9");
		Assert.Equal("LoadingScene", Scene);
		Run("wait 0.2");
		Assert.True(wait.activeSelf);
		Assert.Equal("MainMenu", Scene);

		// With English chosen, the clip switches to LoadingEnglish.
		LanguageSelectionScreen.languageSelected = "English";
		Load("LoadingScene");
		animator = Find("LoadingImage").GetComponent<Animator>();
		Assert.Equal("LoadingEnglish", ((AnimatorOverrideController)animator.runtimeAnimatorController)["LoadingAnimation"].name);
	}

	[Fact]
	public void BusSelectionFirstVisitSavesTheKeyLaterVisitShowsInterstitial()
	{
		Fresh();
		// The first visit saves its key and shows no interstitial; the second loads and shows it.
		Run("load BusSelection", "wait 0.5");
		Assert.Equal("launched", PlayerPrefs.GetString("BusSelection"));
		Assert.DoesNotContain(LoadIns, Engine.Log);

		Run("load BusSelection", "wait 0.5");
		Assert.Contains(LoadIns, Engine.Log);
		Assert.Contains(Ins, Engine.Log);
	}

	[Fact]
	public void LevelSelectionCountsThreeVisitsThenShowsInterstitialAndCountsAgain()
	{
		Fresh();
		// Visits one to three count LevelEnter up with no interstitial.
		for (int visit = 1; visit <= 3; visit++)
		{
			Run("load LevelSelection", "wait 0.5");
			Assert.Equal(visit, PlayerPrefs.GetInt("LevelEnter"));
		}
		Assert.DoesNotContain(LoadIns, Engine.Log);

		// The fourth visit logs its message, shows the interstitial and resets the count to 0.
		Run("load LevelSelection", "wait 0.5");
		Assert.Contains("3rd time level selection Ads", Engine.Log);
		Assert.Contains(Ins, Engine.Log);
		Assert.Equal(0, PlayerPrefs.GetInt("LevelEnter"));

		// The log is cleared so the last check sees only the fifth visit, which counts 1 and shows
		// nothing.
		Engine.Log.Clear();
		Run("load LevelSelection", "wait 0.5");
		Assert.DoesNotContain(Ins, Engine.Log);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelEnter"));
	}

	[Fact]
	public void LevelLockStartsPastTheCrossedLevelAndArrowsStayWithin0To9()
	{
		Fresh();
		PlayerPrefs.SetInt("MountainRide_levelCrossed", 2);
		Load("LevelSelection");

		// With level 2 crossed, index 3 is locked: lock and background show and NextScene is
		// hidden.
		Run("tap Right_Arrow");
		Assert.Equal(3, LevelSelection.levelIndex);
		Assert.NotNull(Find("LevelLocked"));
		Assert.NotNull(Find("LockBackground"));
		Assert.Null(Find("NextScene"));

		Run("tap Left_Arrow");
		Assert.Null(Find("LevelLocked"));
		Assert.NotNull(Find("NextScene"));
		// Starting from 2, three left taps would reach -1, but the index stops at 0.
		Run("tap Left_Arrow", "tap Left_Arrow", "tap Left_Arrow");
		Assert.Equal(0, LevelSelection.levelIndex);

		// NextScene goes through the loading scene with BusSelection as target.
		Run("tap NextScene");
		Assert.Equal("LoadingScene", Scene);
		Assert.Equal("BusSelection", LoadingScreen.loadSceneName);

		Fresh();
		PlayerPrefs.SetInt("MountainRide_levelCrossed", 9);
		Load("LevelSelection");
		// With level 9 crossed, a right tap from 9 stays at 9.
		Run("tap Right_Arrow");
		Assert.Equal(9, LevelSelection.levelIndex);
		Assert.Equal("600", Text("TripValue"));
	}

	[Fact]
	public void TooFewCoinsTakeNothingAndToastInTheLanguageUnownedBusHasNoNextAndIndexStaysWithin0To4()
	{
		Fresh();
		PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", 400);
		LanguageSelectionScreen.languageSelected = "Italian";
		Load("BusSelection");
		Assert.Equal("Scegli l'autobus", Text("Title"));

		// A left tap at index 0 stays at 0.
		Run("tap LeftArrow", "frames 1");
		Assert.Equal(0, BusSelection.BusIndex);
		// With 400 coins the second bus cannot be bought: a toast in the chosen language is
		// logged, no coins are taken, no purchase key is saved and the lock stays.
		Run("tap RightArrow", "click BusPurchase BuyBus");
		Assert.Contains("[android] Toast.makeText(Activity,Non ne hai abbastanza Monete...,0)", Engine.Log);
		Assert.Equal(400, PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer"));
		Assert.False(PlayerPrefs.HasKey("MountainRide_Bus2Purchased"));
		Assert.NotNull(Find("Lock"));
		Assert.Null(Find("NextScene"));

		// Four right taps from 1 would reach 5, but the index stops at 4.
		Run("tap RightArrow", "tap RightArrow", "tap RightArrow", "tap RightArrow");
		Assert.Equal(4, BusSelection.BusIndex);
		Assert.Equal("3000", Text("BusPrice"));
		// Saving the purchase key directly and running a frame is enough to remove the lock.
		PlayerPrefs.SetString("MountainRide_Bus5Purchased", "YES");
		Run("frames 1");
		Assert.Null(Find("Lock"));
		Run("tap NextScene");
		Assert.Equal("LoadingScene", Scene);
		Assert.Equal("BusGameScene", LoadingScreen.loadSceneName);

		Load("BusSelection");
		// BackScene goes straight to LevelSelection, without the loading scene.
		Run("tap BackScene");
		Assert.Equal("LevelSelection", Scene);
	}
}
