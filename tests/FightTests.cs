// The fight of a played level (issue 7): waves, the enemy kinds that the code spawns, scoring,
// pickups, the shield's bullet time and achievements, through the real scripts of Load_New_Game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FightTests
{
	// A new game (arcade controls, skill 2, an old player: no tutorials) run until the ship is live and steerable.
	static GameEngine Live(bool profile = false)
	{
		// A fixed seed makes the random spawns and choices the same on every run.
		UnityEngine.Random.InitState(7);
		Play.Start("Load_New_Game", ("controller_mode", 1), ("show_tutorial", 0), ("player_skill", 2));
		PlayerPrefs.SetString("player_UDID", "fight");
		if (profile) new GameObject("__Player_Profile").AddComponent<Player_Profile>();
		// The step bound keeps a game that never produces a live ship from hanging; the test then
		// fails on its own asserts.
		for (int i = 0; i < 3000 && GameEngine.player_ship_alive == 0; i++) Engine.Step();
		Engine.Run(1.5f);
		return GameEngine.instance;
	}

	static Vector3 Ship => GameEngine.shipTransform.position;
	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

	static GameObject Ahead(GameObject e, float d)
	{
		// Moves e to d units above the ship on y, keeping its own z, and returns it so calls can
		// be chained.
		e.transform.position = new Vector3(Ship.x, Ship.y + d, e.transform.position.z);
		return e;
	}

	// A drone spawned by the code (the spawn timer kept out by the cap), then put ahead of the ship.
	static GameObject Drone(int type, float ahead)
	{
		// With the cap exactly one above the count, SpawnEnemyDrone can add this drone; putting
		// the cap back to 0 afterwards means the timer adds no others.
		GameEngine.max_enemies = GameEngine.total_enemies + 1;
		GameEngine.instance.SpawnEnemyDrone(type);
		GameEngine.max_enemies = 0;
		return Ahead(GameObject.Find("Enemy_Drone_" + type + "(Clone)"), ahead);
	}

	static void FireUntil(Func<bool> done)
	{
		// Fire is held until done is true or 600 steps pass. One step after the release lets the
		// key-up take effect before the caller checks the result.
		Engine.Input("key LeftControl down");
		for (int i = 0; i < 600 && !done(); i++) Engine.Step();
		Engine.Input("key LeftControl up");
		Engine.Step();
	}

	/// <summary>
	/// Only Untagged objects are searched, so a clone that carries a tag is not counted.
	/// </summary>
	static int Clones(string name) => Tagged("Untagged").Count(o => o.name == name + "(Clone)");
	/// <summary>
	/// Reads a private instance field of component t on e through reflection; a wrong name gives a
	/// null FieldInfo and throws.
	/// </summary>
	static object Field(GameObject e, Type t, string name) => t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(e.GetComponent(t));

	static void Press(string key)
	{
		// The key is down for one step, then up, then the game runs 0.2 s, so each call is one
		// separate press.
		Engine.Input($"key {key} down");
		Engine.Step();
		Engine.Input($"key {key} up");
		Engine.Run(0.2f);
	}

	[Fact]
	public void DronesComeOnARingRoundTheShipAndTheGapShrinksEvery10Seconds()
	{
		var g = Live();
		GameEngine.shipTransform.position = new Vector3(0, -40, 0);
		var gap = typeof(GameEngine).GetField("enemy_interval", BindingFlags.NonPublic | BindingFlags.Instance);
		float before = (float)gap.GetValue(g);
		var placed = new Dictionary<GameObject, Vector3>();
		// Fire is held for the whole run, so every drone moved into the line of fire is shot
		// before it can ram the ship.
		Engine.Input("key LeftControl down");
		for (int i = 0; i < 60 * 9; i++)
		{
			Engine.Step();
			// Each new drone (parked below the play plane) is on the ring, then put in the line of fire.
			foreach (var e in Tagged("enemy").Where(e => e.transform.position.z == -50 && !(placed.TryGetValue(e, out var p) && p == e.transform.position)))
			{
				// The Vector2 cast drops z, so this is the distance in the play plane: 8 to 32
				// units from the ship.
				Assert.InRange(((Vector2)(e.transform.position - Ship)).magnitude, 8, 32);
				// A drone counts as new while it is parked at z -50 and not at the position
				// recorded here, so a pooled drone reused at a new spot is checked again.
				placed[e] = Ahead(e, 20).transform.position;
			}
		}
		Assert.NotEmpty(placed);
		// All 4 hit points are left, so no drone reached the ship.
		Assert.Equal(4, Ship_Controller.hit_points);
		// Exactly one 10% shrink happened during the run; for example, a 2.0 s gap becomes 1.8 s.
		Assert.Equal(before * 0.9f, (float)gap.GetValue(g), 3);
	}

	[Theory]
	[InlineData("Enemy_Drone_1")]
	[InlineData("Enemy_Special_2")]
	[InlineData("Enemy_Special_3")]
	public void EachSpawnedKindExplodesScoresAndDropsAPickupWhenShot(string kind)
	{
		var g = Live();
		GameEngine.max_enemies = 1;
		// Specials come from SpawnSpecialWave: 1 gives Enemy_Special_2 and 2 gives
		// Enemy_Special_3.
		if (kind == "Enemy_Drone_1") g.SpawnEnemyDrone(1);
		else g.StartCoroutine(g.SpawnSpecialWave(kind == "Enemy_Special_2" ? 1 : 2));
		GameEngine.max_enemies = 0;
		AudioController.next_heartbeat = 1e6f; // no beat: the square does not wander off
		var e = Ahead(GameObject.Find(kind + "(Clone)"), 20);
		// An inactive object counts as shot down.
		FireUntil(() => !e.active);
		Assert.False(e.active);
		Assert.True(GameEngine.score > 0);
		Assert.NotNull(GameObject.Find("Blast_Radius(Clone)"));
		Assert.Equal(1, Clones("Enemy_Pickup"));
	}

	[Fact]
	public void AHypercubeSetOffByABlastDropsOnePickup()
	{
		var g = Live();
		g.StartCoroutine(g.SpawnSpecialWave(2));
		Engine.Run(1.5f);
		// Explode is called directly, as a blast would call it, with no shot fired; it still drops
		// exactly one pickup.
		GameObject.Find("Enemy_Special_3(Clone)").GetComponent<ExplodeInvoker>().Explode();
		Assert.Equal(1, Clones("Enemy_Pickup"));
	}

	// Skill 2 doubles points; each enemy is spawned from the pool three times.
	[Fact]
	public void PooledEnemiesScaleTheirBaseValuesOnEachSpawn()
	{
		var g = Live();
		GameEngine.difficulty_modifier = 1.5f;
		var rock = g.Enemy_Asteroid.GetComponent<Enemy_AI_Asteroid>().Child;
		// Each prefab is spawned three times from the pool, the earlier copy despawned each time,
		// and the points must still be the base value doubled by skill 2: 10, 100 and 25 become
		// 20, 200 and 50.
		foreach (var (prefab, type, points) in new[] { (rock, typeof(Enemy_AI_Asteroid), 20), (g.Enemy_Swarm_1, typeof(Enemy_AI_Swarm), 200), (g.Enemy_Fighter_2, typeof(Enemy_AI_Fighter_Advanced), 50) })
		{
			GameObject e = null;
			for (int i = 0; i < 3; i++)
			{
				if (e) Entity_Manager.GetInstance().Despawn(e);
				e = Entity_Manager.GetInstance().Spawn(prefab, new Vector3(80, 80, 0), Quaternion.identity);
			}
			Assert.Equal(points, Field(e, type, "points"));
			if (prefab == rock) Assert.Equal(0.15f, (float)Field(e, type, "drift_speed"), 3);
		}
	}

	// The camera follows the ship; an enemy that leaves its view and comes back is drawn again.
	[Fact]
	public void SwarmsAndOrbsAreDrawnAgainWhenTheyComeBackIntoView()
	{
		var g = Live();
		var child = new GameObject("Swarm_Child");
		child.AddComponent<Renderer>();
		child.AddComponent<SphereCollider>();
		child.AddComponent<Enemy_AI_Swarm_Child>();
		var leader = Entity_Manager.GetInstance().Spawn(g.Enemy_Swarm_1, Ship, Quaternion.identity);
		// Both objects are moved 200 units up, out of the camera's view, then back, 0.3 s each
		// time; both renderers must end up enabled again.
		foreach (var y in new[] { 0, 200, 0 })
		{
			child.transform.position = Ship + new Vector3(-8, y, 0);
			leader.transform.position = Ship + new Vector3(8, y, 0);
			Engine.Run(0.3f);
		}
		Assert.True(child.renderer.enabled && leader.renderer.enabled);
		GameEngine.shipTransform.position = new Vector3(0, -20, 0); // the core's orbs in view again
		Engine.Run(0.5f);
		// Every orb is drawn and back on the z = 0 plane.
		Assert.All(Tagged("gravity_orb"), orb => Assert.True(orb.renderer.enabled && orb.transform.position.z == 0));
	}

	[Fact]
	public void ATurretFiresOnceEveryRateOfFire()
	{
		Live();
		var shot = new GameObject("Turret_Shot");
		// The shot template is parked at z 500, away from the play plane.
		shot.transform.position = new Vector3(0, 0, 500);
		shot.AddComponent<Rigidbody>();
		shot.AddComponent<SphereCollider>();
		var turret = new GameObject("Enemy_Turret");
		turret.transform.position = Ship + new Vector3(0, 10, 0);
		var range = turret.AddComponent<SphereCollider>();
		(range.radius, range.isTrigger) = (20, true);
		turret.AddComponent<Enemy_AI_Turret>().bullet = shot;
		Engine.Run(3);
		// Skill 2, level 1: 0.625 - 0.01 seconds between shots.
		Assert.InRange(Clones("Turret_Shot"), 4, 5);
	}

	[Fact]
	public void ARamCostsShieldAndAShotDroneSetsOffItsNeighbourForACombo()
	{
		Live();
		// A drone 8 units ahead rams the ship within 2 s: one hit point is lost and its 20 points
		// are still scored.
		Drone(1, 8);
		Engine.Run(2);
		Assert.Equal(3, Ship_Controller.hit_points);
		Assert.Equal(20, GameEngine.score);
		Engine.Run(1);
		// The two drones are 3 units apart, so the blast of the one that is shot can reach the
		// other.
		GameObject a = Drone(2, 20), b = Drone(3, 23);
		FireUntil(() => !a.active && !b.active);
		// 20 for the ram, then 20 × 1 and 20 × 2, as the second kill is doubled by the combo.
		Assert.Equal(20 + 20 * 1 + 20 * 2, GameEngine.score);
		Assert.True(Play.Shows("2X COMBO"));
	}

	[Fact]
	public void TheFighterPairComesAtTheShipAndFightersCanComeAgainOnceBothDie()
	{
		var g = Live();
		GameEngine.max_enemies = 0;
		GameEngine.shipTransform.position = new Vector3(30, -40, 0);
		// Type 1 brings the pair of fighters, and both start at the ship's x of 30.
		g.TracePlayerShip(1, Vector3.zero);
		var f = Tagged("enemy_fighter");
		Assert.Equal(new[] { 30f, 30f }, f.Select(x => x.transform.position.x));
		FireUntil(() => f.All(x => !x.active));
		// Fewer than 4 hit points shows that the fighters reached the ship.
		Assert.True(Ship_Controller.hit_points < 4);
		Assert.Equal(0, GameEngine.total_fighters);
		// Both counters are back to 0 once both fighters die, which lets fighters come again.
		Assert.Equal(0, GameEngine.trace_started);
	}

	[Fact]
	public void ShotTracersComeBackOnTheirOwnAxis()
	{
		var g = Live();
		GameEngine.max_enemies = 0;
		// Type 0, aimed 30 units above the ship, sends the tracers.
		g.TracePlayerShip(0, Ship + new Vector3(0, 30, 0));
		for (int i = 0; i < 600 && Tagged("tracer").Length < 2; i++) Engine.Step();
		Engine.Run(0.15f); // the Y tracer leaves the X one, coming at the ship
		FireUntil(() => GameEngine.stats_player_total_kills >= 1);
		Assert.Equal(0, GameEngine.total_enemies); // a tracer was never counted among the enemies
		FireUntil(() => GameEngine.stats_player_total_kills == 2);
		// After the second kill a new pair comes, one X tracer and one Y tracer.
		for (int i = 0; i < 600 && Tagged("tracer").Length < 2; i++) Engine.Step();
		Assert.Equal(new[] { "Enemy_Tracer_X(Clone)", "Enemy_Tracer_Y(Clone)" }, Tagged("tracer").Select(t => t.name).OrderBy(n => n));
	}

	[Fact]
	public void PointsRaiseTheMultiplierUpTo8ChangingTheWeaponAndGiveExtraLivesFromSkill2()
	{
		var g = Live();
		// 600 points raise the multiplier to 2.
		g.AwardPoints(600);
		Assert.Equal(2, GameEngine.bonus);
		FireUntil(() => GameObject.Find("Bullet_2(Clone)"));
		Assert.True(Play.Shows("2X MULTIPLIER / PLASMA GUN"));
		// 20 × 100000 points take the multiplier to its cap of 8 and, on skill 2, add 7 lives to
		// the starting 3.
		for (int i = 0; i < 20; i++) g.AwardPoints(100000);
		Assert.Equal(8, GameEngine.bonus);
		Assert.Equal(3 + 7, GameEngine.lives);
		(GameEngine.player_skill, GameEngine.lives, GameEngine.current_life_score) = (1, 3, 0);
		// On skill 1 a million points in one life give no extra life.
		g.AwardPoints(1000000);
		Assert.Equal(3, GameEngine.lives);
	}

	[Fact]
	public void KillsWithinHalfASecondMakeACombo()
	{
		var g = Live();
		g.AwardCombo();
		Engine.Run(0.4f);
		g.AwardCombo();
		// Two combos 0.4 s apart double the next award: 20 becomes 40.
		Assert.Equal(2 * 20, g.AwardPoints(20));
		Engine.Run(0.6f);
		g.AwardCombo();
		// 0.6 s later, past the half second, a lone combo leaves the award at 20.
		Assert.Equal(20, g.AwardPoints(20));
	}

	[Fact]
	public void APickupRechargesTheShield()
	{
		Live();
		Ship_Controller.hit_points = 3;
		var d = Drone(1, 12);
		FireUntil(() => !d.active);
		var p = GameObject.Find("Enemy_Pickup(Clone)");
		// The pickup drops where the drone died, 12 units ahead, so holding the up arrow flies the
		// ship onto it.
		Engine.Input("key UpArrow down");
		for (int i = 0; i < 300 && p.active; i++) Engine.Step();
		Assert.False(p.active);
		// The pickup adds 0.5 to the 3 hit points set above.
		Assert.Equal(3.5f, Ship_Controller.hit_points);
	}

	[Fact]
	public void SpaceTogglesBulletTimeWhoseShieldCountsDownOnTheHud()
	{
		Live();
		float left = GameEngine.bullet_time_remaining, at = Time.time;
		Press("Space");
		Engine.Run(1);
		Assert.Equal(1, GameEngine.shield_activated);
		Assert.True(Time.timeScale < 1);
		// The shield time shown before is spent second by second of game time, down to 1 hit point.
		Assert.Equal(left - (Time.time - at), GameEngine.bullet_time_remaining, 1);
		// The HUD shows the remaining shield time to two decimals after " _ ".
		Assert.True(Play.Shows(" _ " + GameEngine.bullet_time_remaining.ToString("f2")));
		Press("Space");
		Assert.Equal(0, GameEngine.shield_activated);
		Assert.Equal(1, Time.timeScale);
		Press("Space");
		// Turned on again and left alone for 3 s, the shield switches itself off.
		Engine.Run(3);
		Assert.Equal(0, GameEngine.shield_activated);
		Assert.Equal(1, Ship_Controller.hit_points);
	}

	[Fact]
	public void AKillInBulletTimeUnlocksItsAchievementOnceWithABanner()
	{
		Live(profile: true);
		Press("Space");
		Drone(2, 3);
		Drone(3, 3);
		Engine.Run(2); // both ram the cloaked ship in slow motion
		Assert.Equal(2, GameEngine.stats_player_total_kills);
		// With a profile, the unlock is stored as achievement_8 = 1 and counted once, even though
		// there are two kills.
		Assert.Equal(1, PlayerPrefs.GetInt("achievement_8"));
		Assert.Equal(1, GameEngine.stats_achievements_unlocked);
		Assert.True(Play.Shows("achievement_unlocked /") && Play.Shows("#8 of 30"));
	}

	[Fact]
	public void SpawnPositionsStayInsideTheArena()
	{
		var g = Live();
		foreach (var corner in new[] { new Vector3(95, 95, 0), new Vector3(-95, -95, 0) })
		{
			GameEngine.shipTransform.position = corner;
			for (int i = 0; i < 100; i++)
			{
				// From either corner of the arena, each of 100 spawn points stays within ±100 on
				// both axes.
				var p = g.EnemySpawnPosition();
				Assert.True(Mathf.Abs(p.x) < 100 && Mathf.Abs(p.y) < 100);
			}
		}
		GameEngine.shipTransform.position = Vector3.zero;
		GameEngine.ship_velocity = 10.5f;
		// With the ship at the origin moving at 10.5, the spawn point is 29.5 to 41 units away.
		Assert.InRange(g.EnemySpawnPosition().magnitude, 29.5f, 41);
		GameEngine.player_ship_alive = 0;
		// With no live ship, 100 calls give just 4 distinct points.
		Assert.Equal(4, Enumerable.Range(0, 100).Select(_ => g.EnemySpawnPosition()).Distinct().Count());
	}
}
