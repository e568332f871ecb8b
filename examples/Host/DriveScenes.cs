// The driving scene (BusGameScene) with its prefabs (five buses from one builder, the storm's bolt,
// spark, light and thunder sound), and the LightningGun scene.
// World: a road along +z (top y 0, x -10..10, z -200..1000), rough ground at x 12..60 (a gap at
// x 10..12), a railing at x -10.75, water at x -45..-25 near z 300, Checkpoint_001..023 at z 40..920,
// the garage at z 620, the tunnel from z 700 to 730 (a trigger at each end), the finish at z 960;
// level i starts at z -20 - 15 i.
// The UI sits around x 1000 under its own camera (the game-over screen behind it, z -30, under another),
// the city map around x 3000.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public const float UiX = 1000, MapX = 3000;
	static Transform[] busPrefabs;
	static Transform sparkPrefab, lightPrefab, boltPrefab;

	static void BusGameScene()
	{
		// First: its Start makes the bus that the other Starts look up.
		var data = Build.Obj("BusDataBase").Add<BusDataBase>();
		var uiCam = Build.Camera("UICamera", UiX, 0, -10);
		uiCam.gameObject.Add<AspectRatio>();
		// The game-over screen has its own camera, behind the UI camera and looking back, so that the
		// game-over and level-complete screens (both with a Home and a PlayAgain) never see each other's buttons.
		var overCam = Build.Camera("GameOverCamera", UiX, 0, -20);
		overCam.transform.localRotation = Quaternion.Euler(0, 180, 0);
		Engine.RegisterAsset("surfaceMaterial", new Material { name = "surfaceMaterial" });
		Engine.RegisterAsset("surfaceAlphaMaterial", new Material { name = "surfaceAlphaMaterial", color = new Color(1, 1, 1, 0.5f) });

		// World
		Ground("Road", 0, -0.5f, 400, 20, 1, 1200, "Road");
		Ground("RoughGround", 36, -0.5f, 400, 48, 1, 1200);
		Ground("Railing", -10.75f, 0.75f, 400, 0.5f, 1.5f, 1200);
		var water = Ground("Water", -35, -1, 300, 20, 2, 100, "Water");
		water.Add<Renderer>(r => r.material = new Material { name = "water", mainTexture = Build.Texture("water") });
		water.Add<ScrollUV>(s => { s.scrollSpeed_X = 0.1f; s.scrollSpeed_Y = 0.05f; });
		Trigger("Tunnel", 0, 700, 20, 2, "Tunnel");
		Trigger("TunnelEnd", 0, 730, 20, 2, "Tunnel");
		for (int i = 1; i <= 23; i++) Trigger("Checkpoint_" + i.ToString("000"), 0, 40 * i, 20, 2);
		Trigger("Finish", 0, 960, 20, 2).Add<LevelComplete>();
		var garage = Build.Obj("Garage", null, 0, 0, 620);
		Trigger("GarageFront", 0, 3, 20, 2, "Garrage").transform.SetParent(garage.transform, false);
		Trigger("GarageBack", 0, -3, 20, 2, "Garrage").transform.SetParent(garage.transform, false);
		Build.Obj("BusStand").Add<BusStand>(s => s.BusStand_Object = Group("Stand", null, 10, 15, 0));
		Build.Obj("SideObjects").Add<SideObjects>(s => s.level = Group("Side", null, 10, -15, 0));
		var banner = Build.Obj("StartBanner", null, 0, 6, -10);
		banner.Add<Renderer>();
		banner.Add<BusStartFinishTextureLocalize>(b => b.localizedTex = Textures("banner", Build.Languages));
		var roadObject = Build.Obj("RoadObject").Add<MarkerObjectScript>(o => o.surfaceOpacity = 0.8f);
		var marker = Build.Obj("RoadMarker").Add<MarkerScript>(m => m.objectScript = roadObject);
		var surface = Build.Obj("RoadSurface", marker.transform);
		surface.Add<Renderer>();
		surface.Add<SurfaceScript>();
		Build.Obj("WeatherManager").Add<WeatherManager>();
		var mainCam = Build.Camera("MainCamera", 0, 5, -40, "MainCamera");
		mainCam.gameObject.Add<SmoothFollow>();

		// City map and its camera
		var map = Build.Obj("CityMap", null, MapX, 0, 0);
		Build.Obj("MapImage", map.transform);
		Build.Obj("BusMarker", map.transform).Add<SpriteRenderer>(r => r.sprite = Build.Sprite("BusMarker"));
		var mapCam = Build.Camera("MapCamera", MapX, 0, -10);
		mapCam.gameObject.Add<AspectRatio_Map>();
		map.Add<CityMap>(c => c.camera_Map = mapCam);

		// UI: children 0 and 1 are the control layouts (left and right steering)
		var ui = Build.Obj("UI", null, UiX, 0, 0);
		var layouts = new[] { Controls("LeftControls", ui.transform, 1, uiCam), Controls("RightControls", ui.transform, -1, uiCam) };
		layouts[1].gameObject.SetActive(false);
		var respawn = Build.Text("RespawnText", null, null, UiX, 1);
		var health = Build.Obj("HealthOffer", ui.transform, 0, 0.5f);
		Build.Text("HealthOfferText", health.transform, null, 0, 1);
		ui.Add<UI_Script>(s => { s.healthIncreasePrefab = health; s.respawnText = respawn; });

		var coins = Build.Text("Coins", ui.transform, null, 5, 4.5f);
		var route = Build.Text("RouteText", ui.transform, null, -5, 4.5f);
		var coinScript = coins.gameObject.Add<CoinsScript>(c =>
		{
			c.routeText = route;
			c.totalIncomeOfLevel = new[] { 100, 120, 140, 160, 180, 200, 220, 240, 260, 280 };
		});
		Build.Text("Timer", ui.transform, null, 0, 4.5f).gameObject.Add<Timer>(t => t.coinScript = coinScript);
		Build.Text("Speed", ui.transform, null, -3, 4.5f).gameObject.Add<Speed>();
		var total = Build.Obj("TotalCoins", ui.transform, 3, 4.5f);
		Build.Text("TotalCoinsText", total.transform);
		total.Add<TotalCoins>();
		var speedGauge = Build.Obj("SpeedGauge", ui.transform, -1, -4);
		Build.Obj("SpeedBar", speedGauge.transform).Add<Image>(i => i.fillAmount = 0);
		var speedText = Build.Text("SpeedText", speedGauge.transform, null, 0, -0.5f);
		Build.Obj("Needle", speedGauge.transform).Add<SpeedMetre>(m => m.speedText = speedText);
		var damageGauge = Build.Obj("DamageGauge", ui.transform, -7.5f, 2);
		Build.Obj("DamageFrame", damageGauge.transform);
		Build.Obj("DamageMetre", damageGauge.transform).Add<Image>().gameObject.Add<DamageMetre>();
		Build.Obj("TopBlink", damageGauge.transform, 0, 10.45f);
		Build.Text("CheckpointText", ui.transform, null, 0, 3);
		var repair = Build.Obj("RepairButton", ui.transform, 0, -4).Box(1, 1);
		repair.Add<Image>();
		repair.Add<RepairVehicle>(r => r.repairSign = Build.Sprites("RepairSign", 2));

		// Pause menu: 0 pause button, 1 pause bar (Resume, Retry, Quit), 2 countdown
		var pause = Build.Obj("PauseMenu", ui.transform);
		Build.Button("PauseButton", pause.transform, 7.5f, 4.3f, 0.9f, 0.9f);
		var bar = Build.Obj("PauseBar", pause.transform, 0, 1.5f);
		bar.Add<Animator>();
		Build.Button("Resume", bar.transform, -2, 0, 1.5f, 0.8f);
		Build.Button("Retry", bar.transform, 0, 0, 1.5f, 0.8f);
		Build.Button("Quit", bar.transform, 2, 0, 1.5f, 0.8f);
		var countDown = Build.Obj("CountDown", pause.transform);
		countDown.Add<SpriteRenderer>(r => { r.sprite = Build.Sprite("CountDown"); r.enabled = false; });
		countDown.Add<Animator>().events.Add(("CountDown", "DeactivateCountDown", 3f));
		countDown.Add<CountDown>();
		Build.Button("CameraButton", ui.transform, 6.2f, 4.3f, 0.9f, 0.9f).Add<CameraButtonHighlight>();
		Build.Button("LightButton", ui.transform, 4.9f, 4.3f, 0.9f, 0.9f).Add<LightButtonHighlight>();
		var lightControl = Build.Obj("LightControl", ui.transform, 3.6f, 3);
		Build.Button("UpperLight", lightControl.transform, 0, 0.8f, 0.6f, 0.6f);
		Build.Button("MidLight", lightControl.transform, 0, 0, 0.6f, 0.6f);
		Build.Button("DipperLight", lightControl.transform, 0, -0.8f, 0.6f, 0.6f);
		pause.Add<PauseMenuUI>(p =>
		{
			p.camera = uiCam; p.lightControl = lightControl;
			p.pauseBtn_Sprite = Build.Sprites("PauseButton", 2); p.resumeBtn_Sprite = Build.Sprites("Resume", 2);
			p.retryBtn_Sprite = Build.Sprites("Retry", 2); p.quitBtn_Sprite = Build.Sprites("Quit", 2);
		});

		// Game over: 0 screen (Home, PlayAgain), 1 info (0 row with the damage cost text, 1 time text);
		// facing its camera, so its x runs right to left.
		var overUI = Build.Obj("GameOverUI", null, UiX, 0, -30);
		var overScreen = Build.Obj("GameOverScreen", overUI.transform);
		Build.Button("Home", overScreen.transform, 2, -3, 1.5f, 1);
		Build.Button("PlayAgain", overScreen.transform, -2, -3, 1.5f, 1);
		var info = Build.Obj("GameOverInfo", overUI.transform);
		Build.Text("GameOverDamageCost", Build.Obj("DamageCostRow", info.transform, 0, 1).transform);
		Build.Text("GameOverTime", info.transform);
		overUI.Add<GameOverUI>(g =>
		{
			g.camera = overCam; g.Coins = coins.gameObject;
			g.homeBtn_Sprite = Build.Sprites("Home", 2); g.retryBtn_Sprite = Build.Sprites("PlayAgain", 2);
		});
		overUI.transform.localScale = Vector3.zero;
		var rewardUI = Build.Obj("RewardUI", null, UiX, 0, 0);
		Build.Text("RewardOfferText", rewardUI.transform, null, 0, 1);
		rewardUI.SetActive(false);
		Build.Obj("GameOver").Add<GameOver>(g => { g.GameOverUI = overUI.transform; g.UI = ui; g.RewardUI = rewardUI; g.respawnText = respawn; });

		// Level complete: 0 screen, its child 0 the buttons Home, PlayAgain, NextLevel, reward100
		var doneUI = Build.Obj("LevelCompleteUI", null, UiX, 0, 0);
		var buttons = Build.Obj("Buttons", Build.Obj("LevelCompleteScreen", doneUI.transform).transform);
		Build.Button("Home", buttons.transform, -4.5f, -3, 1.5f, 1);
		Build.Button("PlayAgain", buttons.transform, -1.5f, -3, 1.5f, 1);
		Build.Button("NextLevel", buttons.transform, 1.5f, -3, 1.5f, 1);
		Build.Button("reward100", buttons.transform, 4.5f, -3, 1.5f, 1).Add<ButtonScaleAnim>();
		doneUI.Add<LevelCompleteUI>(l =>
		{
			l.camera = uiCam; l.Coins = coins.gameObject;
			l.TripValue_Text = Build.Text("TripValue", doneUI.transform, null, 0, 2);
			l.DamageCost_Text = Build.Text("DamageCost", doneUI.transform, null, 0, 1);
			l.TripIncome_Text = Build.Text("TripIncome", doneUI.transform, null, 0, 0);
			l.timeTaken_Text = Build.Text("TimeTaken", doneUI.transform, null, 0, -1);
			l.CoinText = Build.Text("CoinText", doneUI.transform, null, 5, 4);
			l.homeBtn_Sprite = Build.Sprites("Home", 2); l.retryBtn_Sprite = Build.Sprites("PlayAgain", 2);
			l.nextLevelBtn_Sprite = Build.Sprites("NextLevel", 2); l.reward = Build.Sprites("reward100", 2);
		});

		// The bus data: prefabs, level start positions and rotations, the follow camera and pad sprites
		if (busPrefabs == null || !busPrefabs[0])
		{
			busPrefabs = new Transform[5];
			for (int i = 0; i < 5; i++) busPrefabs[i] = Engine.Prefab(BusPrefab(i)).transform;
		}
		data.Buses = busPrefabs;
		data.startVector_Position = new Vector3[10];
		data.startVector_Rotation = new Vector3[10];
		for (int i = 0; i < 10; i++)
		{
			data.startVector_Position[i] = new Vector3(0, 0, -20 - 15 * i);
			data.startVector_Rotation[i] = new Vector3(0, i >= 6 ? 180 : 0, 0);
		}
		data.camera = mainCam.transform;
		var left = layouts[0].transform;
		data.GasPad = left.GetChild(0).gameObject; data.BrakePad = left.GetChild(1).gameObject; data.Wheels = left.GetChild(2).gameObject;
		data.gasPad_Sprite = layouts[0].gasPad_Sprite; data.brakePad_Sprite = layouts[0].brakePad_Sprite;
		data.wheel_Sprite = Build.Sprites("SteeringWheel", 5);
	}

	// A solid box centred at (x, y, z).
	static GameObject Ground(string name, float x, float y, float z, float w, float h, float d, string tag = null)
	{
		return Build.Obj(name, null, x, y, z, tag).Box(w, h, d);
	}

	// A trigger standing on the road at (x, 0, z), 6 high.
	static GameObject Trigger(string name, float x, float z, float w, float d, string tag = null)
	{
		var go = Build.Obj(name, null, x, 0, z, tag);
		go.Add<BoxCollider>(c => { c.size = new Vector3(w, 6, d); c.center = new Vector3(0, 3, 0); c.isTrigger = true; });
		return go;
	}

	// n inactive objects in a row under a parent, one a level.
	static GameObject[] Group(string name, Transform parent, int n, float x, float z)
	{
		var list = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			list[i] = Build.Obj(name + i, parent, x, 0, z - 15 * i);
			list[i].SetActive(false);
		}
		return list;
	}

	static Texture[] Textures(string name, string[] keys)
	{
		var list = new Texture[keys.Length];
		for (int i = 0; i < keys.Length; i++) list[i] = Build.Texture(name + "_" + keys[i]);
		return list;
	}

	// One control layout: 0 gas pad, 1 brake pad, 2 wheel, 3 gear holder (its child 0 the reverse lever, with a blink).
	// side 1 puts the wheel on the left, -1 on the right.
	static ControlScript Controls(string name, Transform ui, float side, Camera cam)
	{
		var go = Build.Obj(name, ui);
		Build.Button("GasPad", go.transform, 6.8f * side, -3.4f, 1.6f, 2.2f, "GasPad");
		Build.Button("BrakePad", go.transform, 4.6f * side, -3.6f, 1.8f, 1.6f, "BrakePad");
		Build.Button("Wheel", go.transform, -5.6f * side, -2.4f, 3.4f, 3.4f, "Wheel");
		var gear = Build.Obj("GearBox", go.transform, 7.3f * side, 0.6f);
		var lever = Build.Button("ReverseLever", gear.transform, 0, 1.22f, 0.8f, 0.8f, "ReverseButton");
		Build.Obj("ReverseBlink", lever.transform).Add<SpriteRenderer>();
		return go.Add<ControlScript>(c =>
		{
			c.camera = cam;
			c.gasPad_Sprite = Build.Sprites("GasPad", 5); c.gasPad_Sprite_Down = Build.Sprites("GasPadDown", 5);
			c.brakePad_Sprite = Build.Sprites("BrakePad", 5); c.brakePad_Sprite_Down = Build.Sprites("BrakePadDown", 5);
			c.reverseButtonSprite = Build.Sprites("Reverse", 2); c.driveButtonSprite = Build.Sprites("Drive", 2);
		});
	}

	// One bus: root child 0 the body, 1 the damage collider, 2 "AudioSource" (one-shot sounds).
	// Body children: 0 wheel colliders (each with a TerrainDetector child), 1 wheel meshes, 2 weather
	// (snow, rain with the thunder cloud), 3 CentreOfMass, 4 DriverCamera, 5 Spotlight, 6 SteeringWheel.
	static GameObject BusPrefab(int index)
	{
		var root = Build.Obj("Bus" + (index + 1));
		var body = Build.Obj("Bus", root.transform, 0, 0, 0, "Bus");
		body.Add<Rigidbody>(r => r.mass = 5000 + 1000 * index);
		body.Add<BoxCollider>(c => { c.size = new Vector3(2.5f, 2, 10); c.center = new Vector3(0, 1.6f, 0); });
		body.Add<AudioSource>();
		body.Add<CheckPoints>();
		body.Add<GarageDetector>();
		var colliders = Build.Obj("WheelColliders", body.transform);
		var meshes = Build.Obj("WheelMeshes", body.transform);
		var weather = Build.Obj("Weather", body.transform);
		var com = Build.Obj("CentreOfMass", body.transform, 0, 0.8f, 0);
		Build.Obj("DriverCamera", body.transform, -0.6f, 2.2f, 4).Add<Camera>();
		Build.Obj("Spotlight", body.transform, 0, 1.5f, 5).Add<Light>();
		Build.Obj("SteeringWheel", body.transform, -0.6f, 1.8f, 4.2f, "SteeringWheel");

		string[] names = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
		var wheels = new WheelCollider[4];
		var wheelMeshes = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			float x = i % 2 == 0 ? -1.1f : 1.1f, z = i < 2 ? 3.5f : -3.5f;
			var wheel = Build.Obj(names[i], colliders.transform, x, 0.5f, z);
			wheels[i] = wheel.Add<WheelCollider>(w =>
			{
				w.radius = 0.5f; w.suspensionDistance = 0.2f;
				w.suspensionSpring = new JointSpring { spring = 35000, damper = 4500 };
				w.forwardFriction = new WheelFrictionCurve { extremumValue = 1, asymptoteValue = 0.5f };
				w.sidewaysFriction = new WheelFrictionCurve { extremumValue = 1, asymptoteValue = 0.75f };
			});
			Build.Obj("TerrainDetector", wheel.transform).Add<TerrainDetector>();
			wheelMeshes[i] = Build.Obj(names[i] + "_Mesh", meshes.transform, x, 0, z).transform;
		}
		body.Add<AntiRoll>(a => { a.WheelL = wheels[0]; a.WheelR = wheels[1]; });
		body.Add<AntiRoll>(a => { a.WheelL = wheels[2]; a.WheelR = wheels[3]; });

		var snow = Build.Obj("Snow", weather.transform, 0, 10, 0);
		snow.Add<ParticleEmitter>();
		var rain = Build.Obj("Rain", weather.transform, 0, 10, 0);
		rain.Add<ParticleEmitter>();
		Build.Obj("ThunderCloud", rain.transform, 0, 20, 0).Add<ThunderCloud>(t =>
		{
			t.thunderbolt = BoltPrefab(); t.frequency = 2; t.range = 8; t.timeOut = 0.5f; t.maxDistance = 120;
		});
		snow.SetActive(false);
		rain.SetActive(false);

		body.Add<BusMovement>(b =>
		{
			b.WheelFL = wheels[0]; b.WheelFR = wheels[1]; b.WheelRL = wheels[2]; b.WheelRR = wheels[3];
			b.WheelFL_Trans = wheelMeshes[0]; b.WheelFR_Trans = wheelMeshes[1]; b.WheelRL_Trans = wheelMeshes[2]; b.WheelRR_Trans = wheelMeshes[3];
			b.CentreOfMass = com.transform;
			b.BusIndex = index;
			b.BusDamage_Cost = new[] { 100, 120, 140, 160, 200 }[index];
			b.busEngine = Build.Clip("busEngine"); b.busEngine_reverse = Build.Clip("busEngineReverse"); b.busEngineFaulty = Build.Clip("busEngineFaulty");
			b.snowObject = snow; b.rainObject = rain;
		});

		var damage = Build.Obj("DamageCollider", root.transform);
		damage.Add<Rigidbody>();
		damage.Add<BoxCollider>(c => { c.size = new Vector3(2.7f, 2, 10.2f); c.center = new Vector3(0, 1.6f, 0); });
		damage.Add<DamageOnCollision>();

		var sounds = Build.Obj("AudioSource", root.transform);
		sounds.Add<AudioSource>();
		sounds.Add<AudioSource>();
		sounds.Add<OneShotAudioPlay>(o =>
		{
			o.Brake = Build.Clip("Brake"); o.Impact = Build.Clip("Impact"); o.OffTrack = Build.Clip("OffTrack");
			o.engineBreakDown = Build.Clip("EngineBreakDown"); o.explosion = Build.Clip("Explosion");
			o.ScreenChange_Sound = Build.Clip("ScreenChange"); o.popUp_Sound = Build.Clip("PopUp");
		});
		return root;
	}

	// The storm's bolt with its spark, light and thunder-sound prefabs.
	static Transform BoltPrefab()
	{
		if (boltPrefab) return boltPrefab;
		var sound = Build.Obj("ThunderSound");
		sound.Add<AudioSource>(a => a.clip = Build.Clip("Thunder"));
		sound.Add<ThunderDelay>(d => d.timeOut = 3);
		var bolt = Build.Obj("Thunderbolt");
		bolt.Add<LineRenderer>();
		bolt.Add<ParticleEmitter>();
		bolt.Add<Thunderbolt>(t => { t.spark = SparkPrefab(); t.lightningLight = LightPrefab(); t.thunderSound = Engine.Prefab(sound).transform; });
		return boltPrefab = Engine.Prefab(bolt).transform;
	}

	static Transform SparkPrefab()
	{
		if (sparkPrefab) return sparkPrefab;
		var spark = Build.Obj("Spark");
		spark.Add<LineRenderer>();
		spark.Add<ParticleEmitter>();
		spark.Add<SubLightning>();
		return sparkPrefab = Engine.Prefab(spark).transform;
	}

	static Transform LightPrefab()
	{
		if (lightPrefab) return lightPrefab;
		var light = Build.Obj("LightningLight");
		light.Add<Light>();
		return lightPrefab = Engine.Prefab(light).transform;
	}

	// Two beams ahead of the camera: Beam1 faces the wall 10 units ahead, Beam2 faces sideways into open space.
	static void LightningGun()
	{
		Build.Camera("MainCamera", 0, 1, -10, "MainCamera");
		Build.Obj("Wall", null, 0, 1, 10).Box(10, 10, 1);
		var beams = new[] { Beam("Beam1", 0, 0), Beam("Beam2", 3, 90) };
		Build.Obj("LightningGun").Add<weaponOnAndOff>(w => w.lightnings = beams);
	}

	static GameObject Beam(string name, float x, float turn)
	{
		var go = Build.Obj(name, null, x, 1, 0);
		go.transform.localRotation = Quaternion.Euler(0, turn, 0);
		go.Add<LineRenderer>();
		go.Add<ParticleEmitter>();
		go.Add<Lightning>(l =>
		{
			l.updateDistance = true; l.maxDistance = 30; l.sparks = true; l.spread = 0.5f;
			l.createLight = true; l.glow = true; l.spark = SparkPrefab(); l.lightObj = LightPrefab();
		});
		return go;
	}
}
