/*
 * Drives the player controller through the loaded game scene and checks the results. Each test
 * loads the scene through World and places the player or other objects by hand. It then feeds
 * input through the joystick or the controller's button methods, steps frames with World.Run or
 * Host.Step, and asserts on the controller's fields, the player info and the HUD. The helpers
 * below cover the shared setups: a take-off into bird mode, a target put straight ahead of the
 * muzzle, a dive into water and a count of frames per air tick.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests
{
	/// <summary>
	/// World.PLC looks the controller up again on every read, so after a reload this refers to the
	/// controller of the newest scene.
	/// </summary>
	static PlayerController PLC { get { return World.PLC; } }

	/// <summary>
	/// XP lives on the game manager's player info, not on the controller; the shop and reward tests
	/// read it here.
	/// </summary>
	static int XP { get { return World.GM.playerInfo.XP; } }

	/// <summary>
	/// Reads the text of the UI Text component on the object found by that name.
	/// </summary>
	static string Label(string name) { return World.Get<Text>(name).text; }

	/// <summary>
	/// activeSelf reports only the object's own active flag, so a hidden parent does not make this
	/// false.
	/// </summary>
	static bool Shown(string name) { return World.Find(name).activeSelf; }

	/// <summary>Loads the game with the player moved to an empty field, away from the traffic and the bots.</summary>
	static void LoadInField()
	{
		World.Load("game");
		// The move is made after the load, so the scene's own placement of the player is
		// overwritten.
		World.Player.position = new Vector3(-120, 50, -140);
		// 0.5 s is 30 frames at the 60 frames a second that World.Run uses.
		World.Run(0.5f);
	}

	static void TakeOff()
	{
		LoadInField();
		// Up goes through World.Ui so its frame is ended after the call, as a button press would
		// be.
		World.Ui(() => PLC.Up());
		// Three seconds (180 frames) of flight lift the player above the height of 54 that the
		// bird-mode test checks.
		World.Run(3);
	}

	static GameObject InFireBallPath(GameObject go, float distance)
	{
		// The target sits along dv's forward axis, starting from dv's position. The same object is
		// returned so a caller can shift it further, as the building shots do.
		go.transform.position = PLC.dv.position + PLC.dv.forward * distance;
		return go;
	}

	/// <summary>Steps until the air changes (one 0.75 s tick) and returns the frames taken.</summary>
	static int AirTick()
	{
		// Steps one frame at a time until airCurrent differs from its starting value. The cap of
		// 100 frames ends the loop if air never changes, and 100 is then returned. A 0.75 s tick
		// is 45 frames, which is why callers accept 44 to 46.
		int air = PLC.airCurrent, frames = 0;
		while (PLC.airCurrent == air && frames < 100) { Host.Step(1); frames++; }
		return frames;
	}

	static void Dive(PlayerController.AnimalType type, float y = 48)
	{
		// Deep enough by default (y 48) that the player starts below the water line at this spot.
		World.Player.position = new Vector3(-100, y, 240);
		Host.Step(1);
		// One frame runs at the new position before the animal type is forced, and the forced type
		// holds for the frames that follow.
		PLC.animalType = type;
	}

	[Fact]
	public void JoystickWalksAndTurnsThePlayerRunningSpendsEnergyAndRestRegainsItUpToTheMaximum()
	{
		LoadInField();
		// Energy starts at 30 so that the drain and the regain below come out as exact whole
		// numbers.
		PLC.energyCurrent = 30;
		int energy = PLC.energyCurrent;
		// a road slab in the ground, crossed while the terrain stays underfoot
		BoxCollider road = new GameObject("Road").AddComponent<BoxCollider>();
		road.transform.position = new Vector3(-120, 49.9f, -139);
		road.size = new Vector3(4, 0.2f, 1);
		World.GM.SetJoy(new Vector2(0, 1));
		World.Run(1);
		Assert.Equal(PlayerController.AnimalType.GROUNDANIMAL, PLC.animalType);
		// (energy / 16 + 4) / 2 units a second, about 2.9 at energy 27 to 30
		Assert.InRange(World.Player.position.z, -137.2f, -137f);
		Assert.Equal(-120, World.Player.position.x, 3);
		Assert.Equal(PlayerController.AnimType.RUN, PLC.animType);
		// One second of running costs 3 energy.
		Assert.Equal(energy - 3, PLC.energyCurrent);

		Vector3 p = World.Player.position;
		// A sideways stick only turns the player: after 30 frames the yaw is 66 and the position
		// is unchanged.
		World.GM.SetJoy(new Vector2(1, 0));
		World.Run(0.5f);
		Assert.Equal(66, World.Player.eulerAngles.y, 2);
		Assert.Equal(p, World.Player.position);

		energy = PLC.energyCurrent;
		// A backward stick moves the player 1.35 to 1.5 units in a second without spending energy.
		World.GM.SetJoy(new Vector2(0, -1));
		World.Run(1);
		Assert.InRange(Vector3.Distance(p, World.Player.position), 1.35f, 1.5f);
		Assert.Equal(energy, PLC.energyCurrent);

		World.GM.SetJoy(Vector2.zero);
		World.Run(1);
		// At rest the player regains 12 energy a second. Eight more seconds push any start value
		// above 100, so the result shows the cap.
		Assert.Equal(energy + 12, PLC.energyCurrent);
		World.Run(8);
		Assert.Equal(100, PLC.energyCurrent);
	}

	[Fact]
	public void UpTakesThePlayerIntoBirdModeWhereTheStickClimbsBanksAndDivesItBackToGroundMode()
	{
		TakeOff();
		Assert.Equal(PlayerController.AnimalType.BIRD, PLC.animalType);
		// Take-off is judged against the ground height of about 50 that the landing check below
		// uses.
		Assert.True(World.Player.position.y > 54);
		// Gravity is off in bird mode, so height changes only through the stick or the drift
		// measured next.
		Assert.False(World.Player.GetComponent<Rigidbody>().useGravity);
		Assert.False(Shown("BtnUp"));
		Assert.True(Shown("AtakaFire"));
		Assert.False(Shown("AtakaGRND"));

		// The drift with the stick centred is measured first, so the climb check compares against
		// it rather than against zero.
		float y = World.Player.position.y;
		World.Run(1);
		float drift = World.Player.position.y - y;
		y = World.Player.position.y;
		World.GM.SetJoy(new Vector2(0, 1));
		World.Run(1);
		// Holding the stick forward must climb at least 5 units more than the drift in the same
		// second.
		Assert.True(World.Player.position.y - y > drift + 5);

		World.GM.SetJoy(new Vector2(1, 0));
		World.Run(1);
		// The body banks 5 degrees a second, the model 50 up to its 30 degree limit.
		Assert.Equal(355, World.Player.eulerAngles.z, 2);
		Assert.Equal(330, World.Find("DragonTr").transform.eulerAngles.z, 2);

		World.GM.SetJoy(new Vector2(0, -1));
		float before = World.Player.position.y;
		World.Run(0.5f);
		// A backward stick dives more than 2 units in 0.5 s.
		Assert.True(World.Player.position.y < before - 2);
		// Steps at most 300 frames (5 s) and stops as soon as the player leaves bird mode.
		for (int i = 0; i < 300 && PLC.animalType == PlayerController.AnimalType.BIRD; i++) Host.Step(1);
		Assert.Equal(PlayerController.AnimalType.GROUNDANIMAL, PLC.animalType);
		// Landing puts the player back on the field at a height of 50 to 50.3.
		Assert.InRange(World.Player.position.y, 50, 50.3f);
		// The buttons are asserted only after one more frame has run following the landing.
		Host.Step(1);
		Assert.True(Shown("BtnUp"));
		Assert.True(Shown("AtakaGRND"));
	}

	[Fact]
	public void PunchWrecksTheCarInFrontForFiveXpButNotAtFifteenEnergy()
	{
		World.Load("game");
		World.Run(0.5f);
		GameObject car = GameObject.FindGameObjectsWithTag("Car").First();
		// The car is placed 3.5 units ahead of the player's spot in the freshly loaded scene.
		car.transform.position = new Vector3(0, 50, 3.5f);
		Host.Step(1);
		PLC.energyCurrent = 15;
		World.Ui(() => PLC.PlayerAttack());
		// Unity's overloaded == reports a destroyed object as null, so this shows the car
		// survived.
		Assert.True(car != null);
		// At 15 energy the punch is refused entirely: no energy is spent and no XP is gained.
		Assert.Equal(15, PLC.energyCurrent);
		Assert.Equal(0, XP);

		PLC.energyCurrent = 16;
		World.Ui(() => PLC.PlayerAttack());
		Assert.True(car == null);
		// At 16 energy the punch goes through, costs 2 energy and gives 5 XP for the car.
		Assert.Equal(14, PLC.energyCurrent);
		Assert.Equal(5, XP);
	}

	[Fact]
	public void BirdFireBallHurtsAZebraAndWrecksACarAHelicopterAndABuilding()
	{
		TakeOff();
		PLC.energyCurrent = 50;
		BotController zebra = InFireBallPath(World.Find("BotZebra"), 4).GetComponent<BotController>();
		World.Ui(() => PLC.PlayerAttack());
		// A fireball costs 4 energy (50 to 46) and spawns its clone at once.
		Assert.Equal(46, PLC.energyCurrent);
		Assert.True(World.Find("FireBall(Clone)") != null);
		// 18 frames are enough for the fireball to reach a target 4 units away.
		World.Run(0.3f);
		Assert.Equal(0, zebra.healthCurrent);
		Assert.Equal("food", zebra.tag);
		// The zebra's death gives 20 XP and turns it into food.
		Assert.Equal(20, XP);

		// Two seconds pass before every later shot in this test.
		World.Run(2);
		GameObject car = InFireBallPath(GameObject.FindGameObjectsWithTag("Car").First(), 4);
		World.Ui(() => PLC.PlayerAttack());
		World.Run(0.3f);
		Assert.True(car == null);
		// A wrecked car adds 5 XP (20 to 25).
		Assert.Equal(25, XP);

		BotHeli heli = null;
		for (int shot = 1; shot <= 2; shot++) {
			World.Run(2);
			// Made here so that it is wrecked before its first shot at the player, 4 s after it appears.
			if (shot == 1) heli = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Heli")).GetComponent<BotHeli>();
			// The helicopter is placed 10 units out, so each of its shots waits 0.6 s to land.
			InFireBallPath(heli.gameObject, 10);
			World.Ui(() => PLC.PlayerAttack());
			World.Run(0.6f);
			// Each hit takes 100 off 200 health: 100 after the first shot and 0 after the second.
			Assert.Equal(200 - 100 * shot, heli.Health);
		}
		// Shooting the helicopter down adds 15 XP (25 to 40).
		Assert.Equal(40, XP);

		GameObject building = World.Find("Building");
		for (int shot = 1; shot <= 2; shot++) {
			World.Run(2);
			// The building is put 6 units ahead and then lowered 5 units, a second shift done
			// through the returned object.
			InFireBallPath(building, 6).transform.position -= new Vector3(0, 5, 0);
			float y = building.transform.position.y;
			// The camera's Optimizer shows the hidden far building again once it is near.
			Host.Step(1);
			Assert.True(building.activeSelf);
			World.Ui(() => PLC.PlayerAttack());
			World.Run(0.3f);
			// Each hit on the building adds 10 XP: 50 after the first shot and 60 after the
			// second.
			Assert.Equal(40 + 10 * shot, XP);
			if (shot == 1) {
				Assert.Equal(50, building.GetComponent<Building>().Health);
				// The first hit halves the building's health to 50 and sinks it 10 units; the
				// second hit removes it.
				Assert.Equal(y - 10, building.transform.position.y, 3);
			}
		}
		Assert.True(building == null);
	}

	[Fact]
	public void EatButtonShowsForACorpseInFrontAndPlayerFoodEatsItButDoesNothingWithoutFood()
	{
		World.Load("game");
		World.Run(0.5f);
		// This call comes before any corpse is in front. The later asserts (zebra present, food
		// still 40) show it changed nothing.
		World.Ui(() => PLC.PlayerFood());
		GameObject zebra = World.Find("BotZebra");
		// Zero health turns the zebra into food within one frame.
		zebra.GetComponent<BotController>().healthCurrent = 0;
		Host.Step(1);
		Assert.Equal("food", zebra.tag);
		// The corpse is moved 2.5 units ahead, and the eat button shows after two frames.
		zebra.transform.position = new Vector3(0, 50, 2.5f);
		Host.Step(2);
		Assert.True(Shown("EatBtn"));
		Assert.True(zebra != null);
		Assert.Equal(40, PLC.foodCurrent);

		// A stick held off centre but short of running keeps energy still while eating.
		World.GM.SetJoy(new Vector2(0, 0.1f));
		int health = PLC.healthCurrent, energy = PLC.energyCurrent, xp = XP;
		// Eating removes the corpse and adds 8 health, 8 energy, 10 food (40 to 50) and 20 XP. It
		// also hides the button.
		World.Ui(() => PLC.PlayerFood());
		Host.Step(1);
		Assert.True(zebra == null);
		Assert.Equal(health + 8, PLC.healthCurrent);
		Assert.Equal(energy + 8, PLC.energyCurrent);
		Assert.Equal(50, PLC.foodCurrent);
		Assert.Equal(xp + 20, XP);
		Assert.False(Shown("EatBtn"));
	}

	[Fact]
	public void EvolveShopBuysAtTheFirstTierPricesFillsFoodAndRefusesWithoutEnoughXp()
	{
		// The "money" pref loads as XP, so the player starts with 2000.
		World.Load("game", ("money", 2000));
		Host.Step(1);
		// EvolveScreen is switched on by hand so its labels exist when EbolveBTN fills them.
		World.Find("EvolveScreen").SetActive(true);
		Assert.Equal("100%", Label("TextHealthPercent"));
		Assert.Equal("100%", Label("TextEnergyPercent"));
		World.Ui(() => PLC.EbolveBTN());
		// First-tier prices: 500 for health and 300 for energy.
		Assert.Equal("500", Label("ButtonSellHel"));
		Assert.Equal("300", Label("ButtonSellEner"));

		World.Ui(() => PLC.BuyXP("health"));
		// 2000 - 500 = 1500. The buy raises the maximum and the current value to 105 and saves the
		// maximum to PlayerPrefs, the bar and the label.
		Assert.Equal(1500, XP);
		Assert.Equal(105, PLC.healthMax);
		Assert.Equal(105, PLC.healthCurrent);
		Assert.Equal(105, PlayerPrefs.GetInt("healthMax"));
		Assert.Equal(105, World.Get<Bar>("BarHealth").pmax);
		Assert.Equal("105%", Label("TextHealthPercent"));
		World.Ui(() => PLC.BuyXP("energy"));
		// 1500 - 300 = 1200.
		Assert.Equal(1200, XP);
		Assert.Equal(105, PLC.energyMax);
		Assert.Equal(105, PLC.energyCurrent);
		Assert.Equal("105%", Label("TextEnergyPercent"));
		Assert.Equal("1200", Label("EvolveXP"));

		World.Ui(() => PLC.BuyXP("food"));
		// A food buy costs 100 and leaves the food bar and the saved PFOOD at 15.
		Assert.Equal(1100, XP);
		Assert.Equal(15, PLC.barFoodE.pcur);
		Assert.Equal(15, World.GM.playerInfo.PFOOD);
		for (int i = 0; i < 7; i++) World.Ui(() => PLC.BuyXP("food"));
		// Six more buys fill the bar to 100; the seventh is refused.
		Assert.Equal(500, XP);
		Assert.Equal(100, PLC.barFoodE.pcur);

		// With 500 left, the first health buy empties XP (healthMax 110). The second health buy
		// and the energy buy are refused.
		World.Ui(() => PLC.BuyXP("health"));
		World.Ui(() => PLC.BuyXP("health"));
		World.Ui(() => PLC.BuyXP("energy"));
		Assert.Equal(0, XP);
		Assert.Equal(110, PLC.healthMax);
		Assert.Equal(105, PLC.energyMax);
	}

	[Fact]
	public void EvolveShopChargesTheSecondTierAboveFiveHundredAndItsLabelsFollow()
	{
		// healthMax 500 sits at the edge of the second tier and energyMax 505 above it, so the two
		// labels differ.
		World.Load("game", ("money", 1800), ("healthMax", 500), ("energyMax", 505));
		Host.Step(1);
		World.Find("EvolveScreen").SetActive(true);
		World.Ui(() => PLC.EbolveBTN());
		Assert.Equal("500", Label("ButtonSellHel"));
		// Health still costs 500 at exactly 500, while energy at 505 costs 750.
		Assert.Equal("750", Label("ButtonSellEner"));

		World.Ui(() => PLC.BuyXP("health"));
		Assert.Equal(1300, XP);
		// Labels change only when EbolveBTN runs again. After the buy lifts healthMax to 505, the
		// health price reads 1000.
		World.Ui(() => PLC.EbolveBTN());
		Assert.Equal("1000", Label("ButtonSellHel"));
		World.Ui(() => PLC.BuyXP("health"));
		// 1800 - 500 - 1000 = 300.
		Assert.Equal(300, XP);
		Assert.Equal(510, PLC.healthMax);
		Assert.Equal("510%", Label("TextHealthPercent"));

		World.Ui(() => PLC.BuyXP("energy"));
		// 300 XP is short of the 750 price, so the energy buy changes nothing.
		Assert.Equal(300, XP);
		Assert.Equal(505, PLC.energyMax);
		Assert.Equal("505%", Label("TextEnergyPercent"));
	}

	[Fact]
	public void HudBarsCountersAndJoystickFollowThePlayer()
	{
		World.Load("game", ("money", 1234), ("PLEVEL", 3));
		Host.Step(1);
		Bar health = World.Get<Bar>("BarHealth"), food = World.Get<Bar>("BarFood");
		Assert.Equal(100, health.pcur);
		Assert.Equal(40, food.pcur);
		// The bar's fill scale is pcur / 100, so food 40 gives 0.4.
		Assert.Equal(0.4f, food.ind.localScale.x, 4);
		Assert.Equal(PLC.energyCurrent, World.Get<Bar>("BarEnergy").pcur);
		Assert.Equal(100, World.Get<Bar>("BarOO").pcur);
		Assert.Equal("1234", Label("CounterXP"));
		Assert.Equal("1234", Label("CounterXP1"));
		Assert.Equal("3", Label("CounterLevel"));
		// The joystick background is fully transparent while the stick is centred.
		Assert.Equal(0, World.Get<GUITexture>("SingleJoyBack").color.a);

		// Out-of-range values are clamped on the bars: health 150 shows as 100 (scale 1) and food
		// -5 as 0.
		PLC.healthCurrent = 150;
		PLC.foodCurrent = -5;
		World.GM.SetJoy(new Vector2(0.3f, 0));
		Host.Step(1);
		Assert.Equal(100, health.pcur);
		Assert.Equal(1, health.ind.localScale.x, 4);
		Assert.Equal(0, food.pcur);
		Assert.Equal(0, food.ind.localScale.x, 4);
		// An off-centre stick of 0.3 makes the joystick background show with alpha 0.1.
		Assert.Equal(0.1f, World.Get<GUITexture>("SingleJoyBack").color.a, 4);
	}

	[Fact]
	public void GroundAnimalUnderWaterSinksAndMovesWithTheStick()
	{
		World.Load("game");
		World.Run(0.5f);
		Dive(PlayerController.AnimalType.GROUNDANIMAL, 49);
		Vector3 p = World.Player.position;
		World.Run(0.25f);
		// Under water a ground animal sinks 0.5 units in 15 frames, with no drift forward and with
		// gravity off.
		Assert.Equal(p.y - 0.5f, World.Player.position.y, 3);
		Assert.Equal(p.z, World.Player.position.z, 3);
		Assert.False(World.Player.GetComponent<Rigidbody>().useGravity);

		p = World.Player.position;
		World.GM.SetJoy(new Vector2(0, 1));
		World.Run(0.25f);
		// A forward stick moves it 1.25 units in 15 frames, 5 units a second, and lifts it as
		// well.
		Assert.Equal(p.z + 1.25f, World.Player.position.z, 3);
		Assert.True(World.Player.position.y > p.y);
	}

	[Fact]
	public void WaterAnimalAirDrainsUnderWaterCostsHealthAtZeroAndRefillsAboveWithSwimButtonAndAirBar()
	{
		World.Load("game");
		World.Run(0.5f);
		Dive(PlayerController.AnimalType.GROUNDWATERANIMAL);
		// Air starts at 3, so one tick under water leaves 1 and the next leaves 0.
		PLC.airCurrent = 3;
		Host.Step(1);
		Assert.True(Shown("SwimBtn"));
		Assert.True(Shown("BarOO"));
		Assert.InRange(AirTick(), 44, 46);
		// A tick under water drains 2 air, and health stays full while any air is left.
		Assert.Equal(1, PLC.airCurrent);
		Assert.Equal(100, PLC.healthCurrent);
		// Below 20 air each tick flashes both faders at their intensity.
		Assert.Equal(0.8f, World.Get<Image>("FadeRed").color.a, 4);
		Assert.Equal(0.8f, World.Get<Image>("FadeRedOO").color.a, 4);
		AirTick();
		Assert.Equal(0, PLC.airCurrent);
		// Reaching zero air costs 2 health, and each later tick at zero costs 2 more (46 frames
		// cover one tick: 98 to 96).
		Assert.Equal(98, PLC.healthCurrent);
		World.Run(0.77f);
		Assert.Equal(0, PLC.airCurrent);
		Assert.Equal(96, PLC.healthCurrent);

		// This spot is out of the water: the swim button and the air bar hide after one frame.
		World.Player.position = new Vector3(-100, 50, 160);
		Host.Step(1);
		Assert.False(Shown("SwimBtn"));
		Assert.False(Shown("BarOO"));
		// The water animal type is forced again before the refill is measured.
		PLC.animalType = PlayerController.AnimalType.GROUNDWATERANIMAL;
		World.Run(1);
		// One second (60 frames) covers one 45-frame tick, and each tick above water adds 10 air.
		// The red fader is cleared.
		Assert.Equal(10, PLC.airCurrent);
		Assert.Equal(0, World.Get<Image>("FadeRed").color.a);
		PLC.airCurrent = 95;
		AirTick();
		// A tick from 95 stops at the maximum of 100.
		Assert.Equal(100, PLC.airCurrent);

		Dive(PlayerController.AnimalType.GROUNDWATERANIMAL);
		World.Run(0.9f);
		Assert.False(Shown("SwimBtn"));
		World.Run(0.2f);
		// After a dive the swim button appears between 54 and 66 frames, plus the frame run inside
		// Dive.
		Assert.True(Shown("SwimBtn"));
		Assert.True(Shown("BarOO"));
	}
}
