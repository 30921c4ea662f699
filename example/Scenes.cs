// The scenes of the game, built from code as Unity would load them from its scene files: the
// objects, prefabs, tags and inspector values that the scripts look up. Art is placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Kept in the same order as the calls in Register. Program checks scene names against this
	/// list before loading.
	/// </summary>
	public static readonly string[] Names = { "menu", "game", "testads" };

	/// <summary>
	/// Set on the first Register, so a later call returns at once and registers nothing twice.
	/// </summary>
	static bool registered;

	/// <summary>Puts the three scenes in the build settings, by index: 0 menu, 1 game, 2 testads.</summary>
	public static void Register()
	{
		if (registered) return;
		registered = true;
		// Only the builder methods are handed over here; Register builds nothing itself.
		Host.RegisterScene("menu", Menu);
		Host.RegisterScene("game", Game);
		Host.RegisterScene("testads", TestAdsScene);
	}

	// ---- building blocks ----

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
	{
		GameObject go = new GameObject(name);
		// Passing false keeps local values, so the x, y and z set next are offsets from the
		// parent, not world positions.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		// The tag is set only when one is given; otherwise the object keeps its default tag.
		if (tag != null) go.tag = tag;
		return go;
	}

	static GameObject UI(string name, GameObject parent, bool active = true)
	{
		// UI objects get a RectTransform and no position. The active flag lets screens such as
		// PauseScreen start hidden.
		GameObject go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger = false, float cy = 0)
	{
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = new Vector3(sx, sy, sz);
		// The box moves only on y. Setting cy to half the height puts the box's bottom at the
		// object's origin: Box(car, 2, 1.5f, 4, false, 0.75f) spans y 0 to 1.5.
		c.center = new Vector3(0, cy, 0);
		c.isTrigger = trigger;
		return c;
	}

	static Rigidbody Body(GameObject go, float mass, bool gravity, float drag = 0)
	{
		Rigidbody rb = go.AddComponent<Rigidbody>();
		rb.mass = mass;
		rb.useGravity = gravity;
		rb.drag = drag;
		return rb;
	}

	static Text Label(string name, GameObject parent, string text = "")
	{
		// The label is a new active UI child holding a Text component.
		Text t = UI(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Sprite[] Sprites(string name, int n)
	{
		// Names the sprites by index: Sprites("star", 5) gives star0 through star4.
		return Enumerable.Range(0, n).Select(i => new Sprite(name + i)).ToArray();
	}

	/// <summary>A stat bar whose indicator is its child "Ind".</summary>
	static Bar MakeBar(string name, GameObject parent, int max = 0)
	{
		GameObject go = UI(name, parent);
		Bar bar = go.AddComponent<Bar>();
		bar.ind = UI("Ind", go).transform;
		// pmax stays 0 unless max is given, and only BarFoodE passes one (100). Bar.SetCurrent
		// clamps to 0..pmax, so every other bar reads 0 until SetMax raises its pmax.
		bar.pmax = max;
		return bar;
	}

	/// <summary>A floating health bar over a bot or a house, its pieces Red and White.</summary>
	static HealthIndicator HealthBar(GameObject parent, bool house, float y)
	{
		HealthIndicator hi = Obj("HealthBar", parent, 0, y, 0).AddComponent<HealthIndicator>();
		// The house flag tells a house's bar from a bot's. Red and White are plain children whose
		// transforms the indicator gets.
		hi.house = house;
		hi.ind = Obj("Red", hi.gameObject).transform;
		hi.indb = Obj("White", hi.gameObject).transform;
		return hi;
	}

	/// <summary>An animal as BotController expects it: animation, body, head, arrow, health bar, head trigger.</summary>
	static BotController Bot(GameObject go, int health, float speed, bool fish = false)
	{
		// Every bot is tagged Animal here, overriding any tag it was given earlier.
		go.tag = "Animal";
		go.AddComponent<Animation>();
		// A fish gets no gravity, because useGravity is !fish. Frozen rotation means physics can
		// move a bot but never tip it.
		Body(go, 50, !fish).constraints = RigidbodyConstraints.FreezeRotation;
		// The body box spans y 0 to 1.5 and z -1.25 to 1.25.
		Box(go, 1.5f, 1.5f, 2.5f, false, 0.75f);
		BotController bc = go.AddComponent<BotController>();
		bc.isFish = fish;
		bc.healthMax = health;
		bc.speedAnimal = speed;
		bc.distToFollow = 20;
		bc.distToAttack = 3;
		// Head sits at the front of the body, 1.2 up and 1.2 forward. Strelka floats 2.5 above and
		// starts inactive.
		bc.head = Obj("Head", go, 0, 1.2f, 1.2f);
		bc.StrelkaB = Obj("Strelka", go, 0, 2.5f, 0);
		bc.StrelkaB.SetActive(false);
		HealthBar(go, false, 2f);
		GameObject headTrig = Obj("HeadTrigger", go, 0, 1f, 1.6f);
		// The head trigger holds a reference to its bot. Its 0.6 box, centred 1.6 forward, spans z
		// 1.3 to 1.9, just past the body box's front at 1.25.
		headTrig.AddComponent<BotHeadTrigger>().bot = go;
		Box(headTrig, 0.6f, 0.6f, 0.6f, true);
		return bc;
	}

	static GameObject Sound(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<AudioSource>();
		return go;
	}

	// ---- menu ----

	static void Menu()
	{
		GameObject canvas = UI("Canvas", null);
		MenuManager mm = Obj("MenuManager").AddComponent<MenuManager>();
		// The cast relies on UI having created the object with a RectTransform.
		mm.MainMenu = (RectTransform)UI("MainMenu", canvas).transform;
		mm.LevelMenu = (RectTransform)UI("LevelMenu", canvas).transform;
		mm.blocked = new Sprite("blocked");
		mm.star = Sprites("star", 5);
		// LevelMax matches the seven buttons made below, Level1 to Level7. Each holds an Image
		// child and a Text child showing its number.
		mm.playerInfo.LevelMax = 7;
		mm.lvlButton = Enumerable.Range(1, 7).Select(i => {
			GameObject b = UI("Level" + i, mm.LevelMenu.gameObject);
			b.AddComponent<Image>().sprite = new Sprite("button");
			UI("Image", b).AddComponent<Image>();
			Label("Text", b, i.ToString());
			return b;
		}).ToArray();
		mm.textLoading = Label("TextLoading", canvas, "Loading...").gameObject;
	}

	// ---- game ----

	const float Ground = 50f, Water = 50f;

	static void Game()
	{
		// Prefabs.
		GameObject explosion = Host.Prefab("ExplosionFX");
		// This one explosion prefab is shared by the fireball, the heli bullet, the four cars and
		// the heli.
		explosion.AddComponent<FireBallExplosion>();
		GameObject smoke = Host.Prefab("SmokeFX");
		// The smoke prefab is what the buildings get as their ExplodeFX below.
		smoke.AddComponent<DeleteByTimer>().Timer = 1.5f;

		GameObject fireBall = Host.Prefab("FireBall");
		fireBall.tag = "Bullet";
		FireBallNew fb = fireBall.AddComponent<FireBallNew>();
		fb.ExplosionFX = explosion;
		fireBall.AddComponent<Bullet>();
		// A trigger box on a body without gravity lets the fireball register touches without
		// colliding or falling.
		Box(fireBall, 2, 2, 2, true);
		Body(fireBall, 1, false);

		GameObject spell = Host.Prefab("ElectricMagic");
		BulletEnem be = spell.AddComponent<BulletEnem>();
		be.speed = 10;
		be.timeD = 8;
		Box(spell, 1, 1, 1, true);
		Body(spell, 1, false);

		GameObject heliBullet = Host.Prefab("HeliBullet");
		heliBullet.AddComponent<BulletHeli>().ExplosionFX = explosion;
		Box(heliBullet, 0.5f, 0.5f, 0.5f, true);
		Body(heliBullet, 1, false);

		// Range(1, 4) makes Car1 to Car4 with CarType 1 to 4. The array goes to
		// CarWaypointsDrawLines below.
		GameObject[] cars = Enumerable.Range(1, 4).Select(i => {
			GameObject car = Host.Prefab("Car" + i);
			car.tag = "Car";
			Body(car, 100, true).constraints = RigidbodyConstraints.FreezeRotation;
			Box(car, 2, 1.5f, 4, false, 0.75f);
			BotCar bc = car.AddComponent<BotCar>();
			bc.CarType = i;
			bc.ExplodeFX = explosion;
			return car;
		}).ToArray();

		GameObject heli = Host.Prefab("Heli");
		heli.tag = "Heli";
		// FreezeAll fixes the heli's physics position and rotation; gravity is off as well.
		Body(heli, 10, false).constraints = RigidbodyConstraints.FreezeAll;
		Box(heli, 3, 2, 6);
		BotHeli bh = heli.AddComponent<BotHeli>();
		bh.ExplodeFX = explosion;
		bh.Bullet = heliBullet;
		bh.AttackTimer = 2;
		bh.FireTrL = Obj("FireTrL", heli, -1, 0, 2).transform;
		bh.FireTrR = Obj("FireTrR", heli, 1, 0, 2).transform;
		Obj("Propellor", heli, 0, 1.2f, 0).AddComponent<PropellorAnim>().VectorRot = new Vector3(0, 1, 0);

		GameObject rainDrop = Host.Prefab("RainDrop");
		rainDrop.AddComponent<Rain>();

		GameObject barrel = Host.Prefab("Barrel");
		// The barrel is placed at ground height and handed to Init as its only pref below.
		barrel.transform.position = new Vector3(-5, Ground, 6);
		Body(barrel, 50, true);
		Box(barrel, 1, 1.5f, 1, false, 0.75f);
		barrel.AddComponent<RotateOnTriggerEnter>();

		string[] spawned = { "BotFemale", "BotFemale 1", "BotFemale 2", "BotFemale 3", "BotFemale 4", "BotFemale 5",
			"BotFemale 6", "BotFemale 7", "BotMale", "BotMale 1", "BotMale 2" };
		// Eleven land prefabs, each with health 30 and speed 0.3. The fish that follows has health
		// 20 and no gravity.
		foreach (string n in spawned) Bot(Host.Prefab(n), 30, 0.3f);
		Bot(Host.Prefab("BotFish"), 20, 0.3f, true);

		// The world.
		Box(Obj("Terrain", null, 0, Ground - 5, 0), 400, 10, 350);
		// The terrain box's top is at y 50 (Ground) and covers z -175 to 175. The lake bed's top
		// is at 48 and covers z 175 to 275, so the lake is 2 deep under Water at 50.
		Box(Obj("LakeBed", null, 0, 43, 225), 400, 10, 100);
		// The DeadZone trigger spans z 174 to 178 and y 50.3 to 51.4, along the shore where the
		// terrain meets the lake.
		Box(Obj("DeadZone", null, 0, Ground, 176, "DeadForAnimal"), 400, 1.1f, 4, true, 0.85f);
		Obj("_Bots");

		// The player, and the GameManager that drives it.
		GameObject player = Obj("Player", null, 0, Ground, 0, "Player");
		Body(player, 10, true, 1).constraints = RigidbodyConstraints.FreezeRotation;
		// The body box spans y 0 to 2 above the player's origin.
		Box(player, 1, 2, 2, false, 1);
		GameObject dragonTr = Obj("DragonTr", player);
		GameObject mesh = Obj("DragonMesh", dragonTr);
		mesh.AddComponent<Animation>();
		GameObject feet = Obj("Ground", player);
		// The feet box set below spans y -0.3 to -0.05, just under the body box that starts at 0,
		// and is 0.8 wide, inside the body's width of 1.
		Ground ground = feet.AddComponent<Ground>();
		// Reaches into what the player stands on, not into bodies resting beside it.
		Box(feet, 0.8f, 0.25f, 0.8f, true, -0.175f);
		GameObject front = Obj("PlayerTriggerCollider", player, 0, 1, 2);
		front.AddComponent<PlayerTriggerCollider>();
		Box(front, 2, 2, 2, true);
		// The Cap trigger, tagged playercat, is centred 4 ahead and 8 deep, so it covers z 0 to 8
		// in front of the player.
		GameObject cap = Obj("Cap", player, 0, 1, 4, "playercat");
		cap.AddComponent<EnemyTrig>();
		Box(cap, 6, 4, 8, true);
		GameObject dv = Obj("dv", player, 0, 0.5f, 2);
		// dv is pitched 15 degrees about x and is assigned to plc.dv below.
		dv.transform.localRotation = Quaternion.Euler(15, 0, 0);

		GameObject gmo = Obj("GameManager");
		GameManager gm = gmo.AddComponent<GameManager>();
		// GameManager and PlayerController share one object, and Ground gets the same controller.
		PlayerController plc = gmo.AddComponent<PlayerController>();
		ground.plc = plc;
		gm.PL = player;
		gm.PLC = plc;
		gm.star = Sprites("star", 5);
		gm.gameURL = "https://example.com/game";
		plc.animalType = PlayerController.AnimalType.GROUNDANIMAL;
		plc.player = player;
		plc.playerMesh = mesh;
		plc.PlayerTransform = player.transform;
		plc.trForward = front.transform;
		// The same constant goes to UnderWater below, so the player and the camera use the same
		// water surface at y 50.
		plc.waterHeight = Water;
		plc.ground = ground;
		plc.dv = dv.transform;
		plc.FireBall = fireBall;

		// The HUD.
		GameObject canvas = UI("Canvas", null);
		GameObject screenGame = UI("GameScreen", canvas);
		gm.screenGame = screenGame;
		// Only the game screen starts active; the pause, win and lose screens start hidden.
		gm.screenPause = UI("PauseScreen", canvas, false);
		gm.screenWin = UI("WinScreen", canvas, false);
		gm.screenLose = UI("LoseScreen", canvas, false);
		plc.winXP = Label("WinXP", gm.screenWin);
		plc.barHealth = MakeBar("BarHealth", screenGame);
		plc.barEnergy = MakeBar("BarEnergy", screenGame);
		plc.barFood = MakeBar("BarFood", screenGame);
		plc.barOO = MakeBar("BarOO", screenGame);
		// BarOO starts hidden. So do the swim, eat and fire-attack buttons below; BtnUp and
		// AtakaGRND are shown.
		plc.barOO.gameObject.SetActive(false);
		plc.counterXP = Label("CounterXP", screenGame);
		plc.counterXP1 = Label("CounterXP1", screenGame);
		plc.counterLEVEL = Label("CounterLevel", screenGame);
		GameObject menu = UI("GameMenu", screenGame);
		plc.swimBtn = UI("SwimBtn", menu, false);
		plc.eatBtn = UI("EatBtn", menu, false);
		plc.btnUp = UI("BtnUp", menu);
		plc.AtakaGRND = UI("AtakaGRND", menu);
		plc.AtakaFire = UI("AtakaFire", menu, false);
		GameObject joy = UI("SingleJoyBack", screenGame);
		joy.AddComponent<GUITexture>();
		UI("SingleJoy", joy).AddComponent<CreateOnAwake>();
		UI("TUTOR1", screenGame).AddComponent<TutorSc>();
		GameObject mission = UI("TextMission", screenGame);
		mission.AddComponent<Text>().text = "Hunt the zebras";
		DeleteByTimer hide = mission.AddComponent<DeleteByTimer>();
		hide.Timer = 5;
		hide.IsHide = true;
		Radar radar = UI("Radar", screenGame).AddComponent<Radar>();
		// Ten Blip children, each with an Image, fill radar.gr.
		radar.gr = Enumerable.Range(0, 10).Select(i => { GameObject b = UI("Blip" + i, radar.gameObject); b.AddComponent<Image>(); return b; }).ToArray();

		GameObject evolve = UI("EvolveScreen", canvas, false);
		evolve.AddComponent<UpdateTextPercents>();
		Label("TextHealthPercent", evolve);
		Label("TextEnergyPercent", evolve);
		plc.evolveXP = Label("EvolveXP", evolve);
		plc.ButtonSellHel = Label("ButtonSellHel", evolve);
		plc.ButtonSellEner = Label("ButtonSellEner", evolve);
		plc.barHealthE = UI("BarHealthE", evolve).AddComponent<Slider>();
		plc.barEnergyE = UI("BarEnergyE", evolve).AddComponent<Slider>();
		plc.barFoodE = MakeBar("BarFoodE", evolve, 100);

		// Two overlays with the same settings. The loop keeps no reference to them, so they are
		// found again by name just after it.
		foreach (string n in new[] { "FadeRed", "FadeRedOO" }) {
			GameObject f = UI(n, canvas);
			f.AddComponent<Image>();
			FadeRed fr = f.AddComponent<FadeRed>();
			fr.intensity = 0.8f;
			fr.speed = 1f;
		}
		plc.FadeRed = Host.FindAny("FadeRed");
		plc.FadeRedOO = Host.FindAny("FadeRedOO");

		// Sounds.
		GameObject sounds = Obj("Sounds");
		// Eighteen objects under Sounds, each holding only an AudioSource. soundExplode is found
		// again by name for the traffic.
		foreach (string n in new[] { "soundPlayerDamage", "soundWin", "soundPlayerAttack", "soundPunch", "soundEat",
			"soundHeliAttack", "soundExplode", "soundCrocodileAttack", "soundHippoAttack", "soundRhinoAttack",
			"soundZebraAttack", "soundMaleAttack", "soundCrocodileDeath", "soundHippoDeath", "soundRhinoDeath",
			"soundZebraDeath", "soundFemDeath", "soundMaleDeath" })
			Sound(n, sounds);

		// Camera, sky, weather and time of day.
		GameObject cam = Obj("Camera", null, 0, Ground + 5, -10);
		SmoothFollow sf = cam.AddComponent<SmoothFollow>();
		plc.smth = sf;
		// SmoothFollow's fields are set by name through Host.SetField, not by direct assignment.
		Host.SetField(sf, "target", player.transform);
		Host.SetField(sf, "rotationDamping", 3f);
		Host.SetField(sf, "heightDamping", 2f);
		Host.SetField(sf, "height", 1.5f);
		cam.AddComponent<CameraSetPos>();
		UnderWater uw = cam.AddComponent<UnderWater>();
		uw.waterHeight = Water;
		uw.sky = new Material("Sky");
		uw.noSky = new Material("UnderWaterSky");
		// The sky settings use a light, far, thin fog; the underwater settings below use a dark
		// fog that ends at 30 and is 25 times denser.
		uw.skyFogColor = new Color(0.7f, 0.8f, 0.9f);
		uw.skyFogEndDist = 300;
		uw.skyFogDensity = 0.002f;
		uw.noSkyFogColor = new Color(0.1f, 0.3f, 0.4f);
		uw.noSkyFogEndDist = 30;
		uw.noSkyFogDensity = 0.05f;
		Optimizer opt = cam.AddComponent<Optimizer>();
		opt.on = true;
		// A squared distance: 100 * 100 = 10000, that is, 100 units.
		opt.sqrDist = 100 * 100;
		opt.steps = 5;
		opt.gtag = "Building";
		Obj("Sky").AddComponent<SkyFollow>();
		Obj("SkySphere").AddComponent<SphereSky>();
		Env env = Obj("Env").AddComponent<Env>();
		env.rain = rainDrop;
		DayNight dn = Obj("DayNight").AddComponent<DayNight>();
		dn.gt = 14 * 60;
		dn.sun = Obj("Sun").AddComponent<Light>();
		dn.txt = Label("TextTime", screenGame);
		dn.txtb = Label("TextTimeB", screenGame);
		Obj("Init").AddComponent<Init>().prefs = new[] { barrel };

		// Zebras in a pen ahead, the wizard far ahead behind a rock.
		GameObject animals = Obj("Animals");
		Bot(Obj("BotZebra", animals, -0.5f, Ground, 16), 10, 0.2f);
		// The second zebra is turned 180 degrees, so the pair face each other at z 16 and z 20.
		Bot(Obj("BotZebra", animals, 0.5f, Ground, 20), 10, 0.2f).transform.rotation = Quaternion.Euler(0, 180, 0);
		// Each row is x, z, width on x, depth on z. The walls at z 13 and z 23 span x -2 to 2, the
		// walls at x ±2 span z 13 to 23, and the zebras stand inside.
		float[][] pen = { new[] { 0f, 13, 4, 0.5f }, new[] { 0f, 23, 4, 0.5f }, new[] { -2f, 18, 0.5f, 10 }, new[] { 2f, 18, 0.5f, 10 } };
		foreach (float[] w in pen) Box(Obj("BotBorder", animals, w[0], Ground, w[1], "BotBorder"), w[2], 1.1f, w[3], true, 0.85f);
		// The wizard has the spell prefab as its ElecktricMagic. The Rock tagged EnemyBT stands
		// beside it at x 6, z 118.
		BotController wiz = Bot(Obj("Monk3", animals, 0, Ground, 120), 30, 0.2f);
		wiz.isWiz = true;
		wiz.ElecktricMagic = spell;
		Box(Obj("Rock", animals, 6, Ground, 118, "EnemyBT"), 3, 3, 3, false, 1.5f);

		// Spawn points: land ones around, fish ones in the lake.
		SpawnBotInit sbi = Obj("SpawnBotInit").AddComponent<SpawnBotInit>();
		// A squared distance: 150 * 150 = 22500, that is, 150 units.
		sbi.dist = 150 * 150;
		sbi.step = 2;
		// The first five points are at ground height on land. The last two are at z 200 and z 210,
		// past the shore at 175, at y 49: above the lake bed at 48 and below the surface at 50.
		float[][] points = { new[] { 50f, Ground, 0 }, new[] { -50f, Ground, 0 }, new[] { 0f, Ground, -50 }, new[] { 60f, Ground, 60 },
			new[] { -60f, Ground, 60 }, new[] { 0, 49f, 200 }, new[] { 40, 49f, 210 } };
		foreach (float[] p in points) {
			GameObject sp = Obj("SpawnPoint", sbi.gameObject, p[0], p[1], p[2]);
			sp.AddComponent<MeshRenderer>();
			sp.AddComponent<MeshFilter>();
			sp.AddComponent<SpawnBot>();
		}

		// Traffic: a loop of waypoints, the first just ahead of the player.
		CarWaypointsDrawLines cw = Obj("CarWaypoints").AddComponent<CarWaypointsDrawLines>();
		cw.Cars = cars;
		cw.Heli = heli;
		cw.MaxCars = 8;
		cw.SoundExplodeFX = Host.FindAny("soundExplode").GetComponent<AudioSource>();
		float[][] ways = { new[] { 0f, 4 }, new[] { 40f, 4 }, new[] { 40f, -40 }, new[] { -40f, -40 }, new[] { -40f, 4 } };
		CarWaypoint[] wps = ways.Select((w, i) => {
			GameObject wp = Obj("Waypoint" + i, cw.gameObject, w[0], Ground, w[1], "CarWaypoint");
			wp.AddComponent<MeshRenderer>();
			Box(wp, 4, 0.9f, 4, true, 0.95f);
			return wp.AddComponent<CarWaypoint>();
		}).ToArray();
		// The modulo wraps the last waypoint to the first: with five, Waypoint4 leads to
		// Waypoint0. Each waypoint has exactly one next.
		for (int i = 0; i < wps.Length; i++) wps[i].Ways = new[] { wps[(i + 1) % wps.Length].transform };

		// Buildings, one far off, and a house that falls to fireballs.
		float[][] blocks = { new[] { -20f, 30 }, new[] { 20f, 30 }, new[] { 25f, -15 }, new[] { 150f, 100 } };
		foreach (float[] b in blocks) {
			GameObject bl = Obj("Building", null, b[0], Ground, b[1], "Building");
			// The box is centred 15 up, so each building rises 30 from the ground. The block at
			// (150, 100) is about 180 from the origin.
			Box(bl, 6, 30, 6, false, 15);
			bl.AddComponent<Building>().ExplodeFX = smoke;
		}
		GameObject house = Obj("House", null, -30, Ground, -10, "Hous");
		// The trigger spans y 0.6 to 6.6. The Explosion takes 5 health, and its health bar floats
		// 7 above.
		Box(house, 6, 6, 6, true, 3.6f);
		Explosion ex = house.AddComponent<Explosion>();
		ex.House = Obj("HouseMesh", house);
		ex.houseHeatlth = 5;
		ex.DeathTime = 3;
		ex.HelthBar = HealthBar(house, true, 7).gameObject;

		// The mission trigger is 20 behind the player's start and spans y 0 to 4.
		GameObject trigger = Obj("MissionTrigger", null, 0, Ground, -20);
		Box(trigger, 6, 3, 6, true, 2);
		trigger.AddComponent<ShowOnEnter>();
	}

	// ---- testads ----

	static void TestAdsScene()
	{
		GameObject canvas = UI("Canvas", null);
		TestAds ta = Obj("TestAds").AddComponent<TestAds>();
		Host.SetField(ta, "loadingPanel", UI("LoadingPanel", canvas));
		Host.SetField(ta, "charText", Label("CharText", canvas));
		// The stub cloud reads sheets from BooksFolder/<bookId>, and Program.Main sets
		// BooksFolder.
		Host.SetField(ta, "bookId", "demo");
		Obj("SceneSwaper").AddComponent<SceneSwaper>();
	}
}
