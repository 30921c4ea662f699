/*
 * Checks the world around the player in the loaded scenes. It covers winning and losing, bot
 * spawning, wandering and biting, car and helicopter traffic, buildings and the house, targeting,
 * the day cycle and rain, the follow camera with underwater fog, the optimizer and radar, one-shot
 * triggers, timed screen objects and scene swapping. Each test loads through World, places objects
 * with Place, steps frames and asserts on component fields and RenderSettings. Zebras are found by
 * tag and name, so their order is the order FindGameObjectsWithTag returns. FireballAt turns the
 * player into a bird by lifting it, then shoots at bots dropped just below the muzzle.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
	/// <summary>
	/// The drop below the muzzle at which FireballAt places its targets.
	/// </summary>
	static readonly Vector3 Up = new Vector3(0, 0.75f, 0);

	static BotController[] Zebras()
	{
		// Keeps only Animal-tagged objects named BotZebra; the tests use the first two found.
		return GameObject.FindGameObjectsWithTag("Animal").Where(g => g.name == "BotZebra").Select(g => g.GetComponent<BotController>()).ToArray();
	}

	static void Place(Component c, float x, float y, float z, float yaw = 0)
	{
		// The rotation is set to yaw only, so pitch and roll are reset to zero and yaw defaults to
		// 0.
		c.transform.position = new Vector3(x, y, z);
		c.transform.rotation = Quaternion.Euler(0, yaw, 0);
	}

	/// <summary>
	/// Passes when the distance is below d (0.05 by default) and prints both vectors on failure.
	/// </summary>
	static void Near(Vector3 e, Vector3 a, float d = 0.05f) { Assert.True((e - a).magnitude < d, "expected " + e + " got " + a); }

	/// <summary>
	/// Compares only red, green and blue, each to 3 decimals; alpha is ignored.
	/// </summary>
	static void Near(Color e, Color a)
	{
		Assert.Equal(e.r, a.r, 3);
		Assert.Equal(e.g, a.g, 3);
		Assert.Equal(e.b, a.b, 3);
	}

	/// <summary>Lifts the player, away from the cars, off the ground so it flies as a bird, then shoots a fireball at the animals put at its muzzle.</summary>
	static void FireballAt(params BotController[] bots)
	{
		Place(World.Player, 100, 50, -100);
		World.Run(0.1f);
		// After 6 frames on the ground at y 50, a lift to 55 for one frame is what switches the
		// player to bird mode.
		World.Player.position = new Vector3(100, 55, -100);
		World.Run(1 / 60f);
		Assert.Equal(PlayerController.AnimalType.BIRD, World.PLC.animalType);
		foreach (BotController b in bots) b.transform.position = World.PLC.dv.position - Up;
		World.Ui(() => World.PLC.PlayerAttack());
		// Two frames after the shot are enough for the fireball to reach bots 0.75 below the
		// muzzle.
		World.Run(2 / 60f);
	}

	[Fact]
	public void KillingTheLevelOneZebraWinsWithThreeStarsAndFreezesTime()
	{
		World.Load("game", ("LevelCurrent", 1));
		FireballAt(Zebras()[0]);
		Assert.Equal(1, World.PLC.counterZebra);
		Assert.Equal(GameManager.GameState.Win, World.GM.gameState);
		// Winning level 1 this way stores 3 stars under lvl1.
		Assert.Equal(3, PlayerPrefs.GetInt("lvl1"));
		Assert.Equal(1, World.GM.playerInfo.LevelEnded);
		Assert.True(World.Find("WinScreen").activeSelf);
		Assert.False(World.Find("GameScreen").activeSelf);
		Assert.Equal("20", World.PLC.winXP.text);
		// A timeScale of 0 is what freezes time after the win.
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void WizardSpellsHurtOnlyWithinSixtyUnitsAndZeroHealthLoses()
	{
		World.Load("game");
		World.Run(1);
		// No spell is cast during the first second.
		Assert.Null(World.Find("ElectricMagic(Clone)"));
		World.Player.position = new Vector3(0, 50, 70);
		// the spell flies 50 units at 10 a second; the next one is cast 5 s after the first
		World.Run(5.5f);
		// One spell hit costs 15 health (100 to 85).
		Assert.Equal(85, World.PLC.healthCurrent);
		// With only 10 health left, the next spell's hit loses the game.
		World.PLC.healthCurrent = 10;
		World.Run(5);
		Assert.Equal(GameManager.GameState.Lose, World.GM.gameState);
		Assert.True(World.Find("LoseScreen").activeSelf);
		Assert.False(World.Find("GameScreen").activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { 25, 25, 25 }, new[] { World.PLC.healthCurrent, World.PLC.energyCurrent, World.PLC.foodCurrent });
		// After the loss, health, energy and food are each 25, both on the controller and in the
		// saved player info.
		Assert.Equal(new[] { 25, 25, 25 }, new[] { World.GM.playerInfo.PHEALTH, World.GM.playerInfo.PENERGY, World.GM.playerInfo.PFOOD });
	}

	[Fact]
	public void AnimalsSpawnFromPrefabsIntoBotsAtSpawnPointsAwayFromThePlayer()
	{
		World.Load("game");
		Transform bots = World.Find("_Bots").transform;
		GameObject bot = null;
		// Polls for up to 1200 frames (20 s) for an Animal-tagged object parented to _Bots.
		for (int i = 0; i < 1200 && bot == null; i++) {
			World.Run(1 / 60f);
			bot = GameObject.FindGameObjectsWithTag("Animal").FirstOrDefault(g => g.transform.parent == bots);
		}
		Assert.NotNull(bot);
		Assert.Contains(bot.name, new[] { "BotFemale", "BotFemale 1", "BotFemale 2", "BotFemale 3", "BotFemale 4", "BotFemale 5",
			"BotFemale 6", "BotFemale 7", "BotMale", "BotMale 1", "BotMale 2" });
		// Female bots get botType 5 and male bots 6.
		Assert.Equal(bot.name.StartsWith("BotFemale") ? 5 : 6, bot.GetComponent<BotController>().botType);
		Vector3 point = World.Get<SpawnBotInit>("SpawnBotInit").spawns.Select(s => s.transform.position)
			.OrderBy(p => (p - bot.transform.position).sqrMagnitude).First();
		// The bot appears 0.4 units above the spawn point nearest to it.
		Near(point + new Vector3(0, 0.4f, 0), bot.transform.position);
		float d = (point - World.Player.position).magnitude;
		// That spawn point lies 30 to 120 units from the player.
		Assert.InRange(d, 30, 120);
		World.Run(30);
		// Spawning keeps the world at 4 to 7 animals after 30 s.
		Assert.InRange(GameObject.FindGameObjectsWithTag("Animal").Length, 4, 7);
	}

	[Fact]
	public void ZebraWandersUntilHurtThenChasesAndBitesThePlayer()
	{
		World.Load("game");
		World.Run(0.1f);
		BotController z = Zebras()[0];
		// Yaw 90 faces the zebra along +x.
		Place(z, 0, 50, -4, 90);
		World.Run(0.5f);
		Assert.False(z.agressive);
		// Not yet hurt, it walks 0.3 to 0.6 units along x in 30 frames and keeps its z.
		Assert.InRange(z.transform.position.x, 0.3f, 0.6f);
		Assert.Equal(-4, z.transform.position.z, 2);
		// Dropping the health to 6 makes it aggressive within one frame.
		z.healthCurrent = 6;
		World.Run(1 / 60f);
		Assert.True(z.agressive);
		Vector3 toPlayer = World.Player.position - z.transform.position;
		toPlayer.y = 0;
		// It then faces the player in the ground plane, to within 0.02.
		Near(toPlayer / toPlayer.magnitude, z.transform.forward, 0.02f);
		// Steps up to 1200 frames and stops at the first bite.
		for (int i = 0; i < 1200 && World.PLC.healthCurrent == 100; i++) World.Run(1 / 60f);
		Assert.Equal(97, World.PLC.healthCurrent);
		Assert.True(World.PLC.FadeRed.GetComponent<FadeRed>().on);
		// A bite costs 3 health and switches the red fader on. The head is within 3 units (squared
		// distance 9) of the player.
		Assert.True((z.head.transform.position - World.Player.position).sqrMagnitude < 9);
	}

	[Fact]
	public void ZebraTurnsAtABorderLosingItsAggressionAndOnlyOnceAtAWall()
	{
		World.Load("game");
		World.Run(0.1f);
		BotController z = Zebras()[0], w = Zebras()[1];
		// Yaw 180 faces the zebra towards -z, at a border near z 23.5.
		Place(z, 0, 50, 23.5f, 180);
		z.healthCurrent = 6;
		World.Run(1 / 60f);
		// LerpAngle(0, a, 1) maps a yaw into -180 to 180, so a yaw of 359.9 still reads as about
		// 0. The zebra has turned right round.
		Assert.Equal(0, Mathf.LerpAngle(0, z.transform.eulerAngles.y, 1), 0);
		// After the border turn healthMax equals the current health of 6 and aggression is off,
		// and it stays off 0.2 s later.
		Assert.Equal(6, z.healthMax);
		Assert.False(z.agressive);
		World.Run(0.2f);
		Assert.False(z.agressive);
		// the head trigger pokes into the rock, the body does not
		Place(w, 6, 50, 115);
		World.Run(1 / 60f);
		// At the wall the second zebra turns from yaw 0 to 180.
		Assert.Equal(180, w.transform.eulerAngles.y, 0);
		Assert.True(w.GetComponentsInChildren<BotHeadTrigger>()[0].inWall);
		// Place resets the yaw to 0. A yaw still near 0 after touching the wall again shows that
		// the second contact did not turn it.
		Place(w, 6, 50, 110);
		World.Run(1 / 60f);
		Place(w, 6, 50, 115);
		World.Run(1 / 60f);
		Assert.Equal(0, Mathf.LerpAngle(0, w.transform.eulerAngles.y, 1), 0);
	}

	[Fact]
	public void KilledAnimalsCountGiveXpTurnToFoodAndDespawnOnTheirTimers()
	{
		World.Load("game");
		BotController zebra = Zebras()[0], croc = Zebras()[1];
		// The second zebra is recast as botType 1, which the counters treat as a crocodile.
		croc.botType = 1;
		FireballAt(zebra, croc);
		Assert.True(zebra.isded && croc.isded);
		Assert.Equal(1, World.PLC.counterZebra);
		Assert.Equal(1, World.PLC.counterCrocodile);
		// Each kill gives 20 XP.
		Assert.Equal(40, World.GM.playerInfo.XP);
		Assert.Equal("food", zebra.tag);
		// Only the zebra turns into food; the crocodile keeps its Animal tag.
		Assert.Equal("Animal", croc.tag);
		// level 0 has no zebra target
		Assert.Equal(GameManager.GameState.Play, World.GM.gameState);
		Place(croc, 0, 50, 176);
		World.Run(3.1f);
		// Moved to this spot, the crocodile's body is gone within 3.1 s and adds no XP.
		Assert.True(croc == null);
		Assert.Equal(40, World.GM.playerInfo.XP);
		World.Run(26);
		Assert.False(zebra == null);
		World.Run(1);
		// The zebra's corpse lasts beyond 29.1 s and is gone by 30.1 s.
		Assert.True(zebra == null);
	}

	[Fact]
	public void CarsSpawnAtWaypointsDriveOnAndAWreckCountsGivesXpAndExplodes()
	{
		World.Load("game");
		World.Run(1 / 60f);
		CarWaypointsDrawLines cw = World.Get<CarWaypointsDrawLines>("CarWaypoints");
		Vector3[] ways = GameObject.FindGameObjectsWithTag("CarWaypoint").Select(g => g.transform.position).ToArray();
		GameObject[] cars = GameObject.FindGameObjectsWithTag("Car");
		// Four cars start in the scene, each standing on a waypoint.
		Assert.Equal(4, cars.Length);
		Assert.Equal(4, cw.CurrentCars);
		Assert.All(cars, c => Assert.Contains(ways, p => (p - c.transform.position).magnitude < 0.01f));
		// The car the player's trigger touches is the one on the first waypoint.
		BotCar front = World.Get<PlayerTriggerCollider>("PlayerTriggerCollider").colobj.GetComponent<BotCar>();
		Near(ways[0], front.transform.position, 0.01f);
		int type = front.CarType;
		// a punch and a fireball in the same frame
		World.Ui(() => { World.PLC.PlayerAttack(); front.Damage(100); });
		Assert.True(front == null);
		int[] counters = { cw.MissionWhiteCarCounter, cw.MissionGreyCarCounter, cw.MissionYellowCarCounter, cw.MissionRedCarCounter };
		// CarType runs 1 to 4 and indexes the four colour counters as type - 1. The sum of 1 shows
		// the two hits counted the wreck once.
		Assert.Equal(1, counters[type - 1]);
		Assert.Equal(1, counters.Sum());
		// The single wreck gives 5 XP and leaves 3 cars.
		Assert.Equal(5, World.GM.playerInfo.XP);
		Assert.Equal(3, cw.CurrentCars);
		Assert.NotNull(World.Find("ExplosionFX(Clone)"));
		// The car on waypoint 2 is picked before the run, while its position still matches
		// exactly.
		GameObject second = cars.First(c => (c.transform.position - ways[2]).magnitude < 0.01f);
		World.Run(1.1f);
		// The explosion effect is gone within 1.1 s.
		Assert.Null(World.Find("ExplosionFX(Clone)"));
		// on from waypoint 2 (40, -40) towards waypoint 3 (-40, -40) at 10 a second
		Assert.InRange(second.transform.position.x, 28, 31);
		Assert.Equal(-40, second.transform.position.z, 2);
		World.Run(8);
		// Within 8 more seconds the traffic grows to 8 cars.
		Assert.Equal(8, cw.CurrentCars);
		Assert.Equal(8, GameObject.FindGameObjectsWithTag("Car").Length);
	}

	[Fact]
	public void TwoWrecksBringAHelicopterThatShootsAndFallsWhenShotDown()
	{
		// healthMax 500 leaves room for the helicopter's hits.
		World.Load("game", ("healthMax", 500));
		World.Run(1 / 60f);
		CarWaypointsDrawLines cw = World.Get<CarWaypointsDrawLines>("CarWaypoints");
		foreach (GameObject c in GameObject.FindGameObjectsWithTag("Car").Take(2)) c.GetComponent<BotCar>().Damage(100);
		// Two wrecks bring a helicopter between 9.4 and 10.6 s later.
		World.Run(9.4f);
		Assert.Null(World.Find("Heli(Clone)"));
		World.Run(1.2f);
		BotHeli heli = World.Get<BotHeli>("Heli(Clone)");
		Assert.Equal(1, cw.CurrentHelis);
		Transform prop = heli.transform.FindChild("Propellor");
		float d = (heli.transform.position - World.Player.position).magnitude, yaw = prop.localRotation.eulerAngles.y;
		World.Run(0.1f);
		// The propeller turns 20 degrees in 6 frames; LerpAngle keeps the difference in -180 to
		// 180 across the 360 wrap.
		Assert.Equal(20, Mathf.LerpAngle(0, prop.localRotation.eulerAngles.y - yaw, 1), 1);
		Assert.True((heli.transform.position - World.Player.position).magnitude < d);
		for (int i = 0; i < 600 && World.PLC.healthCurrent == 500; i++) World.Run(1 / 60f);
		// One helicopter shot costs 100 health.
		Assert.Equal(400, World.PLC.healthCurrent);
		Assert.True(World.PLC.FadeRed.GetComponent<FadeRed>().on);
		int xp = World.GM.playerInfo.XP;
		heli.Damage(100);
		// The first 100 damage does not shoot it down.
		Assert.Equal(0, cw.MissionHeliCounter);
		// The killing hit is repeated to show a later hit counts nothing more: the counter stays
		// 1, XP rises 15 only once and the helicopter count stays 0.
		for (int i = 0; i < 2; i++) {
			heli.Damage(100);
			Assert.Equal(1, cw.MissionHeliCounter);
			Assert.Equal(xp + 15, World.GM.playerInfo.XP);
			Assert.Equal(0, cw.CurrentHelis);
		}
		float y = heli.transform.position.y;
		World.Run(1);
		Assert.True(heli.transform.position.y < y - 1);
		World.Run(3.2f);
		// Once shot down it falls more than 1 unit in a second and is gone within 4.2 s more.
		Assert.True(heli == null);
	}

	[Fact]
	public void BuildingSinksPerHitAndGoesOnTheSecondAttackOfAHundred()
	{
		World.Load("game");
		World.Run(1 / 60f);
		Building b = GameObject.FindGameObjectsWithTag("Building").Select(g => g.GetComponent<Building>())
			.First(x => x.transform.position.x == 20 && x.transform.position.z == 30);
		// Yaw 0 puts the building at z 30 five units straight ahead.
		Place(World.Player, 20, 50, 25);
		World.Run(2 / 60f);
		World.Ui(() => World.PLC.PlayerAttack());
		Assert.Equal(50, b.Health);
		// The punch halves its health to 50, sinks it to y 40, gives 10 XP and raises smoke that
		// clears within 2.1 s.
		Assert.Equal(40, b.transform.position.y, 3);
		Assert.Equal(10, World.GM.playerInfo.XP);
		Assert.NotNull(World.Find("SmokeFX(Clone)"));
		World.Run(2.1f);
		Assert.Null(World.Find("SmokeFX(Clone)"));
		Assert.False(b == null);
		// Two lethal hits in one frame remove the building but count it once and add 10 XP only
		// once.
		World.Ui(() => { b.Damage(100); b.Damage(100); });
		Assert.True(b == null);
		Assert.Equal(1, World.Get<CarWaypointsDrawLines>("CarWaypoints").MissionBuildingCounter);
		Assert.Equal(20, World.GM.playerInfo.XP);
	}

	[Fact]
	public void HouseShowsItsHealthBarNearTheCapAndCollapsesAfterFiveFireballs()
	{
		World.Load("game");
		Place(World.Player, -30, 50, -30);
		World.Run(1 / 60f);
		Explosion house = World.Get<Explosion>("House");
		// At 13 units from the cap spot neither health bar shows.
		Assert.False(house.Red.activeSelf || house.White.activeSelf);
		Place(World.Player, -30, 50, -17);
		World.Run(1 / 60f);
		Assert.True(house.Red.activeSelf && house.White.activeSelf);
		// Near the house both bars show and the controller targets it; walking away hides them
		// again.
		Assert.Same(house.gameObject, World.PLC.TargetEnem);
		Place(World.Player, -30, 50, -30);
		World.Run(1 / 60f);
		Assert.False(house.Red.activeSelf || house.White.activeSelf);
		// from above the house a fireball dips into it
		for (int i = 0; i < 5; i++) {
			Place(World.Player, -30, 58, -16);
			World.Run(1 / 60f);
			World.Ui(() => World.PLC.PlayerAttack());
			World.Run(2.1f);
		}
		// Five fireballs, 2.1 s apart, bring the red bar to zero scale and sink the house model
		// below its origin.
		Assert.Equal(5, house.count);
		Assert.Equal(0, house.Red.transform.localScale.x);
		Assert.True(house.House.transform.localPosition.y < 0);
		Assert.False(house == null);
		World.Run(1.2f);
		// The house stays after the fifth hit and is gone within 1.2 s.
		Assert.True(house == null);
		Assert.Equal(1, World.PLC.counterHouses);
		// Five hits and the collapse leave XP at 50, with one house counted.
		Assert.Equal(50, World.GM.playerInfo.XP);
	}

	[Fact]
	public void CapTargetsAnAnimalAndShowsItsArrowUntilItLeaves()
	{
		World.Load("game");
		World.Run(1 / 60f);
		BotController z = Zebras()[0];
		Place(z, 0, 50, 5);
		World.Run(1 / 60f);
		Assert.Same(z.gameObject, World.PLC.TargetEnem);
		// An animal 5 units ahead becomes the target and shows its arrow.
		Assert.True(z.StrelkaB.activeSelf);
		Place(z, 60, 50, 60);
		World.Run(1 / 60f);
		// At (60, 50, 60) it is no longer targeted and its arrow hides.
		Assert.Null(World.PLC.TargetEnem);
		Assert.False(z.StrelkaB.activeSelf);
	}

	[Fact]
	public void ClockTicksAMinuteAndLightAndRainFollowTheWeather()
	{
		World.Load("game");
		DayNight dn = World.Get<DayNight>("DayNight");
		Env env = World.Get<Env>("Env");
		dn.gt = 720;
		World.Run(1 / 60f);
		// At a gt of 720 the sun shines at 1.25.
		Assert.Equal(1.25f, dn.sun.intensity, 4);
		dn.gt = 0;
		World.Run(1 / 60f);
		// midnight, dry: the 256 divisor
		Near(new Color(55 / 256f, 55 / 256f, 60 / 256f), dn.sun.color);
		Assert.Equal(0.17f, dn.sun.intensity, 4);
		Near(new Color(0.2f, 0.2f, 0.2f), RenderSettings.ambientLight);
		env.on = true;
		env.raint = 0.5f;
		World.Run(1 / 60f);
		// Rain at raint 0.5 changes the sun colour's divisor to 450 and halves the ambient light.
		Near(new Color(55 / 450f, 55 / 450f, 60 / 450f), dn.sun.color);
		Near(new Color(0.1f, 0.1f, 0.1f), RenderSettings.ambientLight);
		World.Run(0.5f);
		Assert.NotNull(World.Find("RainDrop(Clone)"));
		// Both clock texts read 14:01.
		Assert.Equal("14:01", dn.txt.text);
		Assert.Equal("14:01", dn.txtb.text);
		// Within half a second the rain has ended: the flag is off and raint is 0.
		Assert.False(env.on);
		Assert.Equal(0, env.raint);
		World.Run(1.1f);
		// The last raindrops are gone 1.1 s later.
		Assert.Null(World.Find("RainDrop(Clone)"));
	}

	[Fact]
	public void CameraFollowsBehindThePlayerWithTheSkyAndSwitchesFogUnderWater()
	{
		World.Load("game");
		// Half a second of sideways stick turns the player, and 3 s at rest let the camera catch
		// up.
		World.Ui(() => World.GM.SetJoy(new Vector2(1, 0)));
		World.Run(0.5f);
		World.Ui(() => World.GM.SetJoy(Vector2.zero));
		World.Run(3);
		Transform cam = World.Find("Camera").transform, pl = World.Player;
		Vector3 back = cam.position - pl.position;
		Assert.Equal(1.5f, back.y, 1);
		back.y = 0;
		// The camera sits 1.5 units above and 10 units behind the player in the ground plane.
		Assert.Equal(10, back.magnitude, 2);
		Vector3 f = pl.forward;
		Near(-new Vector3(f.x, 0, f.z), back / 10, 0.02f);
		// The x check shows that the turn took place, so the camera is tested away from its
		// starting direction.
		Assert.True(Mathf.Abs(f.x) > 0.5f);
		Near(pl.position, World.Find("Sky").transform.position, 0.001f);
		// The Sky follows the player and the SkySphere follows the camera.
		Near(cam.position, World.Find("SkySphere").transform.position);
		UnderWater uw = cam.GetComponent<UnderWater>();
		Assert.False(uw.underWater);
		// A camera at height 45 counts as under water after one frame.
		cam.position = new Vector3(cam.position.x, 45, cam.position.z);
		World.Run(1 / 60f);
		Assert.True(uw.underWater);
		Near(new Color(0.1f, 0.3f, 0.4f), RenderSettings.fogColor);
		Assert.Equal(30, RenderSettings.fogEndDistance);
		// Under water the fog turns blue-green, ends at 30 with density 0.05, and UnderWaterSky is
		// the skybox.
		Assert.Equal(0.05f, RenderSettings.fogDensity);
		Assert.Equal("UnderWaterSky", RenderSettings.skybox.name);
		// Within 1.5 s the follow camera is back above the water and the open-air fog and sky
		// return.
		World.Run(1.5f);
		Assert.False(uw.underWater);
		Near(new Color(0.7f, 0.8f, 0.9f), RenderSettings.fogColor);
		Assert.Equal(300, RenderSettings.fogEndDistance);
		Assert.Equal(0.002f, RenderSettings.fogDensity);
		Assert.Equal("Sky", RenderSettings.skybox.name);
	}

	[Fact]
	public void OptimizerHidesFarBuildingsAndRadarShowsAnimalsWithinSeventyUnits()
	{
		World.Load("game");
		// The buildings are gathered before the first frame, and the same array is read at both
		// checks so their order matches.
		GameObject[] blocks = GameObject.FindGameObjectsWithTag("Building");
		World.Run(1 / 60f);
		Radar radar = World.Get<Radar>("Radar");
		GameObject[] animals = World.PLC.animals;
		int zebra = Array.FindIndex(animals, a => a.name == "BotZebra"), wizard = Array.FindIndex(animals, a => a.name == "Monk3");
		// The zebra's radar dot is red, while the wizard (Monk3) is out of range and its dot has
		// alpha 0.
		Assert.Equal(Color.red, radar.gr[zebra].GetComponent<Image>().color);
		Assert.Equal(0, radar.gr[wizard].GetComponent<Image>().color.a);
		Vector3 d = animals[zebra].transform.position - World.Player.position;
		// A dot sits at the animal's offset from the player, with the world x and z as the dot's
		// local x and y.
		Near(new Vector3(d.x, d.z, 0), radar.gr[zebra].transform.localPosition, 0.1f);
		World.Run(1);
		// After one second the first three buildings show and the fourth is hidden; far away at
		// (150, 50, 80) this is reversed.
		Assert.Equal(new[] { true, true, true, false }, blocks.Select(b => b.activeSelf));
		Place(World.Player, 150, 50, 80);
		World.Run(0.5f);
		Assert.Equal(new[] { false, false, false, true }, blocks.Select(b => b.activeSelf));
	}

	[Fact]
	public void OneShotTriggersFireOnceAndTimedScreenObjectsHide()
	{
		World.Load("game");
		World.Run(1 / 60f);
		Rigidbody barrel = World.Get<Rigidbody>("Barrel(Clone)");
		// The barrel starts at (-5, 50, 6), six units ahead of the trigger spot.
		Near(new Vector3(-5, 50, 6), barrel.transform.position);
		Place(World.Player, -5, 50, 0);
		World.Run(1 / 60f);
		// 1400 up and 30000 torque over one 0.02 s step on 50 kg
		Near(new Vector3(12, 0, 0), barrel.angularVelocity, 0.001f);
		Assert.Equal(0.56f, barrel.velocity.y, 3);
		Place(World.Player, 0, 50, -20);
		World.Run(1 / 60f);
		// Passing through (0, 50, -20) removes MissionTrigger.
		Assert.Null(World.Find("MissionTrigger"));
		Place(World.Player, -5, 50, 0);
		World.Run(1 / 60f);
		// Back at the barrel's trigger the angular velocity is still 12, so the trigger did not
		// fire again.
		Near(new Vector3(12, 0, 0), barrel.angularVelocity, 0.001f);
		World.Run(4.8f);
		// TextMission shows at about 4.8 s and hides by 5.1 s.
		Assert.True(World.Find("TextMission").activeSelf);
		World.Run(0.3f);
		Assert.False(World.Find("TextMission").activeSelf);
		World.Run(0.6f);
		// TUTOR1 shows at about 5.7 s and hides by 6.1 s.
		Assert.True(World.Find("TUTOR1").activeSelf);
		World.Run(0.4f);
		Assert.False(World.Find("TUTOR1").activeSelf);
		// A save with Tut set to 1 keeps TUTOR1 hidden from the load onwards.
		World.Load("game", ("Tut", 1));
		Assert.False(World.Find("TUTOR1").activeSelf);
	}

	[Fact]
	public void SceneSwaperWrapsFromTheLastSceneToTheFirst()
	{
		World.Load("testads");
		World.Run(1 / 60f);
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
		World.Ui(() => World.Get<SceneSwaper>("SceneSwaper").NextScene());
		// NextScene on build index 2 wraps to index 0, where the MenuManager is present.
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.NotNull(World.Find("MenuManager"));
	}
}
