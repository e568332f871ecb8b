// The driving scene through the host's commands and the game's scripts, then the rules they rest on.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DriveTests
{
	// A blank engine, then BusGameScene for a level and bus, by day unless told otherwise.
	internal static void Drive(int level = 0, int bus = 0, float hour = 12, System.Action setup = null)
	{
		// Setup runs after the scenes are registered but before the level, bus and hour are set
		// and the scene loads, so values it writes, such as starting coins or right-hand steering,
		// are in place when the scene's scripts start.
		Engine.Reset();
		Scenes.Register();
		setup?.Invoke();
		LevelSelection.levelIndex = level;
		BusSelection.BusIndex = bus;
		WeatherManager.timeNow = hour;
		LoadingScreen.loadSceneName = "BusGameScene";
		// The load goes through the same command path as any host command, and the two frames let
		// the new scene's objects start before a test reads them.
		Run("load BusGameScene", "frames 2");
	}

	internal static void Run(params string[] lines) { foreach (var line in lines) Commands.Run(line); }

	// Night hours until the roll brings rain.
	internal static void RainAtNight()
	{
		// Each pass switches the hour to noon and back to 20, which gives the night roll another
		// try. It stops as soon as rain starts, or after 100 passes so that a run without rain
		// cannot loop forever. One frame afterwards lets the scene react.
		for (int i = 0; i < 100 && !WeatherManager.isRaining; i++) Run("set WeatherManager.timeNow 12", "set WeatherManager.timeNow 20");
		Run("frames 1");
	}

	internal static GameObject Find(string name) { return GameObject.Find(name); }
	static BusMovement Bus { get { return GameObject.FindWithTag("Bus").GetComponent<BusMovement>(); } }
	static WheelCollider Wheel(string name) { return Find(name).GetComponent<WheelCollider>(); }
	internal static string Text(string name) { return Find(name).GetComponent<Text>().text; }
	/// <summary>
	/// Counts whole log lines that match exactly, so sounds and platform calls are checked by how
	/// many times they happened.
	/// </summary>
	static int Count(string line) { return Engine.Log.Count(l => l == line); }
	static int Coins { get { return PlayerPrefs.GetInt("mountainRide_totalCoinsOfPlayer"); } }

	// Raw touches at an offset in pixels from an object's screen point, one frame each.
	static void Touch(string name, string phase, float dx, float dy)
	{
		var p = Commands.ScreenPoint(name);
		// Invariant culture keeps the decimal point a dot on any locale, because the command
		// fields are comma separated. The last field is the finger id, 0 here.
		Commands.Run(string.Format(CultureInfo.InvariantCulture, "touch {0},{1},{2},0", p.x + dx, p.y + dy, phase));
	}

	// Steers by a touch on the wheel's rim turned through the given angles (degrees, counter-clockwise).
	static void Steer(params float[] angles)
	{
		// The finger starts 60 pixels above the wheel's centre. Each angle a moves it to (-60 sin
		// a, 60 cos a) on that circle, so 90 puts it 60 pixels left of the centre and 180 straight
		// below. No Ended touch is sent, so the wheel stays held.
		Touch("Wheel", "Began", 0, 60);
		foreach (var a in angles)
			Touch("Wheel", "Moved", -60 * Mathf.Sin(a * Mathf.Deg2Rad), 60 * (float)System.Math.Cos(a * Mathf.Deg2Rad));
	}

	[Fact]
	public void BusSpawnsAtLevelStartOrCheckpointAndCameraFollows()
	{
		// Level index 6 with bus index 3 spawns Bus4 at the level start turned 180 degrees. The
		// camera sits 5 above and 10 along +z, which is behind a bus facing that way. The pads and
		// wheel take the sprites numbered for that bus.
		Drive(level: 6, bus: 3);
		var bus = Bus.transform;
		Assert.Equal("Bus4(Clone)", bus.root.name);
		Assert.Equal(new Vector3(0, 0, -110), bus.position);
		Assert.Equal(180, bus.eulerAngles.y, 3);
		Assert.True(new Vector3(0, 5, -100) == Find("MainCamera").transform.position);
		Assert.Equal("GasPad3", Find("GasPad").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("SteeringWheel3", Find("Wheel").GetComponent<SpriteRenderer>().sprite.name);

		// With a checkpoint saved for this same level, reloading without Drive puts the bus at the
		// stored position and rotation instead of the level start.
		PlayerPrefs.SetInt("LevelIndexerCheckPoint", 6);
		CheckPoints.CheckpointPosition = new Vector3(0, 0, 200);
		CheckPoints.CheckpointRotation = new Vector3(0, 90, 0);
		Run("load BusGameScene", "frames 1");
		Assert.Equal(new Vector3(0, 0, 200), Bus.transform.position);
		Assert.Equal(90, Bus.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void PadsWheelAndReverseLeverDrive()
	{
		Drive();
		Run("hold GasPad 0.5");
		Assert.True(Wheel("WheelRL").motorTorque > 0 && Wheel("WheelRR").motorTorque > 0);
		// A raw touch lasts one frame: it swaps the pad to its pressed sprite, and two frames
		// later the pad shows released with the rear torque gone.
		Touch("GasPad", "Began", 0, 0);
		Assert.Equal("GasPadDown0", Find("GasPad").GetComponent<SpriteRenderer>().sprite.name);
		Run("frames 2");
		Assert.Equal("GasPad0", Find("GasPad").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(0, Wheel("WheelRL").motorTorque);

		Run("hold BrakePad 0.5");
		Assert.True(Wheel("WheelFL").brakeTorque > 0);
		Assert.Equal(1, Count("[audio] AudioSource: Brake"));

		Steer(20, 40);
		// A Stationary touch at the last angle keeps the wheel held at 40 degrees, which steers
		// the front wheel to -20·40/540, about -1.48. Once released, 90 frames bring the wheel
		// back to 0.
		Touch("Wheel", "Stationary", -60 * Mathf.Sin(40 * Mathf.Deg2Rad), 60 * (float)System.Math.Cos(40 * Mathf.Deg2Rad));
		Assert.Equal(40, ControlScript.TotalWheelRotated, 1);
		Assert.Equal(-20 * 40 / 540f, Wheel("WheelFL").steerAngle, 1);
		Run("frames 90");
		Assert.Equal(0, ControlScript.TotalWheelRotated, 1);

		// The lever follows its own finger, not one held on the gas pad.
		var lever = Commands.ScreenPoint("ReverseLever"); var gas = Commands.ScreenPoint("GasPad");
		foreach (var phase in new[] { "Began", "Moved" })
			Commands.Run(string.Format(CultureInfo.InvariantCulture, "touch {0},{1},{2},1 {3},{4},Stationary,0", lever.x, lever.y, phase, gas.x, gas.y));
		Assert.Equal(1.22f, Find("ReverseLever").transform.localPosition.y, 2);

		// Dragging the lever 120 pixels down and letting five frames pass turns reverse on, after
		// which the gas drives the rear wheels backward.
		Run("drag ReverseLever 0 -120", "frames 5", "hold GasPad 0.5");
		Assert.True(ControlScript.reverseOn);
		Assert.True(Wheel("WheelRL").motorTorque < 0);
	}

	[Fact]
	public void SpeedGearSoundSuspensionAndGameOverOffTheGround()
	{
		Drive();
		// Rear wheel rpm is set directly because nothing here spins the wheels. At 120 rpm the
		// speed reads 23 in gear 0. The pitch is 23 divided by 550/1.25·3.4557521·60/1000 ≈ 91.23,
		// about 0.252.
		Run("set WheelRL.WheelCollider.rpm 120", "frames 1");
		Assert.Equal(23, BusMovement.CarSpeed);
		Assert.Equal(0, Bus.gearIndex);
		Assert.Equal(23 / (550 / 1.25f * 3.4557521f * 60 / 1000), Bus.GetComponent<AudioSource>().pitch, 3);
		Assert.Equal(0.1f, Wheel("WheelFL").suspensionSpring.targetPosition, 4);
		Assert.Equal(0.5f, Find("WheelRL_Mesh").transform.position.y, 3);
		Assert.Equal(1, Count("[audio] Bus: busEngine"));

		// Lifting the bus 50 units leaves its wheels' downward ground casts nothing to reach, and
		// that ends the game with the explosion sound.
		Run("move Bus 0 50 0", "frames 1");
		Assert.True(GameOver.gameOver);
		Assert.Equal(1, Count("[audio] AudioSource: Explosion"));

		// A fresh drive with the damage allowance set to 0 ends the game the other way, with the
		// breakdown sound.
		Drive();
		Run("set Bus.BusMovement.totalDamage_Allowed 0", "frames 1");
		Assert.True(GameOver.gameOver);
		Assert.Equal(1, Count("[audio] AudioSource: EngineBreakDown"));
	}

	[Fact]
	public void RoughGroundCollisionsWaterTunnelAndGauge()
	{
		Drive();
		// At 5 units per second on the rough ground at x 30, one second costs between 10 and 20 of
		// the 1000 allowance. The gauge fill follows the allowance divided by 1000, within 0.001.
		// Back on the road at x 0, another second costs nothing.
		Run("set Bus.Rigidbody.velocity 0,0,5", "move Bus 30 0 100", "wait 1");
		float rough = Bus.totalDamage_Allowed;
		Assert.InRange(rough, 980, 990);
		Assert.InRange(Find("DamageMetre").GetComponent<Image>().fillAmount, rough / 1000 - 0.001f, rough / 1000 + 0.001f);
		Run("move Bus 0 0 100", "wait 1");
		Assert.Equal(rough, Bus.totalDamage_Allowed);

		// At x -9.6 the bus meets something that costs exactly 1 and plays the impact sound once.
		// z 700 is inside the tunnel and z 730 is past it.
		Run("move Bus -9.6 0 100");
		Assert.Equal(rough - 1, Bus.totalDamage_Allowed, 3);
		Assert.Equal(1, Count("[audio] AudioSource: Impact"));
		Run("move Bus 0 0 700");
		Assert.True(WeatherManager.inTunnel);
		Run("move Bus 0 0 730");
		Assert.False(WeatherManager.inTunnel);

		// At 140 the health offer shows and its one-time flag is set. After it is closed, dropping
		// further to 100 does not raise it again.
		Run("set Bus.BusMovement.totalDamage_Allowed 140", "frames 1");
		Assert.True(UI_Script.increaseHealthShow && CPReset.oneHealth);
		Run("click UI IncreaseHealthClose", "set Bus.BusMovement.totalDamage_Allowed 100", "frames 2");
		Assert.False(UI_Script.increaseHealthShow);

		// At x -35, y -1 the allowance runs out: the gauge empties and the game is over.
		Run("move Bus -35 -1 300", "frames 1");
		Assert.Equal(0, DamageMetre.currentDamge);
		Assert.Equal(0, Find("DamageMetre").GetComponent<Image>().fillAmount);
		Assert.True(GameOver.gameOver);
	}

	[Fact]
	public void HudShowsSpeedTimeRouteCoinsAndMap()
	{
		// On level index 9 after two seconds at 120 rpm, the needle sits at 360 - 23·1.2 = 332.4
		// degrees and the bar fills 27.6/180 ≈ 0.153. The timer reads 00:02, and the route shows
		// 10 with a leading space.
		Drive(level: 9);
		PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", 250);
		Run("set WheelRL.WheelCollider.rpm 120", "wait 2");
		Assert.Equal("23 公里/小时", Text("SpeedText"));
		Assert.Equal("23", Text("Speed"));
		Assert.Equal(360 - 23 * 1.2f, Find("Needle").transform.eulerAngles.z, 2);
		Assert.Equal(23 * 1.2f / 180, Find("SpeedBar").GetComponent<Image>().fillAmount, 3);
		Assert.Equal("00:02", Text("Timer"));
		Assert.Equal(" 10", Text("RouteText"));
		Assert.Equal("250", Text("TotalCoinsText"));
		// Moving the bus to x 5 puts the map marker at local x 0.05 and shifts the map camera 0.05
		// from MapX.
		Run("move Bus 5 0 300");
		Assert.Equal(new Vector3(0.05f, 3, 0), Find("BusMarker").transform.localPosition);
		Assert.Equal(Scenes.MapX + 0.05f, Find("MapCamera").transform.position.x, 3);
	}

	[Fact]
	public void CheckpointSavesLevelPositionAndShowsText()
	{
		// Reaching z 120 on level index 4 saves the level and position and shows the checkpoint
		// text, which is blank again after 3.1 seconds.
		Drive(level: 4);
		Run("move Bus 0 0 120");
		Assert.Equal(4, PlayerPrefs.GetInt("LevelIndexerCheckPoint"));
		Assert.Equal(new Vector3(0, 0, 120), CheckPoints.CheckpointPosition);
		Assert.True(CheckPoints.isCheckpointReached);
		Assert.Equal("达到了检查点", Text("CheckpointText"));
		Run("wait 3.1");
		Assert.Equal("", Text("CheckpointText"));
	}

	[Fact]
	public void LevelCompletePaysSavesCountsAndOffersReward()
	{
		// With 500 coins and 500 allowance left, finishing at z 960 pays the trip value 120 less a
		// damage cost of 50. Coins become 570, and 70 is saved as the level's best income. Time
		// stops, the completion panel replaces the HUD, the level is marked crossed and the
		// checkpoint key is removed.
		Drive(level: 1, setup: () => PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", 500));
		Run("wait 1", "set Bus.BusMovement.totalDamage_Allowed 500", "move Bus 0 0 960");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Vector3.one, Find("LevelCompleteUI").transform.localScale);
		Assert.Equal(Vector3.zero, Find("UI").transform.localScale);
		Assert.Equal(500 + 120 - 50, Coins);
		Assert.Equal(70, PlayerPrefs.GetInt("mountainRide_highestIncomeEarnOfLevel1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level1"));
		Assert.Equal(2, MountainRideMemoryHandler.GetLevelCrossed());
		Assert.False(PlayerPrefs.HasKey("LevelIndexerCheckPoint"));
		// Two seconds later the panel's texts show those figures, and the second waited before the
		// finish reads as 00 : 01.
		Run("wait 2");
		Assert.Equal(new[] { "120", "50", "70", " 00 : 01", "570" },
			new[] { "TripValue", "DamageCost", "TripIncome", "TimeTaken", "Coins" }.Select(Text));
		Assert.Equal(1, Count("[android] SuperADManager.Ins(Activity)"));

		// The reward button adds 100 to make 670. NextLevel goes through the loading scene to the
		// game scene with the level index raised to 2.
		Run("tap reward100");
		Assert.Equal(670, Coins);
		Assert.Equal("670", Text("CoinText"));
		Run("tap NextLevel");
		Assert.Equal(("LoadingScene", "BusGameScene", 2), (Application.loadedLevelName, LoadingScreen.loadSceneName, LevelSelection.levelIndex));
	}

	[Fact]
	public void HomeAndPlayAgainLeaveTheCompleteLevel()
	{
		// Home is checked right after the tap, while PlayAgain is checked only after 0.6 seconds
		// of waiting.
		Drive();
		Run("move Bus 0 0 960", "tap Home");
		Assert.Equal(("LoadingScene", "LevelSelection"), (Application.loadedLevelName, LoadingScreen.loadSceneName));
		Drive();
		Run("move Bus 0 0 960", "tap PlayAgain", "wait 0.6");
		Assert.Equal(("LoadingScene", "BusGameScene"), (Application.loadedLevelName, LoadingScreen.loadSceneName));
	}

	[Fact]
	public void GameOverChargesCostAndCheckpointRewardRespawns()
	{
		// On level index 2 with 130 coins, falling after the checkpoint at z 120 opens the reward
		// offer and takes 100 coins. Its video reloads the scene, and after 3.2 seconds the bus is
		// back at the checkpoint on half its allowance.
		Drive(level: 2, setup: () => PlayerPrefs.SetInt("mountainRide_totalCoinsOfPlayer", 130));
		Run("move Bus 0 0 120", "move Bus 0 50 120", "frames 1");
		Assert.True(Find("RewardUI").activeSelf);
		Assert.Equal(30, Coins);
		Run("click GameOver ShoeCPRewardVideo");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Run("wait 3.2");
		Assert.Equal(new Vector3(0, 0, 120), Bus.transform.position);
		Assert.True(TerrainDetector.isHalfLife);
		Assert.Equal(0.5f, Find("DamageMetre").GetComponent<Image>().fillAmount, 3);

		// A second fall with the offer closed shows the game-over panel with a cost of 100, and
		// the remaining 30 coins go to 0 rather than below. PlayAgain then reloads the level with
		// the checkpoint cleared.
		Run("move Bus 0 50 120", "frames 1", "click GameOver ShoeCPRewardVideoClose", "frames 1");
		Assert.Equal(Vector3.one, Find("GameOverUI").transform.localScale);
		Assert.Equal(0, Coins);
		Assert.Equal("100", Text("GameOverDamageCost"));
		Assert.Equal(" 00 : 00", Text("GameOverTime"));
		Run("tap PlayAgain");
		Assert.Equal(("LoadingScene", "BusGameScene"), (Application.loadedLevelName, LoadingScreen.loadSceneName));
		Assert.False(PlayerPrefs.HasKey("LevelIndexerCheckPoint"));

		// Without a checkpoint, the game-over panel's Home shows the ad once and goes to the main
		// menu, and its RetryGame button goes to level selection.
		Drive();
		Run("move Bus 0 50 0", "frames 2", "tap Home");
		Assert.Equal(1, Count("[android] SuperADManager.Ins(Activity)"));
		Assert.Equal(("LoadingScene", "MainMenu"), (Application.loadedLevelName, LoadingScreen.loadSceneName));
		Drive();
		Run("move Bus 0 50 0", "frames 2", "click GameOverUI RetryGame");
		Assert.Equal(("LoadingScene", "LevelSelection"), (Application.loadedLevelName, LoadingScreen.loadSceneName));
	}

	[Fact]
	public void PauseCountdownCameraAndHeadlamp()
	{
		// Pausing stops time, plays the pop-up and triggers the bar's PauseOn animation. Resume
		// unpauses but keeps time stopped behind a countdown that ends within about three seconds.
		// Escape toggles pause the same way.
		Drive();
		Run("tap PauseButton");
		Assert.True(PauseMenuUI.pause);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Count("[audio] AudioSource: PopUp"));
		Assert.Contains("PauseOn", Find("PauseBar").GetComponent<Animator>().triggers);
		Run("tap Resume");
		Assert.False(PauseMenuUI.pause);
		Assert.True(Find("CountDown").GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(0, Time.timeScale);
		Run("wait 3.1");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find("CountDown").GetComponent<SpriteRenderer>().enabled);
		Run("key Escape");
		Assert.True(PauseMenuUI.pause);
		Run("key Escape", "wait 3.1");
		Assert.Equal((false, 1f), (PauseMenuUI.pause, Time.timeScale));

		// Switching to the driver camera records the camera tutorial as shown. With the headlamp
		// on, the upper, dipper and mid beams tilt the spotlight to 348, 12 and 0 degrees about x,
		// and turning the lamp off removes it.
		Run("click PauseMenu CameraChange");
		Assert.True(Find("DriverCamera") != null && WeatherManager.isDriverCam);
		Assert.Equal("YES", MountainRideMemoryHandler.GetCameraTutorialShown());
		Run("click PauseMenu TurnOnOffHeadLamp", "click PauseMenu UpperLight");
		Assert.True(Find("LightControl") != null);
		Assert.Equal(348, Find("Spotlight").transform.localEulerAngles.x, 2);
		Run("click PauseMenu DipperLight");
		Assert.Equal(12, Find("Spotlight").transform.localEulerAngles.x, 2);
		Run("click PauseMenu MidLight");
		Assert.Equal(0, Find("Spotlight").transform.localEulerAngles.x, 2);
		Run("click PauseMenu TurnOnOffHeadLamp");
		Assert.Null(Find("Spotlight"));

		// The pause menu's own pause button shows the ad once, and Retry reloads the game scene
		// after 0.6 seconds.
		Run("click PauseMenu PauseGameNow");
		Assert.True(PauseMenuUI.pause);
		Assert.Equal(1, Count("[android] SuperADManager.Ins(Activity)"));
		Run("tap Retry", "wait 0.6");
		Assert.Equal(("LoadingScene", "BusGameScene"), (Application.loadedLevelName, LoadingScreen.loadSceneName));
	}

	[Fact]
	public void HealthOfferStopsTimeAndItsVideoRestoresTheBus()
	{
		Drive();
		// The offer is read through UI_Script's field, so its activeSelf can be checked while it
		// is hidden.
		var offer = Find("UI").GetComponent<UI_Script>().healthIncreasePrefab;
		// At 140 the offer appears and stops time, and closing it restores time. Setting the flag
		// by hand shows it again on the next frame, and Escape clears both the flag and the panel.
		Run("set Bus.BusMovement.totalDamage_Allowed 140", "frames 2");
		Assert.True(offer.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Run("click UI IncreaseHealthClose");
		Assert.Equal((false, 1f), (offer.activeSelf, Time.timeScale));
		UI_Script.increaseHealthShow = true;
		Run("frames 1");
		Assert.True(offer.activeSelf);
		Run("key Escape");
		Assert.False(UI_Script.increaseHealthShow || offer.activeSelf);

		// The offer's video goes through the loading scene and logs the reward. After 3.2 seconds
		// the reloaded scene has the full 1000 allowance and no half-life flag.
		Run("click UI IncreaseHealth");
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Assert.Contains("Health Reawrded Video Complete....", Engine.Log);
		Assert.False(TerrainDetector.isHalfLife);
		Run("wait 3.2");
		Assert.Equal(("BusGameScene", 1000f), (Application.loadedLevelName, Bus.totalDamage_Allowed));

		// Right-hand steering set in setup is in place when the scene builds its controls, which
		// puts the pads under RightControls and drops LeftControls.
		Drive(setup: () => SliderScript.rightSteer = true);
		Assert.Equal("RightControls", Find("GasPad").transform.parent.name);
		Assert.Null(Find("LeftControls"));
	}

	[Fact]
	public void RepairOnlyInsideTheGarage()
	{
		Drive();
		// With damage taken outside the garage, the repair button has no screen point, so
		// ScreenPoint throws. At z 620 repair is enabled and a tap restores 1000. Leaving to z 500
		// turns the button's collider off again.
		Run("set Bus.BusMovement.totalDamage_Allowed 400", "frames 1");
		Assert.Throws<System.ArgumentException>(() => Commands.ScreenPoint("RepairButton"));
		Run("move Bus 0 0 620", "frames 1");
		Assert.True(GarageDetector.enableRepair);
		Assert.Equal("RepairSign0", Find("RepairButton").GetComponent<Image>().sprite.name);
		Run("tap RepairButton");
		Assert.Equal(1000, Bus.totalDamage_Allowed);
		Run("move Bus 0 0 500", "frames 1");
		Assert.False(GarageDetector.enableRepair);
		Assert.False(Find("RepairButton").GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void NightRollRainsUntilTunnelOrDriverCamera()
	{
		// Rain comes only from the night roll. Entering the tunnel at z 700 ends it and removes
		// the rain object.
		Drive();
		Assert.False(Find("Rain") != null);
		RainAtNight();
		Assert.True(Find("Rain") != null);
		Run("move Bus 0 0 700", "frames 1");
		Assert.False(WeatherManager.isRaining || Find("Rain") != null);
		// Going out to 650 and back to 700 without a frame in between leaves inTunnel false.
		// Switching to the driver camera also stops a fresh rain.
		Run("move Bus 0 0 650", "move Bus 0 0 700");
		Assert.False(WeatherManager.inTunnel);
		RainAtNight();
		Run("click PauseMenu CameraChange");
		Assert.False(WeatherManager.isRaining);
	}

	[Fact]
	public void ScenerySurfaceCamerasAndHints()
	{
		// Level index 3 at hour 18 in German loads only that level's stands and sides, the German
		// banner texture, and a copy of the road material with alpha 0.8. The UI camera is 4:3 and
		// the map camera square.
		Drive(level: 3, hour: 18, setup: () => MountainRideMemoryHandler.SetLanguageSelected("German"));
		Assert.True(Find("Stand3") != null && Find("Side2") != null && Find("Side3") != null);
		Assert.Null(Find("Stand2"));
		Assert.Equal("banner_German", Find("StartBanner").GetComponent<Renderer>().material.mainTexture.name);
		var surface = Find("RoadSurface").GetComponent<Renderer>().sharedMaterial;
		Assert.Equal(("surfaceMaterial", 0.8f), (surface.name, surface.color.a));
		Assert.NotSame(Resources.Load("surfaceMaterial"), surface);
		Assert.Equal((1.3333f, 1f), (Find("UICamera").GetComponent<Camera>().aspect, Find("MapCamera").GetComponent<Camera>().aspect));
		// Hint buttons pulse below full scale. Once the camera tutorial is marked shown, the
		// camera button stops changing while the light button keeps going.
		Run("frames 10");
		Assert.True(Find("CameraButton").transform.localScale.x < 1 && Find("LightButton").transform.localScale.x < 1);
		Assert.True(Find("reward100").transform.localScale.x < 1);
		MountainRideMemoryHandler.SetCameraTutorialShown("YES");
		var scale = Find("CameraButton").transform.localScale;
		Run("frames 10");
		Assert.Equal(scale, Find("CameraButton").transform.localScale);
		Assert.NotEqual(scale, Find("LightButton").transform.localScale);
	}

	[Fact]
	public void IncomeIsLevelIncomeLessDamageCostNeverBelowZero()
	{
		// Bus index 0 with 500 allowance left earns 50, while bus index 4 with only 160 left earns
		// 0. The saved coins match the income in both cases.
		foreach (var (bus, allowed, income) in new[] { (0, 500, 50), (4, 160, 0) })
		{
			Drive(bus: bus);
			Run("set Bus.BusMovement.totalDamage_Allowed " + allowed, "move Bus 0 0 960");
			Assert.Equal(income, Find("Coins").GetComponent<CoinsScript>().totalIncomeOfPlayer);
			Assert.Equal(income, Coins);
		}

		// Coins that start before the bus is there find it once it is.
		Drive();
		// A copy of the coins object made while the bus is inactive, and run for two frames, still
		// pays 50 once the bus is active again.
		var body = Find("Bus");
		body.SetActive(false);
		var late = ((GameObject)Object.Instantiate(Find("Coins"))).GetComponent<CoinsScript>();
		Run("frames 2");
		body.SetActive(true);
		Run("set Bus.BusMovement.totalDamage_Allowed 500", "move Bus 0 0 960");
		Assert.Equal(50, late.totalIncomeOfPlayer);
	}

	[Fact]
	public void CheckpointTurnsRotationRoundOnLevelsSevenToTen()
	{
		// On indices 6 to 9, which are levels seven to ten, a checkpoint stores a y rotation of
		// 180, while on index 5 it stores 0.
		for (int level = 5; level <= 9; level++)
		{
			Drive(level);
			Run("move Bus 0 0 80");
			Assert.Equal(level >= 6 ? 180 : 0, CheckPoints.CheckpointRotation.y);
		}
	}

	[Fact]
	public void RewardOfferOnlyAfterCheckpointFromLevelThree()
	{
		// Index 1 with a checkpoint and index 2 without one both fall straight to the game-over
		// panel, so the offer needs a level from index 2 and a reached checkpoint.
		foreach (var (level, checkpoint, offer) in new[] { (1, true, false), (2, false, false) })
		{
			Drive(level);
			if (checkpoint) Run("move Bus 0 0 40");
			Run("move Bus 0 50 40", "frames 1");
			Assert.Equal(offer, Find("RewardUI") != null);
			Assert.Equal(!offer, Find("GameOverUI").transform.localScale == Vector3.one);
		}
	}

	[Fact]
	public void RoughGroundDrainsPerWheelBelowFour()
	{
		Drive();
		// A rock placed under one wheel makes OffTyre_Count 1, and one second at that count costs
		// 20 of the allowance.
		Build.Obj("Rock", null, -1.1f, -0.45f, 3.5f - 20).Box(0.5f, 1, 0.5f);
		Run("set Bus.Rigidbody.velocity 0,0,5", "frames 1");
		Assert.Equal(1, Bus.OffTyre_Count);
		float before = Bus.totalDamage_Allowed;
		Run("wait 1");
		Assert.Equal(20, before - Bus.totalDamage_Allowed, 0);
	}

	[Fact]
	public void SteeringStaysWithin540EitherWay()
	{
		Drive();
		// Forty steps of 45 degrees make five full turns, yet the total stops between 540 and 586.
		// The Ended touch releases the wheel before the same turns the other way.
		var circle = Enumerable.Range(1, 40).Select(i => i * 45f).ToArray();
		Steer(circle);
		Assert.InRange(ControlScript.TotalWheelRotated, 540, 586);
		Touch("Wheel", "Ended", 0, 60);
		Steer(circle.Select(a => -a).ToArray());
		Assert.InRange(ControlScript.TotalWheelRotated, -586, -540);
	}

	[Fact]
	public void GearFollowsSpeed()
	{
		Drive();
		// Speed and gear are read right after each rpm set with no frame run in between: 120, 300,
		// 450 and 600 rpm read 23, 57, 85 and 113 in gears 0 to 3.
		foreach (var (rpm, speed, gear) in new[] { (120, 23, 0), (300, 57, 1), (450, 85, 2), (600, 113, 3) })
		{
			Run("set WheelRL.WheelCollider.rpm " + rpm);
			Assert.Equal((speed, gear), ((int)BusMovement.CarSpeed, Bus.gearIndex));
		}
	}
}
