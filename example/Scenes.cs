/*
 * Registers builders for the "Start" and "Game" scenes with EngineLoop and sets which physics
 * layers collide; Player.Boot calls Register before it loads a level. BuildStart makes the loading
 * doors and their camera. BuildGame creates the managers, three cameras, the menu and run screens
 * as prefab builders and the roads through Road, then wires the GameManager last to the run
 * camera, backdrops, blink, flash and truck builders made before it. Player finds objects by name
 * ("ScreenManager", collider names) and prints screens by the names given here, so renaming
 * changes what commands can reach.
 */
using UnityEngine;
using static Example.Build;

namespace Example
{
	/// <summary>
	/// The two scenes as Unity would load them: scene 0 ("Start") holds the loading doors, "Game" the
	/// rest. Only what the scripts' fields and look-ups reach is built; placeholders stand for art.
	/// </summary>
	static class Scenes
	{
		public static void Register()
		{
			EngineLoop.RegisterScene("Start", BuildStart);
			EngineLoop.RegisterScene("Game", BuildGame);
			// The collision matrix is process-wide physics state, not a scene object, so it is set
			// once here and not inside a scene builder.
			SetLayerMatrix();
		}

		/// <summary>Only these layer pairs collide; every other pair is ignored.</summary>
		static void SetLayerMatrix()
		{
			// IgnoreLayerCollision acts both ways and covers a layer paired with itself, so after
			// this loop nothing collides, not even two objects on one layer. The five calls below
			// turn single pairs back on: Truck (9) never meets Obstacle (12), while Damage (16)
			// does.
			for (int a = 0; a < 32; a++)
				for (int b = 0; b < 32; b++)
					Physics.IgnoreLayerCollision(a, b, true);
			Physics.IgnoreLayerCollision(Layer.Truck, Layer.Path, false);
			Physics.IgnoreLayerCollision(Layer.Roof, Layer.Path, false);
			Physics.IgnoreLayerCollision(Layer.Collector, Layer.Pickup, false);
			Physics.IgnoreLayerCollision(Layer.Damage, Layer.Obstacle, false);
			Physics.IgnoreLayerCollision(Layer.Crate, Layer.BonusTruck, false);
		}

		static void BuildStart()
		{
			// At z -10 this orthographic camera faces the doors around z 0, and its mask holds
			// only the Gui layer.
			Camera camera = Build.Camera("Loading Camera", null, true, 1 << Layer.Gui, 10);
			camera.transform.position = new Vector3(0, 0, -10);
			camera.gameObject.AddComponent<ResizeCamera>();
			GameObject root = Obj("GameLoadingScreen", null);
			// The Gui layer is set before the doors are built, so the doors and their texts
			// inherit it through Obj.
			root.layer = Layer.Gui;
			GameLoadingScreen loading = root.AddComponent<GameLoadingScreen>();
			loading._camera = camera.gameObject;
			loading._top = Quad("TopDoor", root.transform, 0, 0, 10.24f, 3.84f).transform;
			loading._bottom = Quad("BottomDoor", root.transform, 0, 0, 10.24f, 3.84f).transform;
			// Each text is a child of its door and moves with it. The door's 3.84 vertical scale
			// carries over, so a local 0.2 is 0.768 units from the door's centre.
			loading._topText = Text("TopText", loading._top, 0, 0.2f, "Loading");
			loading._bottomText = Text("BottomText", loading._bottom, 0, -0.2f, "Loading");
		}

		static void BuildGame()
		{
			GameObject sound = Obj("SoundHandler", null);
			sound.AddComponent<AudioSource>();
			SoundHandler sounds = sound.AddComponent<SoundHandler>();
			foreach (var f in typeof(SoundHandler).GetFields())
				if (f.FieldType == typeof(AudioClip)) f.SetValue(sounds, new AudioClip { name = f.Name });
			sound.AddComponent<DoNotDistroyOnLoad>();

			// Repeat runs i from 0 to 6 and names each entry by CarType; truck 3, for example,
			// stores 7 for each of its four stats.
			InitialCarProperties initial = Obj("InitialCarProperties", null).AddComponent<InitialCarProperties>();
			// Each stat starts at level 1, stored as level + 2 x truck index.
			initial._CarProperties = Repeat(7, i => new CarProperties
			{
				_CarName = ((CarType)i).ToString(),
				_CurFuelCapacity = 1 + 2 * i,
				_CurBoost = 1 + 2 * i,
				_CurDamageResistance = 1 + 2 * i,
				_CurScoreMultiplier = 1 + 2 * i
			});

			// The menu backdrop and its own camera, removed when a run starts.
			Camera backdropCamera = Build.Camera("Backdrop Camera", null, true, 1 << Layer.Backdrop, -1);
			// The backdrop and its camera sit at y 100, away from the road near the origin. A
			// depth of -1 draws this camera before the others, and its mask holds only the
			// Backdrop layer.
			backdropCamera.transform.position = new Vector3(0, 100, -10);
			GameObject backdrop = Quad("MenuBackdrop", null, 0, 100, 1, 1, 10);
			backdrop.layer = Layer.Backdrop;
			BackGroundHandler backGround = backdrop.AddComponent<BackGroundHandler>();
			backGround._BGCamera = backdropCamera;
			// One material for each Environment value from 1 to 3.
			backGround._BGMaterials = Repeat(3, i => Material("Backdrop" + (Environment)(i + 1)));
			// The rays are made after the backdrop's layer is set, so they inherit the Backdrop
			// layer; -0.1 puts them in front of it.
			Quad("Rays", backdrop.transform, 0, 0, 1, 1, -0.1f).AddComponent<BGRotation>();

			// The garage: the seven trucks on show, found by tag "Car".
			GameObject garage = Obj("Garage", null, 0, -60, 30);
			garage.tag = "Car";
			GameObject container = Obj("TruckContainer", garage.transform);
			CirclePoint circle = container.AddComponent<CirclePoint>();
			circle._parent = garage.transform;
			// Seven quads, Truck1 to Truck7, all at the container's origin; nothing here spreads
			// them out.
			circle._Truck = Repeat(7, i => Quad("Truck" + (i + 1), container.transform, 0, 0, 3, 1.5f).transform);

			// The GUI camera renders the screens plus the Crate and BonusTruck layers used on the
			// daily bonus screen. Its depth of 1 draws it after the run camera at 0 and the
			// backdrop camera at -1.
			Camera gui = Build.Camera("GUI Camera", null, true, 1 << Layer.Gui | 1 << Layer.Crate | 1 << Layer.BonusTruck, 1);
			gui.transform.eulerAngles = new Vector3(0, CirclePoint.DefaultRotation(0), 0);
			gui.farClipPlane = 100;

			// Player.Screens finds this object by the name "ScreenManager".
			GameObject screenManager = Obj("ScreenManager", null);
			ScreenHandler screens = screenManager.AddComponent<ScreenHandler>();
			screens._GUICamera = gui;
			// Player.CurrentScreen reports the first entry whose GUIItemsHandler component has the
			// current screen's type, so each entry needs such a component of a type no earlier
			// entry uses, and the name given here is what Player prints.
			screens._Screens = new[]
			{
				Screen("MainMenu", MainMenu), Screen("ShopScreen", Shop), Screen("FreeCoins", FreeCoins),
				Screen("SettingsScreen", Settings), Screen("MissionScreen", Missions), Screen("CreditScreen", Credit),
				Screen("DailyBonus", DailyBonusScreen), Screen("LoadingScreen", Loading), Screen("GamePlayGUIScreen", GamePlay),
				Screen("GamePause", Pause), Screen("ReviveScreen", Revive), Screen("GameOver", GameOver)
			};

			// The run camera is perspective and sees only the default, Truck, Path, Obstacle and
			// Pickup layers, so Gui and Hidden objects never show in it. It starts inactive and
			// goes to GameManager as _Camera.
			Camera run = Build.Camera("Main Camera", null, false, 1 << 0 | 1 << Layer.Truck | 1 << Layer.Path | 1 << Layer.Obstacle | 1 << Layer.Pickup, 0);
			run.tag = "MainCamera";
			run.transform.position = new Vector3(0, 2, -10);
			CameraFallow follow = run.gameObject.AddComponent<CameraFallow>();
			follow._CameraOffset = new Vector3(3, 2, -10);
			follow._Layer = 1 << Layer.Path;
			run.gameObject.AddComponent<CameraShake>();
			run.gameObject.SetActive(false);

			InputHandler input = Obj("InputHandler", null).AddComponent<InputHandler>();
			// InputHandler gets the GUI camera, the one whose mask holds the screens' buttons.
			input._Camera = gui;

			ParticleManager particles = Obj("ParticleManager", null).AddComponent<ParticleManager>();
			particles._CoinCollectionPrefab = Effect("CoinCollectEffect");
			particles._FuelCollectionPrefab = Effect("FuelCollectEffect");
			// Unlike the plain effects, the explosion's builder also adds an Explosionscript with
			// radius, power, intensity and destroy time set.
			particles._CarExplosionPrefab = EngineLoop.Prefab(() =>
			{
				GameObject go = Obj("CarExplosion", null);
				go.AddComponent<ParticleSystem>();
				Explosionscript blast = go.AddComponent<Explosionscript>();
				blast.radius = 5; blast.power = 200; blast.intensity = 1; blast.DestroyTime = 2;
				return go;
			});
			particles._TrophyCollectedPrefab = Effect("TrophyEffect");
			// The daily bonus coins are on the Gui layer, so the GUI camera's mask covers them.
			particles._DailyBonus = EngineLoop.Prefab(() =>
			{
				GameObject go = Obj("DailyBonusCoins", null);
				go.layer = Layer.Gui;
				go.AddComponent<ParticleSystem>();
				go.AddComponent<MoveCionsCenter>();
				return go;
			});
			particles._HighScoreParticle = Effect("HighScoreEffect");

			// The TextInitializer sits 50 units up, with its six texts one unit apart from y 50 to
			// 55.
			TextInitializer textInit = Obj("TextInitializer", null, 0, 50).AddComponent<TextInitializer>();
			textInit._dummyText = Text("Dummy", textInit.transform, 0, 0);
			textInit._dummyWhiteText = Text("DummyWhite", textInit.transform, 0, 1);
			textInit._dummyRedText = Text("DummyRed", textInit.transform, 0, 2);
			textInit._dummyBlueText = Text("DummyBlue", textInit.transform, 0, 3);
			textInit._dummyBlackText = Text("DummyBlack", textInit.transform, 0, 4);
			textInit._dummyGreenText = Text("DummyGreen", textInit.transform, 0, 5);

			TextureSetting textures = Obj("TextureSetting", null).AddComponent<TextureSetting>();
			// Twenty-nine materials, Game0 to Game28, each with its own 4 by 4 texture.
			textures._gameMaterial = Repeat(29, i => new Material { name = "Game" + i, mainTexture = new Texture2D(4, 4) });

			// The road of every environment, laid out by PathHandlerNew; built before it and before the run backdrop.
			PathHandlerNew path = Obj("PathHandler", null).AddComponent<PathHandlerNew>();
			// Each call builds 20 inactive pieces (start, revive and six for each of three
			// difficulties), so the three environments add 60.
			path._cityPath = Road.Environment("City");
			path._forestPath = Road.Environment("Forest");
			path._desertPath = Road.Environment("Desert");

			// The run backdrop sits far behind the road at z 60, starts inactive, and is the only
			// entry in GameManager's _SceneObjects.
			GameObject runBackdrop = Quad("RunBackdrop", null, 0, 3, 1, 1, 60);
			BackgroundScroller scroller = runBackdrop.AddComponent<BackgroundScroller>();
			// The cast makes Repeat infer Texture rather than Texture2D, so the result is a
			// Texture array.
			scroller._bgMaterial = Repeat(3, i => (Texture)new Texture2D(4, 4) { name = "RunBackdrop" + (Environment)(i + 1) });
			scroller._ScrollingSpeed = 0.002f;
			runBackdrop.SetActive(false);

			GameObject blinkRoot = Obj("Blink", null, 0, 0, -8);
			// The blink root takes the Gui layer before its doors and text are made, so they
			// inherit it. At z -8 it sits in front of the other GUI objects, with the top door at
			// y 3.84 and the bottom door at -3.84.
			blinkRoot.layer = Layer.Gui;
			BlinkAnimation blink = blinkRoot.AddComponent<BlinkAnimation>();
			blink._topDoor = Quad("BlinkTop", blinkRoot.transform, 0, 3.84f).transform;
			blink._bottomDoor = Quad("BlinkBottom", blinkRoot.transform, 0, -3.84f).transform;
			blink._topDoor.gameObject.AddComponent<ScaleBlinkDoor>();
			blink._bottomDoor.gameObject.AddComponent<ScaleBlinkDoor>();
			blink._blinkText = Text("BlinkText", blinkRoot.transform, 0, 0);

			GameObject light = Obj("Directional Light", null);
			light.AddComponent<Light>();

			// A 10.24 by 7.68 quad on the Gui layer. Its renderer and collider both start switched
			// off, so it can be neither seen nor tapped until GameManager, which receives it as
			// _flashBg, turns them on.
			GameObject flash = Quad("FlashBg", null, 0, 0, 10.24f, 7.68f, -9);
			flash.layer = Layer.Gui;
			flash.AddComponent<BoxCollider>();
			flash.renderer.enabled = false;
			flash.collider.enabled = false;

			GameObject manager = Obj("GameManager", null);
			manager.AddComponent<AudioSource>();
			GameManager game = manager.AddComponent<GameManager>();
			game._directionlight = light;
			// The manager gets the run camera's mask, the same five layer bits.
			game.layer = run.cullingMask;
			game._GamePlayTune = new AudioClip { name = "GamePlayTune" };
			game._Camera = run.gameObject;
			game._blinkObject = blinkRoot;
			game._flashBg = flash;
			game._SceneObjects = new[] { runBackdrop };
			game._uiObjects = new[] { garage, backdrop, backdropCamera.gameObject };
			// Each builder captures Repeat's own parameter rather than a shared loop variable, so
			// each keeps its own CarType from 0 to 6.
			game._Trucks = Repeat(7, i => EngineLoop.Prefab(() => Truck.Make((CarType)i)));
			game._FuelDownCondition = TextEffect("FuelOverEffect", "OUT OF FUEL");
			game._PerfectLandingExtraEffect = TextEffect("PerfectLandingEffect", "+500");
		}

		static GameObject Effect(string name)
		{
			// A builder that creates an object named after the effect with only a ParticleSystem,
			// handed to EngineLoop.Prefab like the screens.
			return EngineLoop.Prefab(() =>
			{
				GameObject go = Obj(name, null);
				go.AddComponent<ParticleSystem>();
				return go;
			});
		}

		static TextEffectManager TextEffect(string name, string text)
		{
			TextMesh mesh = Text(name, null, 0, 1, text);
			mesh.gameObject.layer = Layer.Gui;
			// Text gave a local y of 1 with no parent; this world position also moves the text to
			// z -2, in front of the screens. The layer is set after Text, but the text has no
			// children that would need to inherit it.
			mesh.transform.position = new Vector3(0, 1, -2);
			return mesh.gameObject.AddComponent<TextEffectManager>();
		}

		static GameObject Screen(string name, System.Action<GameObject> fill)
		{
			return EngineLoop.Prefab(() =>
			{
				GameObject root = new GameObject(name);
				// The Gui layer goes on the root before fill runs, so every child fill makes
				// through Obj inherits it. Player.ScreenPointOf only reports a collider whose
				// layer is in an enabled camera's mask, so a child moved to another layer can't be
				// tapped unless a camera renders that layer.
				root.layer = Layer.Gui;
				fill(root);
				return root;
			});
		}

		#region Menu screens
		static void MainMenu(GameObject root)
		{
			// The main menu: coin count, title, two button columns 0.9 apart at x -4.3 and 4.3,
			// the play and browse buttons, the locked pop-up and a wheel of seven stat panels.
			Transform t = root.transform;
			MainMenuHandler menu = root.AddComponent<MainMenuHandler>();
			root.AddComponent<ObjectRotation>();
			menu._coinCollected = Text("Coins", t, 3.5f, 3.4f);
			menu._gameTitle = Text("Title", t, 0, 3.4f, "TRUCKS").transform;
			menu._freeCoin = Button("BtnFreeCoins", t, -4.3f, 2.5f).transform;
			menu._dailyBonus = Button("BtnDailyBonus", t, -4.3f, 1.6f).transform;
			// The badge is a child of the daily bonus button, 0.1 in front of it, and starts
			// inactive.
			menu._dailyBonusNotification = Quad("DailyBonusBadge", menu._dailyBonus, 0.6f, 0.3f, 0.3f, 0.3f, -0.1f);
			menu._dailyBonusNotification.AddComponent<AnimatNotification>();
			menu._dailyBonusNotification.SetActive(false);
			menu._missionBtn = Button("BtnMission", t, -4.3f, 0.7f).transform;
			menu._GCBtn = Button("BtnGC", t, -4.3f, -0.2f).transform;
			Button("BtnSetting", t, 4.3f, 2.5f);
			Button("BtnAdd", t, 4.3f, 1.6f);
			menu._removeAdsBtn = Button("BtnRemoveAds", t, 4.3f, 0.7f).gameObject;
			menu._Btngiftiz = Button("Btngiftiz", t, 4.3f, -0.2f);
			menu._playCashBtn = Button("BtnCashPlay", t, 4.3f, -1.1f);
			menu._playBtn = Button("BtnPlay", t, 0, -3.1f);
			menu._PrevButton = Button("BtnUp", t, -1.2f, 2.6f);
			menu._NextButton = Button("BtnDown", t, 1.2f, 2.6f);
			menu.TimerObject = Text("Timer", menu._dailyBonus, 0, -0.35f).gameObject;
			menu._popUpObj = Quad("LockedPopUp", t, 0, 0, 1, 1, -1);
			// Zero scale hides the pop-up and its text without deactivating them.
			menu._popUpObj.transform.localScale = Vector3.zero;
			Text("LockedText", menu._popUpObj.transform, 0, 0, "LOCKED: BUY THIS TRUCK FIRST");
			TEXTMOVEMENT notice = Obj("Notice", t, 0, -2.4f).AddComponent<TEXTMOVEMENT>();
			notice._notificationText = Text("NoticeText", notice.transform, 0, 0, "Unlock by completing missions");
			// Both notice texts say the same thing, the second 13 units to the right of the first.
			notice._dummyText = Text("NoticeDummy", notice.transform, 13, 0, "Unlock by completing missions");

			// These meshes come from Build's cache, so the same name used elsewhere gives the same
			// instance.
			menu._gNorm = Mesh("Giftiz"); menu._gEnable = Mesh("Giftiz Enabled");
			menu._fullyupgrade = Mesh("Fully Upgraded");
			menu._normalState = Mesh("Play"); menu._selectedState = Mesh("Play Selected"); menu._disablestate = Mesh("Play Locked");
			menu._BarMesh = Repeat(5, i => Mesh("Bar Level " + (i + 1)));

			// One panel of stats a truck, on a wheel that turns the shown truck's panel to the top.
			const float radius = 12f;
			// The holder sits 11.1 below the panel row, so a panel at angle 90 lands at local (0,
			// 12) and its centre at y 0.9 in the menu root.
			menu._propertiesHolder = Obj("Properties", t, 0, 0.9f - radius).transform;
			menu._FuelBar = new GameObject[7]; menu._BoostTimingBar = new GameObject[7];
			menu._DamageResistanceBar = new GameObject[7]; menu._ScoreMultiplierBar = new GameObject[7];
			menu._FuelBtn = new NormalGUIButton[7]; menu._BoostTimingBtn = new NormalGUIButton[7];
			menu._DamageResistanceBtn = new NormalGUIButton[7]; menu._ScoreMultiplierBtn = new NormalGUIButton[7];
			menu._FuelCostText = new TextMesh[7]; menu._boostTimingCostText = new TextMesh[7];
			menu._damageCostText = new TextMesh[7]; menu._scoreMultiplierCostText = new TextMesh[7];
			menu._lockObject = new GameObject[7];
			for (int i = 0; i < 7; i++)
			{
				// Example: i = 4 gives 449.94, just under 90 after a full turn, so panel 5 starts
				// near the top and almost upright. Each following panel sits 51.42 degrees further
				// clockwise.
				float angle = 90 + 565.62f - i * 51.42f;
				GameObject panel = Obj("Panel" + (i + 1), menu._propertiesHolder,
					radius * Mathf.Cos(angle * Mathf.Deg2Rad), radius * Mathf.Sin(angle * Mathf.Deg2Rad));
				// Turning each panel by angle minus 90 points its local up away from the wheel's
				// centre.
				panel.transform.localEulerAngles = new Vector3(0, 0, angle - 90);
				Transform p = panel.transform;
				// out arguments can be array elements, so Stat fills the button and cost arrays in
				// the same call that returns the bar.
				menu._FuelBar[i] = Stat(p, "Fuel", 0, out menu._FuelBtn[i], out menu._FuelCostText[i]);
				menu._BoostTimingBar[i] = Stat(p, "Boost", -0.7f, out menu._BoostTimingBtn[i], out menu._boostTimingCostText[i]);
				menu._DamageResistanceBar[i] = Stat(p, "Damage", -1.4f, out menu._DamageResistanceBtn[i], out menu._damageCostText[i]);
				menu._ScoreMultiplierBar[i] = Stat(p, "Score", -2.1f, out menu._ScoreMultiplierBtn[i], out menu._scoreMultiplierCostText[i]);
				// The lock spans y -2.5 to 0.5 of its panel, covering all four stat rows, half a
				// unit in front of them.
				menu._lockObject[i] = Quad("Lock", p, 0, -1, 4, 3, -0.5f);
				// The trucks with a price are bought from their lock; the others unlock through missions.
				if ((CarType)i == CarType.BigRedBeast || (CarType)i == CarType.WhiteRhino || (CarType)i == CarType.GreenNinja)
					Button("BtnCarBuy", menu._lockObject[i].transform, -0.25f, -0.35f, 0.35f, 0.2f);
			}
		}

		static GameObject Stat(Transform panel, string stat, float y, out NormalGUIButton button, out TextMesh cost)
		{
			// Each row puts the bar at x -1.5, the button at 1.3 and the cost text at 2.6, all at
			// the row's y; rows are 0.7 apart. The button is named "Btn" + stat + "Cast", so
			// BtnFuelCast is the name a tap command uses.
			GameObject bar = Quad(stat + "Bar", panel, -1.5f, y, 2, 0.3f);
			button = Button("Btn" + stat + "Cast", panel, 1.3f, y, 1.2f, 0.5f);
			Text("New Text", button.transform, 0, 0, "UPGRADE");
			cost = Text(stat + "Cost", panel, 2.6f, y);
			return bar;
		}

		static void Shop(GameObject root)
		{
			Transform t = root.transform;
			ShopHandler shop = root.AddComponent<ShopHandler>();
			shop._coinCollected = Text("Coins", t, 3.5f, 3.4f);
			// Eight buy buttons on a 4 by 2 grid: BtnBuy1 to 4 at y 1.2 and 5 to 8 at y -0.3, with
			// x -3.3, -1.1, 1.1 and 3.3 from (i - 1) % 4 times 2.2.
			for (int i = 1; i <= 8; i++)
				Button("BtnBuy" + i, t, -3.3f + ((i - 1) % 4) * 2.2f, i <= 4 ? 1.2f : -0.3f, 1.8f, 1f);
			shop._ShopButton = Button("BtnFreecoins", t, 0, -2f);
			shop._backBtn = Button("BtnBack", t, -4.3f, 3.2f);
		}

		static void FreeCoins(GameObject root)
		{
			Transform t = root.transform;
			FreeCoinScreenHandler free = root.AddComponent<FreeCoinScreenHandler>();
			free._coinCollected = Text("Coins", t, 3.5f, 3.4f);
			// The three coin buttons sit 3 units apart on one row; BtnBack and BtnShop below are
			// not kept in any handler field.
			free._shareBtn = Button("BtnCoin1", t, -3, 0.5f, 2, 1).gameObject;
			free.tweetBtn = Button("BtnCoin2", t, 0, 0.5f, 2, 1).gameObject;
			free._FreeCoin = Button("BtnCoin3", t, 3, 0.5f, 2, 1);
			Button("BtnBack", t, -4.3f, 3.2f);
			Button("BtnShop", t, 0, -2f);
		}

		static void Settings(GameObject root)
		{
			Transform t = root.transform;
			SettingHandler settings = root.AddComponent<SettingHandler>();
			settings._coinCollected = Text("Coins", t, 3.5f, 3.4f);
			Button("BtnBack", t, -4.3f, 3.2f);
			Button("BtnAdd", t, 4.3f, 2.5f);
			settings._PlaceHolder1 = Button("BtnControle", t, -2, 1.5f);
			// Each option's two texts share one spot under its button; nothing here hides either
			// of them.
			settings._normal = Text("Normal", settings._PlaceHolder1.transform, 0, -0.5f, "NORMAL").gameObject;
			settings._inverted = Text("Inverted", settings._PlaceHolder1.transform, 0, -0.5f, "INVERTED").gameObject;
			settings._PlaceHolder2 = Button("BtnSound", t, 0, 1.5f);
			settings._unmute = Text("SoundOn", settings._PlaceHolder2.transform, 0, -0.5f, "SOUND ON").gameObject;
			settings._mute = Text("SoundOff", settings._PlaceHolder2.transform, 0, -0.5f, "SOUND OFF").gameObject;
			settings._PlaceHolder3 = Button("BtnNotification", t, 2, 1.5f);
			settings._notificationText = Text("NotificationText", settings._PlaceHolder3.transform, 0, -0.5f);
			Button("BtnCredit", t, 0, -1.5f);
			settings._check = Obj("Check", t).transform;
			// No check boxes are built; the handler gets an empty array.
			settings._checkBox = new Transform[0];
		}

		static void Credit(GameObject root)
		{
			root.AddComponent<CreditScreenHandlre>();
			Text("Credits", root.transform, 0, 1, "Made by the team");
			Button("BtnTap", root.transform, 0, -2.5f, 3, 1);
		}

		static void Missions(GameObject root)
		{
			Transform t = root.transform;
			MissionScreenHandler missions = root.AddComponent<MissionScreenHandler>();
			missions._coinCollected = Text("Coins", t, 3.5f, 3.4f);
			Button("BtnAdd", t, 4.3f, 2.5f);
			Button("BtnBack", t, -4.3f, 3.2f);
			// Rows step 1.3 down: the skip buttons at y 1.2, -0.1 and -1.4 line up with the three
			// mission texts, and each skip amount sits 0.5 below its button.
			missions._skipButton = Repeat(3, i => Button("BtnSkip" + (i + 1), t, 3.8f, 1.2f - 1.3f * i));
			missions._skipAmount = Repeat(3, i => Text("SkipAmount" + (i + 1), t, 3.8f, 0.7f - 1.3f * i));
			missions.MissionText1 = Text("MissionText1", t, -2, 1.2f);
			missions.MissionText2 = Text("MissionText2", t, -2, -0.1f);
			missions.MissionText3 = Text("MissionText3", t, -2, -1.4f);
			// The dummy texts repeat each row's y at x 8, off to the right.
			missions.MissionTextDummy1 = Text("MissionTextDummy1", t, 8, 1.2f);
			missions.MissionTextDummy2 = Text("MissionTextDummy2", t, 8, -0.1f);
			missions.MissionTextDummy3 = Text("MissionTextDummy3", t, 8, -1.4f);
		}

		static void DailyBonusScreen(GameObject root)
		{
			Transform t = root.transform;
			DailyBonus bonus = root.AddComponent<DailyBonus>();
			bonus._displayTopMsg = Text("TopMessage", t, 0, 3);
			bonus._diplayDownMsg = Text("DownMessage", t, -1, 2.3f);
			bonus._timeText = Text("TimeText", t, 1.5f, 2.3f).gameObject;
			NormalGUIButton tap = Button("BtnTap", t, 0, -3.1f, 3, 0.8f);

			GameObject rolled = Obj("BonusTruck", t, -3, -0.5f);
			FakeCarMovement fake = rolled.AddComponent<FakeCarMovement>();
			fake._carBody = Quad("truck", rolled.transform, 0, 0, 2, 1, -0.2f).transform;
			// The body goes on the BonusTruck layer before its wheels are made, so the wheels
			// inherit it. The crate goes on Crate, and those two layers form one of the pairs
			// Register's matrix lets collide.
			fake._carBody.gameObject.layer = Layer.BonusTruck;
			fake._carBody.gameObject.AddComponent<BoxCollider>();
			fake._frontWheel = Quad("FrontWheel", fake._carBody, 0.35f, -0.5f, 0.3f, 0.6f).transform;
			fake._rearWheel = Quad("RearWheel", fake._carBody, -0.35f, -0.5f, 0.3f, 0.6f).transform;
			fake._tapBtn = tap;

			bonus._randomCreate = Quad("Crate", t, 2.5f, -0.5f, 1.2f, 1.2f, -0.2f);
			bonus._randomCreate.layer = Layer.Crate;
			bonus._randomCreate.AddComponent<BoxCollider>().isTrigger = true;
			// Unity reports trigger contacts only when one side has a rigidbody; making it
			// kinematic keeps the crate in place.
			bonus._randomCreate.AddComponent<Rigidbody>().isKinematic = true;
			bonus._randomCreate.AddComponent<DailyBonusCrate>()._fakeCar = fake;
			bonus._disableCrate = Quad("BrokenCrate", t, 2.5f, -0.8f, 1.4f, 0.6f, -0.2f);
			// The broken crate starts inactive, 0.3 lower than the whole one.
			bonus._disableCrate.SetActive(false);
		}
		#endregion

		#region Run screens
		static void Loading(GameObject root)
		{
			// The same door and text layout as the loading scene, built here as a screen.
			LoadingScreenHandler loading = root.AddComponent<LoadingScreenHandler>();
			loading._top = Quad("TopDoor", root.transform, 0, 0, 10.24f, 3.84f).transform;
			loading._bottom = Quad("BottomDoor", root.transform, 0, 0, 10.24f, 3.84f).transform;
			loading._topText = Text("TopText", loading._top, 0, 0.2f, "Loading");
			loading._bottomText = Text("BottomText", loading._bottom, 0, -0.2f, "Loading");
		}

		static void GamePlay(GameObject root)
		{
			Transform t = root.transform;
			GameSceneGUIHandler ui = root.AddComponent<GameSceneGUIHandler>();
			ui._redMesh = Mesh("Fuel Red"); ui._greenMesh = Mesh("Fuel Green"); ui._landing = Mesh("Cash Play Pause");
			ui._sharedMaterial = Material("Shared");
			ui._coinMaterial = Material("Coin");
			ui._defaultTexture = new Texture2D(4, 4) { name = "Coin" };
			ui.doublerTexture = new Texture2D(4, 4) { name = "Coin Doubled" };

			// The steering pads: the halves of the screen's lower part, behind every button.
			foreach (var side in new[] { new { name = "PadLeft", x = -2.56f }, new { name = "PadRight", x = 2.56f } })
			{
				// Each pad is a 5.1 by 5.3 box centred at x -2.56 or 2.56 and y -1.2, so together
				// they cover x -5.11 to 5.11 and y -3.85 to 1.45. They have a collider but no
				// renderer.
				GameObject pad = Obj(side.name, t, side.x, -1.2f, 0.5f);
				pad.tag = "TP";
				pad.AddComponent<BoxCollider>().size = new Vector3(5.1f, 5.3f, 0.1f);
			}

			ui._PauseButton = Button("BtnPause", t, 4.5f, 3.3f, 0.8f, 0.6f);
			ui._ScoreText = Text("Score", t, -4, 3.4f).gameObject;
			ui._CoinCollectText = Text("RunCoins", t, -1.8f, 3.4f).gameObject;
			ui._bestScoreText = Text("Best", t, 0.6f, 3.4f).gameObject;
			ui._distanceTravel = Text("Distance", t, 2.6f, 3.4f);

			ui._LeftUiObject = Obj("LeftUI", t, -7, 2.7f);
			ui._healthBar = Quad("HealthBar", ui._LeftUiObject.transform, 0, 0, 2, 0.3f);
			ui._HealthHider = Quad("HealthHider", ui._healthBar.transform, 0, 0, 1, 1, -0.01f).transform;
			ui._rightUIObject = Obj("RightUI", t, 7, 2.7f);
			ui._FuelBar = Quad("FuelBar", ui._rightUIObject.transform, 0, 0, 2, 0.3f);
			ui._FuelHider = Quad("FuelHider", ui._FuelBar.transform, 0, 0, 1, 1, -0.01f).transform;
			ui._boostFiller = Quad("BoostFiller", t, 0, 2.7f, 1.5f, 0.2f).transform;

			GameObject fuel = Quad("BtnFuel", t, 3.6f, 1.7f, 1, 0.6f, -0.2f);
			fuel.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.2f);
			fuel.AddComponent<GUIButton>();
			ui._fuelIndicatorBtn = fuel.GetComponent<GUIButton>();
			ui._FuelReFillAmount = Text("RefillPrice", fuel.transform, 0, 0, "200").gameObject;
			ui._LowFuel = Quad("LowFuel", t, 3.6f, 2.2f, 1, 0.3f);
			// BtnFuel, its price text and LowFuel go on the Hidden layer, which no camera's mask
			// holds. The fuel collider is also switched off, so Player.ScreenPointOf can't find it
			// until both change.
			foreach (GameObject hidden in new[] { fuel, ui._FuelReFillAmount, ui._LowFuel }) hidden.layer = Layer.Hidden;
			fuel.collider.enabled = false;

			ui._nextDestinationbg = Quad("NextDestinationBg", t, 0, 2, 4, 0.8f);
			ui._nextDestinationText = Text("NextDestination", t, 0.8f, 2.6f);
			ui._nextDestinationMsgText = Text("NextDestinationMsg", t, -1, 2.6f, "NEXT DESTINATION IN");
			foreach (GameObject go in new[] { ui._nextDestinationbg, ui._nextDestinationText.gameObject, ui._nextDestinationMsgText.gameObject })
				go.renderer.enabled = false;
			ui._healthDownEffect = Quad("HealthDown", t, 0, 0, 10.24f, 7.68f, 1);
			ui._healthDownEffect.renderer.enabled = false;
			ui._instruction = Text("Instruction", t, 0, -5).gameObject;
			ui._damageText = Text("DamageText", t, 0, 0.8f);
			ui._perfectLandingBonusText = Text("PerfectLandingBonus", t, 0, 0.4f);
			ui._fuelOverText = Text("FuelOverText", t, 0, 5);

			ui._CircleObject = Obj("LandingCircle", t, 0, -4.5f);
			// Ten fillers under LandingCircle, at x -2.25 to 2.25 in steps of 0.5, each with its
			// renderer off.
			ui._CicleFillerObjects = Repeat(10, i =>
			{
				GameObject filler = Quad("Filler" + i, ui._CircleObject.transform, -2.25f + 0.5f * i, 0, 0.4f, 0.4f);
				filler.renderer.enabled = false;
				return filler;
			});
			ui._BonusPopUp = Obj("BonusPopUp", t, 0, -3.5f);
			ui._bonusPopText = Text("BonusText", ui._BonusPopUp.transform, 0, 0).gameObject;

			// PowerUp returns the button's object inactive. The boost one also gets the tag
			// BtnBoost, and its NormalGUIButton is kept as BoostBtn.
			ui._boostButton = PowerUp("BtnBoost", t, -3.5f, out ui._boostText, out ui._boostBuyText, out ui._boostImage, out ui._coinImageBoost);
			ui._boostButton.tag = "BtnBoost";
			ui.BoostBtn = ui._boostButton.GetComponent<NormalGUIButton>();
			ui._magnetButton = PowerUp("BtnMagnet", t, 0, out ui._magnetText, out ui._magnetBuyText, out ui._magnetImage, out ui._coinImageMagnet);
			ui._coinMultipierBtn = PowerUp("BtnMultipler", t, 3.5f, out ui._coinMultiplierText, out ui._coinBuyText, out ui._coinMultipierImage, out ui._coinImageCoinDoubler);
			ui._left = Quad("LeftHint", t, -3.5f, -2.5f, 1, 1);
			ui._rigth = Quad("RightHint", t, 3.5f, -2.5f, 1, 1);
		}

		static GameObject PowerUp(string name, Transform parent, float x, out GameObject text, out GameObject buyText, out GameObject image, out GameObject coin)
		{
			NormalGUIButton button = Button(name, parent, x, 0.5f, 1.4f, 1.2f);
			GameObject go = button.gameObject;
			// Enter records the button's current local position as the end point, so it must run
			// after Button has placed it; the animation starts 8 units lower.
			Enter(go, 0.2f, 0.4f);
			text = Text(name + "Text", go.transform, 0, -0.4f).gameObject;
			buyText = Text(name + "Buy", go.transform, 0, -0.4f, "BUY").gameObject;
			image = Quad(name + "Image", go.transform, 0, 0.1f, 0.6f, 0.6f, -0.05f);
			coin = Quad(name + "Coin", go.transform, -0.4f, -0.4f, 0.2f, 0.2f, -0.05f);
			go.SetActive(false);
			return go;
		}

		static void Pause(GameObject root)
		{
			root.AddComponent<GamePauseScreenHandler>();
			Text("Paused", root.transform, 0, 2, "PAUSED");
			// Resume, restart and home are stacked 1.1 apart.
			Button("BtnResume", root.transform, 0, 0.5f, 2.4f, 0.8f);
			Button("BtnRestart", root.transform, 0, -0.6f, 2.4f, 0.8f);
			Button("BtnHome", root.transform, 0, -1.7f, 2.4f, 0.8f);
		}

		static void Revive(GameObject root)
		{
			Transform t = root.transform;
			ReviveScreenHandler revive = root.AddComponent<ReviveScreenHandler>();
			revive._coinCollected = Text("Coins", t, 3.5f, 3.4f);
			revive._bestText = Text("Best", t, 0, 3);
			revive._Msg = Text("Message", t, 0, 2.4f);
			// The rings form a triangle: one at y 1 and two at y 0, 0.9 to either side.
			revive._topRing = Quad("TopRing", t, 0, 1, 1, 1).transform;
			revive._leftRing = Quad("LeftRing", t, -0.9f, 0, 1, 1).transform;
			revive._rightRing = Quad("RightRing", t, 0.9f, 0, 1, 1).transform;
			revive._countDownText = Text("CountDown", t, 0, 1);
			revive._coinBtn = Button("BtnCoin", t, 0, -1.5f, 2.4f, 0.8f).gameObject;
			// The revive price is a child of the coin button, at its centre.
			revive._coinRevive = Text("RevivePrice", revive._coinBtn.transform, 0, 0);
			Button("BtnAdd", t, 4.3f, 2.5f);
			Button("BtnTap", t, 0, -3, 3, 0.7f);
		}

		static void GameOver(GameObject root)
		{
			Transform t = root.transform;
			GameOverScreenHandler over = root.AddComponent<GameOverScreenHandler>();
			over._scoreText = Text("Score", t, -2, 2.6f);
			over._distanceText = Text("Distance", t, 0, 2.6f);
			over._coinText = Text("RunCoins", t, 2, 2.6f);
			over._bestText = Text("Best", t, 0, 2);
			over._coinCollected = Text("Coins", t, 3.5f, 3.4f);
			over._missionText1 = Text("Mission1", t, 0, 1);
			over._missionText2 = Text("Mission2", t, 0, 0.4f);
			over._missionText3 = Text("Mission3", t, 0, -0.2f);
			Button("BtnRestart", t, -2.5f, -2.5f, 2, 0.8f);
			Button("BtnHome", t, 0, -2.5f, 2, 0.8f);
			Button("BtnShop", t, 2.5f, -2.5f, 2, 0.8f);
		}
		#endregion
	}
}
