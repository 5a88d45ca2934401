// The new-game path (issue 6) through the real scripts and scenes: loading, level start, flying and
// firing with each controller mode, pause; and the rules they rest on.
using UnityEngine;
using Xunit;

public class GameTests
{
	// Load_New_Game with this controller mode, run to the level-scan screen.
	static string Scan(int mode)
	{
		var run = Play.Start("Load_New_Game", ("controller_mode", mode));
		// The seed is set after Play.Start returns, so only random draws made after that point
		// repeat from run to run.
		UnityEngine.Random.InitState(6);
		// 8 s takes the game past loading and the countdown, onto the level-scan screen.
		Engine.Run(8);
		return run.ToString();
	}

	// Confirm on the scan screen (its button at 622..750 x 500..564 from the top), then the live ship.
	static void Live(int mode)
	{
		Scan(mode);
		// Engine clicks are counted from the bottom. On a 600-pixel-high screen, 500..564 from the
		// top is 36..100 from the bottom, and y 68 lies inside it.
		Engine.Input("click 686 68");
		// The next test shows that the ghost turns live within 4.5 s of the confirm.
		Engine.Run(4.5f);
	}

	static void Hold(string key, float seconds)
	{
		Engine.Input($"key {key} down");
		Engine.Run(seconds);
		Engine.Input($"key {key} up");
		Engine.Step();
	}

	static Vector3 Ship => GameEngine.shipTransform.position;
	/// <summary>
	/// Text of the first drawn item with the style GUIText:name, or null if nothing with that style
	/// was drawn.
	/// </summary>
	static string Hud(string name) => Engine.Drawn.Find(i => i.Style == "GUIText:" + name)?.Text;

	[Fact]
	public void LoadingShowsStagesCountdownAccessThenLevelScan()
	{
		string run = Scan(1);
		int at = 0;
		foreach (var s in new[] { "Arena_Floors_1", "loading_environment", "Arena_Walls_1", "rasterizing", "Arena_Audio_1",
			"loading_audio", "New_Game", "rendering", ".3 /", ".2 /", ".1 /", "/access", "/network_ 1" })
			Assert.True((at = run.IndexOf(s, at)) >= 0, s);
		Assert.Equal("level_scan", UI_HUD.HUD_state);
		// The loading screen's instance is gone once the scan screen is shown.
		Assert.False(UI_Load_New_Game.instance);
	}

	[Theory]
	[InlineData("click 686 68")]
	[InlineData("tap 400 300 2")]
	public void ConfirmOrDoubleTapStartsLevelWithHudAndGhostThatTurnsLive(string input)
	{
		Scan(1);
		Engine.Input(input);
		Engine.Run(1);
		Assert.False(UI_HUD.menu);
		Assert.True(Desktop_Controller_Arcade.output);
		Assert.NotNull(GameObject.Find("Player_Ship_Ghost_Model"));
		// At first only the ghost model is shown and the ship is not alive; 4.5 s after the input
		// the real model is alive.
		Assert.Equal(0, GameEngine.player_ship_alive);
		Engine.Run(3.5f);
		Assert.NotNull(GameObject.Find("Player_Ship_Model"));
		Assert.Equal(1, GameEngine.player_ship_alive);
	}

	[Fact]
	public void ArcadeThrustsTurnsFiresByMultiplierAndShowsHud()
	{
		Live(1);
		var start = Ship;
		Hold("UpArrow", 1);
		Assert.True(Ship.y > start.y + 5);
		// The rig follows the ship on y to within 0.01.
		Assert.Equal(Ship.y, GameEngine.rigTransform.position.y, 2);
		float heading = GameEngine.shipTransform.eulerAngles.z;
		Hold("LeftArrow", 0.5f);
		Assert.NotEqual(heading, GameEngine.shipTransform.eulerAngles.z);
		// Bonus 1, 4 and 7 give 1, 2 and 3 bullets for one short tap; the 0.6 s wait clears
		// earlier bullets, because the count covers every bullet-tagged object.
		foreach (var (bonus, bullets) in new[] { (1, 1), (4, 2), (7, 3) })
		{
			GameEngine.bonus = bonus;
			Engine.Run(0.6f);
			Hold("LeftControl", 0.03f);
			Assert.Equal(bullets, GameObject.FindGameObjectsWithTag("bullet").Length);
		}
		Assert.Equal("10000", Hud("highscore"));
		Assert.Equal("lives_3", GameObject.Find("Player_Lives").guiTexture.texture.name);
		Assert.Equal("" + GameEngine.score, Hud("score"));
		Assert.NotEqual("", Hud("fps"));
	}

	// Below the physics rate (50 steps a second) two or three steps come between input reads.
	[Fact]
	public void ArcadeTurnsTheSameWayAtAnyFrameRate()
	{
		Live(1);
		float Turn(int fps)
		{
			Engine.Fps = fps;
			float heading = GameEngine.shipTransform.eulerAngles.z;
			Hold("LeftArrow", 0.5f);
			Engine.Run(1);
			// Adding 360 before the modulo keeps a left turn that crosses 0 positive: from 350 to
			// 20 gives (20 - 350 + 360) % 360 = 30.
			return (GameEngine.shipTransform.eulerAngles.z - heading + 360) % 360;
		}
		float at60 = Turn(60);
		Assert.True(at60 > 30);
		// At 20 fps the turn must match the 60 fps turn to the nearest degree.
		Assert.Equal(at60, Turn(20), 0);
	}

	[Fact]
	public void DualStickMovesWithWasdAimsWithMouseAndFires()
	{
		Live(2);
		Assert.True(Desktop_Controller_DS.output);
		var start = Ship;
		Hold("D", 1);
		Assert.True(Ship.x > start.x + 5);
		float shots = GameEngine.stats_player_total_shots;
		Engine.Input("mouse 700 300");
		Engine.Input("press 0");
		Engine.Run(0.5f);
		Assert.Equal(90, Desktop_Controller_DS.output_rotation_angle, 1);
		// The mouse at 700, 300 is right of the centre on the middle row: output angle 90 and ship
		// heading 270.
		Assert.Equal(270, GameEngine.shipTransform.eulerAngles.z, 1);
		Assert.True(GameEngine.stats_player_total_shots > shots);
	}

	[Fact]
	public void PauseStopsTimeAndConfirmResumesWithNewController()
	{
		Live(1);
		var controller = Desktop_Controller_Arcade.output;
		// The output length is noted now, so the later Contains checks only text written after the
		// pause.
		int mark = Engine.Out.ToString().Length;
		Hold("P", 0.3f);
		Assert.True(UI_Pause.menu);
		Assert.False(controller);
		Assert.Contains("one-shot beam_scan_sfx", Engine.Out.ToString().Substring(mark));
		Assert.True(AudioController.instance._AudioSource.isPlaying);
		float t = Time.time;
		Engine.Run(1);
		// A second of steps leaves Time.time unchanged while the game is paused.
		Assert.Equal(t, Time.time);
		Assert.True(Play.Shows("/paused"));
		// Confirm is in the same place on the pause menu as on the level-scan screen, and it
		// resumes the game.
		Engine.Input("click 686 68");
		Engine.Run(0.5f);
		Assert.False(UI_Pause.menu);
		Assert.True(Desktop_Controller_Arcade.output);
		Assert.True(Time.time > t);
		Assert.Contains("one-shot hit_shield_sfx", Engine.Out.ToString().Substring(mark));
	}

	[Fact]
	public void CornerClickPausesAndCancelLeavesForMainMenu()
	{
		Live(1);
		// A click near the bottom-right corner pauses the game.
		Engine.Input("click 750 560");
		Engine.Run(0.5f);
		Assert.True(UI_Pause.menu);
		Engine.Input("click 558 68");
		Engine.Run(0.2f);
		Assert.Equal("Load_Main_Menu", Application.loadedLevelName);
		// Leaving for the main menu puts the time scale back to 1.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void FireRateIsOneShotPerTenthOfASecond()
	{
		Live(1);
		float shots = GameEngine.stats_player_total_shots;
		Hold("LeftControl", 2);
		// 2 s at one shot per 0.1 s gives 20, or 21 if the first shot comes at once.
		Assert.InRange(GameEngine.stats_player_total_shots - shots, 20, 21);
	}

	// The resume comes before the pause menu's 15-frame settings load.
	[Theory]
	[InlineData(2, "Player_Ship_DS", typeof(Desktop_Controller_DS))]
	[InlineData(3, "Player_Ship_ADV", typeof(Desktop_Controller_Arcade))]
	public void ModeSelectsControllerAndShip(int mode, string ship, System.Type controller)
	{
		Live(mode);
		Assert.NotNull(GameObject.Find(ship + "(Clone)"));
		Assert.NotNull(Object.FindObjectOfType(controller));
		Hold("P", 0.3f);
		Engine.Input("click 686 68");
		Engine.Run(0.5f);
		Assert.NotNull(Object.FindObjectOfType(controller));
	}

	[Fact]
	public void DualStickDeathUpdatesLivesIconAndGameOverKillsController()
	{
		Live(2);
		// After the first death the lives icon changes to lives_2.
		Ship_Controller.instance.Explode();
		Engine.Step();
		Assert.Equal("lives_2", GameObject.Find("Player_Lives").guiTexture.texture.name);
		Assert.True(Play.Shows("[lives_2]"));
		GameEngine.lives = 1;
		Engine.Run(4.5f);
		Ship_Controller.instance.Explode();
		Engine.Step();
		// With one life set, the explosion after the respawn ends the game, and the dual-stick
		// controller's output is gone.
		Assert.False(Desktop_Controller_DS.output);
	}

	// Pieces that the scene files place (not built here): a rig moving for a set time, a rig
	// following the lock-on mark.
	[Fact]
	public void RigsMoveForTheirDurationAndFollowTheLockOnMark()
	{
		Live(1);
		Engine.Run(0.3f); // a fractional start time
		// The rig is made inactive, so its component is set up before it is enabled and starts.
		var rig = new GameObject("Rig") { active = false };
		var move = rig.AddComponent<Animate_Rig>();
		(move.duration, move.autodestruct) = (0.5f, 1);
		rig.active = true;
		Engine.Run(0.25f);
		Assert.True(rig && rig.transform.position.y > 0);
		Engine.Run(0.5f);
		// With autodestruct 1, the rig is destroyed once its 0.5 s duration is over.
		Assert.False(rig);
		var mark = new GameObject("Lockon_Level_1");
		var follow = new GameObject("Follow").AddComponent<Simple_Follow>();
		follow.transform.position = new Vector3(0, 0, -45);
		mark.transform.position = new Vector3(5, 7, 0);
		Engine.Run(0.1f);
		// The follower takes the mark's x and y and keeps its own z of -45.
		Assert.Equal(new Vector3(5, 7, -45), follow.transform.position);
	}

	[Fact]
	public void ExitRingsTurn60DegreesASecond()
	{
		Live(1);
		// At 200 fps the steps are small, so one second of turning comes to 60 degrees when
		// rounded to a whole degree.
		Engine.Fps = 200;
		Engine.Step();
		Object.Instantiate(GameEngine.instance.Data_Core_Exit, new Vector3(0, 0, 15), Quaternion.identity);
		Engine.Run(1);
		Assert.Equal(60, GameObject.Find("Data_Core_Exit_Rings").transform.eulerAngles.y, 0);
	}
}
