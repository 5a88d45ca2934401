// The level's objective, level complete, death and game over, tutorials (issue 8) through the real
// scripts and scenes, played in dual-stick mode (arrows move, the mouse aims, left ctrl fires); and
// the rules they rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static StringWriter run;
	/// <summary>
	/// Keys held down now; Key sends an input only on a change, and each game clears the set.
	/// </summary>
	static readonly HashSet<string> held = new HashSet<string>();

	// Load_New_Game with no profile, a new player's ("") or this device's, run until the ship is live.
	static void Game(string device, params (string, int)[] prefs)
	{
		// controller_mode 2 is appended after the given prefs.
		run = Play.Start("Load_New_Game", prefs.Append(("controller_mode", 2)).ToArray());
		if (device != null)
		{
			PlayerPrefs.SetString("player_UDID", device);
			new GameObject("__Player_Profile").AddComponent<Player_Profile>();
		}
		UnityEngine.Random.InitState(8);
		held.Clear();
		(UI_HUD.gameover_screen, UI_Tutorials.HUD_state, GameEngine.player_ship_alive) = (1, "", 0);
		// The statics assigned just above would otherwise keep their values from earlier tests.
		Live();
	}

	// Until the ship is live and has started.
	static void Live()
	{
		Until(() => GameEngine.player_ship_alive == 1);
		Engine.Step();
	}

	static void Until(Func<bool> done, float seconds = 30)
	{
		// Each step is counted as 1 / Fps seconds, with Fps read again on every step, and the loop
		// stops as soon as done is true.
		for (float t = 0; t < seconds && !done(); t += 1f / Engine.Fps) Engine.Step();
	}

	static void Key(string key, bool down)
	{
		// No input is sent when the key is already in the wanted state.
		if (held.Contains(key) == down) return;
		if (down) held.Add(key); else held.Remove(key);
		Engine.Input($"key {key} {(down ? "down" : "up")}");
	}

	// Steers the ship to (x, y) with the arrow keys, braking ahead of the mark, and lets go.
	static void FlyTo(float x, float y)
	{
		var to = new Vector3(x, y);
		for (int i = 0; i < 600 && GameEngine.player_ship_alive == 1; i++, Engine.Step())
		{
			// The target is adjusted by 0.6 s of the current velocity, so the ship brakes ahead of
			// the mark. At x 30 with 20 units/s toward 40: d.x = 10 - 12 = -2, and LeftArrow
			// brakes.
			Vector3 d = to - Ship - GameEngine.shipRB.velocity * 0.6f;
			// Each axis has a dead band of 1 unit.
			Key("RightArrow", d.x > 1); Key("LeftArrow", d.x < -1); Key("UpArrow", d.y > 1); Key("DownArrow", d.y < -1);
			// The loop stops once the ship is within 2 units of the mark and moving slower than 2.
			if ((to - Ship).magnitude < 2 && GameEngine.shipRB.velocity.magnitude < 2) break;
		}
		// ToArray is needed because Key removes entries from held while the loop runs.
		foreach (var k in held.ToArray()) Key(k, false);
	}

	static Vector3 Ship => GameEngine.shipTransform.position;
	static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
	static string Hud(string name) => Engine.Drawn.Find(i => i.Style == "GUIText:" + name)?.Text;
	static void Click(string at) { Engine.Input("click " + at); Engine.Run(0.2f); }
	/// <summary>
	/// Screen points of the confirm, cancel and tutorial confirm buttons.
	/// </summary>
	const string Confirm = "686 68", Cancel = "558 68", TutorialConfirm = "572 214";

	[Fact]
	public void ShootingTheGeneratorDropsTheCoreShieldAndStartsTheCountdown()
	{
		Game(null);
		Assert.True(GameEngine.instance.Waypoint_Indicators[0].active);
		Assert.All(GameObject.FindGameObjectsWithTag("gravity_orb"), orb => Assert.Equal(0, orb.transform.position.z, 1));
		// Flying this route ends at (14, 40), where the objective is shown and the trace has
		// started.
		FlyTo(40, -40); FlyTo(40, 40); FlyTo(14, 40);
		Assert.Equal(1, GameEngine.show_objective);
		Assert.Equal(1, GameEngine.trace_started);
		Until(() => GameObject.FindWithTag("tracer"), 5);
		Assert.True(GameObject.FindWithTag("tracer"));
		// The mouse at the left edge on the middle row aims the ship to the left while fire is
		// held.
		Engine.Input("mouse 0 300");
		Key("LeftControl", true);
		Until(() => GameEngine.data_shield_disabled == 1, 5);
		Engine.Step();
		Assert.Equal(1, GameEngine.countdown_active);
		// 28 to 28.45 s are left on the countdown just after the shield drops.
		Assert.InRange(GameEngine.countdown_remaining, 28, 28.45f);
		Assert.Equal("! ATTACK THE DATA CORE !", Hud("msg"));
		Assert.Equal(Vector3.zero, GameObject.Find("Gravity_Cube").transform.position);
		Assert.Null(GameObject.Find("Data_Shield"));
		Assert.Equal(0, Count("gravity_orb"));
	}

	[Fact]
	public void ShootingTheCoreCompletesTheLevelAndScansTheNext()
	{
		Game(null);
		// Starting the coroutine directly drops the shield without shooting the generator.
		GameEngine.instance.StartCoroutine(GameEngine.instance.DestroyShieldGenerator());
		FlyTo(0, -40);
		float score = GameEngine.score;
		// From (0, -40), the mouse at the top centre aims straight up at the core.
		Engine.Input("mouse 400 600");
		Key("UpArrow", true); Key("LeftControl", true);
		Until(() => GameEngine.objective_percent < 100, 10);
		// The first hits bring the objective below 100 but not down to 0.
		Assert.InRange(GameEngine.objective_percent, 1, 99);
		Until(() => GameObject.Find("Data_Core_Exit(Clone)"), 25);
		// Destroying the core, which brings the exit, is worth at least 1000 points.
		Assert.True(GameEngine.score >= score + 1000);
		Assert.True(GameObject.Find("Progress_Bar").transform.localScale.x < 1);
		Assert.Equal(0, GameEngine.countdown_active);
		Until(() => GameEngine.level == 2);
		Engine.Run(1);
		Assert.True(Play.Shows("/network_ 2"));
		Assert.Contains("Camera : next_level", run.ToString());
	}

	[Fact]
	public void CountdownRunningOutEndsTheGame()
	{
		Game(null);
		GameEngine.instance.StartCoroutine(GameEngine.instance.DestroyShieldGenerator());
		Engine.Run(28);
		Assert.Equal(0, GameEngine.game_over);
		Assert.Equal(1, GameEngine.countdown_active);
		Engine.Run(3);
		// The game is still running after 28 s and over by 31 s.
		Assert.Equal(1, GameEngine.game_over);
		Assert.True(Play.Shows("/game_over"));
	}

	[Fact]
	public void GeneratorsAndCoreDefencesFollowLevelAndSkill()
	{
		Game(null);
		// Each row is skill, level, the generators built, and the gates raised once they are all
		// destroyed; for example, skill 2 at level 9 gives 6 generators and 8 gates.
		foreach (var (skill, level, generators, gates) in new[] { (1, 4, 4, 0), (1, 5, 5, 2), (2, 7, 6, 4), (3, 2, 2, 2), (3, 4, 4, 4), (2, 9, 6, 8) })
		{
			(GameEngine.player_skill, GameEngine.level) = (skill, level);
			// The counts are taken before each build because objects from earlier rows remain;
			// only new ones are compared.
			int pivots = Count("shield_generator"), guards = Count("enemy_defense");
			GameEngine.instance.BuildNextLevel();
			Assert.Equal(generators, Count("shield_generator") - pivots);
			if (skill == 1) Assert.All(GameObject.FindGameObjectsWithTag("shield_generator").Skip(pivots), p => Assert.Equal("Shield_Generator_1(Clone)", p.name));
			for (int i = 0; i < generators; i++) GameEngine.instance.StartCoroutine(GameEngine.instance.DestroyShieldGenerator());
			Engine.Run(0.5f);
			Assert.Equal(gates, Count("enemy_defense") - guards);
		}
	}

	[Fact]
	public void RammingAGateDestroysTheShipThatRespawnsWhereItDied()
	{
		Game("player", ("player_skill", 3), ("player_max_skill", 3));
		GameEngine.instance.StartCoroutine(GameEngine.instance.DestroyShieldGenerator());
		// From (30, 0), holding left flies the ship into a gate, and the wait ends once a life is
		// lost.
		FlyTo(30, 0);
		Key("LeftArrow", true);
		Until(() => GameEngine.lives == 2, 5);
		Key("LeftArrow", false);
		Assert.Equal(0, GameEngine.player_ship_alive);
		var icon = GameObject.FindWithTag("death_icon").transform.position;
		Assert.Contains("TRIGGER TRACK EVENT death", run.ToString());
		Assert.Equal("lives_2", GameObject.Find("Player_Lives").guiTexture.texture.name);
		Engine.Run(1.1f);
		// The ghost respawns within 1 unit of the death icon's x.
		Assert.InRange(GameObject.Find("Player_Ship_Ghost_Model").transform.position.x, icon.x - 1, icon.x + 1);
		Live();
		Assert.Equal(1, GameEngine.player_ship_alive);
	}

	[Fact]
	public void LastLifeEndsTheGameOnceStatsReachTheProfileThenReplayAndCancel()
	{
		Game("player");
		(GameEngine.level, GameEngine.lives, GameEngine.score) = (4, 1, 1234);
		GameEngine.instance.StartCoroutine(GameEngine.instance.DestroyShieldGenerator());
		// The last life is lost, and the generator coroutine started above is still running.
		Ship_Controller.instance.Explode();
		Engine.Run(30);
		Assert.True(Play.Shows("/hard.core"));
		Assert.Equal("level_2_unlocked", UI_HUD.HUD_state);
		Assert.Equal(2, PlayerPrefs.GetInt("player_max_skill"));
		// One game, a high score of 1234, level 4 and one death are stored in the profile.
		Assert.Equal((1, 1234, 4, 1), (PlayerPrefs.GetInt("player_games"), PlayerPrefs.GetInt("player_highscore"), PlayerPrefs.GetInt("player_levels"), PlayerPrefs.GetInt("player_deaths")));
		Assert.Equal(1234, GameEngine.player_highscore);
		var music = AudioController.instance._AudioSource;
		// The ambient clip plays, and the game-over sound is heard exactly once.
		Assert.Equal(("ambient", 1), (music.clip.name, run.ToString().Split("one-shot game_over_sfx").Length - 1));
		Click(Confirm);
		Assert.True(Play.Shows("/skill_level") && Play.Shows("1234"));
		Click(Confirm);
		Assert.True(Play.Shows("level /") && Play.Shows("deaths /"));
		Click(Confirm);
		Assert.True(Play.Shows("world_leader"));
		Click(Confirm);
		// The fourth confirm starts a new game: 3 lives, level 1 and a score of 0.
		Assert.Equal((3, 1, 0, 0f), (GameEngine.lives, GameEngine.level, GameEngine.game_over, GameEngine.score));
		Assert.Equal((1, "intro"), (AudioController.audio_enabled, music.clip.name));
		music.Stop();
		Engine.Step();
		// After the music is stopped, it is playing again by the next step.
		Assert.True(music.isPlaying);
		Live();
		GameEngine.lives = 1;
		Ship_Controller.instance.Explode();
		Until(() => Play.Shows("/game_over"), 3);
		Assert.True(Play.Shows("/skill_level"));
		// Two confirms pass the score screens, and cancel then leaves for the main menu.
		Click(Confirm); Click(Confirm); Click(Cancel);
		Engine.Step();
		Assert.Contains("scene: Load_Main_Menu", run.ToString());
		// gameover_screen is 1 again after leaving.
		Assert.Equal(1, UI_HUD.gameover_screen);
	}

	[Fact]
	public void SkillTiersUnlockPastLevel3OnEasyAndPastLevel8OnHardcore()
	{
		Game(null);
		// Level 3 on skill 1 and level 8 on skill 2 stay at game_over; one level more unlocks the
		// next tier.
		foreach (var (skill, level, state) in new[] { (1, 3, "game_over"), (1, 4, "level_2_unlocked"), (2, 8, "game_over"), (2, 9, "level_3_unlocked") })
		{
			(GameEngine.player_skill, GameEngine.player_max_skill, GameEngine.level) = (skill, skill, level);
			GameEngine.instance.StartCoroutine(GameEngine.instance.GameOver());
			Engine.Run(2);
			Assert.Equal(state, UI_HUD.HUD_state);
			// The menu is removed between rows so each game over starts fresh.
			UI_HUD.menu.Kill_UI();
			Engine.Step();
		}
		// After the last row the stored max skill is 3.
		Assert.Equal(3, PlayerPrefs.GetInt("player_max_skill"));
	}

	[Fact]
	public void NewPlayerSeesEachTutorialOnceWithTimeStoppedUntilConfirm()
	{
		Game("");
		// With an empty device id the profile is a new player's, and show_tutorial is set to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("show_tutorial"));
		Until(() => UI_Tutorials.HUD_state == "tutorial", 5);
		Assert.True(Play.Shows("waypoints/"));
		float time = Time.time;
		Engine.Run(1);
		// Time is stopped: the scale is 0 and Time.time does not move.
		Assert.Equal((0f, time), (Time.timeScale, Time.time));
		Click(TutorialConfirm);
		Assert.Equal(("", 1f), (UI_Tutorials.HUD_state, Time.timeScale));
		Engine.Run(3);
		// Three seconds later no tutorial has come back.
		Assert.Equal("", UI_Tutorials.HUD_state);
	}
}
