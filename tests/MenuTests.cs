// The front end (issue 5) through the real scripts and scenes: start-up, the main menu and its
// submenus, and the rules they rest on (the account screens are in OnlineTests). Screen points are
// from the bottom-left: button_1..4 at (400, 456), (192, 300), (608, 300), (400, 144); Confirm (686, 68).
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// A scene with the server down.
	static StringWriter Start(string scene, params (string, int)[] prefs)
	{
		Play.Server().Stop();
		return Play.Start(scene, prefs);
	}

	// The main menu played offline from the network error screen: its buttons are live.
	static StringWriter Offline(params (string, int)[] prefs)
	{
		var run = Start("Main_Menu", prefs);
		// Half a second lets the network error screen appear; the 3-second click then leaves time
		// for the camera to settle.
		Engine.Run(0.5f);
		Menu.Click(313, 400, 3);
		return run;
	}

	static void Swipe()
	{
		// A right-to-left drag from x 600 to x 200 advances one panel; the second of running lets
		// the slide finish.
		Engine.Input("drag 600 300 200 300");
		Engine.Run(1);
	}

	[Fact]
	public void StartUpGoesFromSplashThroughShellToMenu()
	{
		var run = Start("Splash");
		Menu.Click(400, 300, 0.5f);
		Assert.Equal("Shell", Application.loadedLevelName);
		Engine.Run(4.5f);
		Assert.True(Play.Shows("OFFLINE") && UI_Shell.instance);
		// OFFLINE on the shell closes the splash and shell and loads Main_Menu additively with the
		// profile loaded.
		Menu.Click(313, 400, 0.5f);
		Assert.False(UI_Shell.instance || GameObject.Find("Splash_Screen"));
		Assert.Equal(1, Player_Profile.profile_loaded);
		Assert.Equal(1, PlayerPrefs.GetInt("mode_selected"));
		Assert.Contains("scene (additive): Main_Menu", run.ToString());
	}

	[Theory]
	[InlineData(400, 456, "new_game", 558)]
	[InlineData(192, 300, "profile_menu", 686)]
	[InlineData(608, 300, "hgonline_menu", 114)]
	[InlineData(400, 144, "credits_menu", 686)]
	public void ButtonFliesToItsMenuAndCancelReturns(float x, float y, string menu, float cancel)
	{
		var run = Offline();
		Menu.Click(x, y, 3);
		Assert.Equal(menu, UI_Menus.HUD_state);
		Assert.Contains("one-shot secondary_button_sfx", run.ToString());
		// The online menu's cancel button sits at (114, 112); the other menus' cancel buttons sit
		// at y 68.
		Menu.Click(cancel, menu == "hgonline_menu" ? 112 : 68, 4);
		Assert.Equal("", UI_Menus.HUD_state);
		// The camera returns to 4 units from the origin, checked to 3 decimals.
		Assert.Equal(4, Camera.main.transform.position.magnitude, 3);
	}

	[Fact]
	public void BackButtonReturnsAndTheButtonsWorkAgain()
	{
		var run = Offline();
		Menu.Click(608, 300, 3);
		// (100, 500) is the Back button near the top-left corner; credits opening afterwards shows
		// the buttons still work.
		Menu.Click(100, 500, 3);
		Assert.Contains("Click: Back", run.ToString());
		Menu.Click(400, 144, 3);
		Assert.Equal("credits_menu", UI_Menus.HUD_state);
	}

	[Fact]
	public void MusicPlaysAndBarsFollowItsSpectrum()
	{
		var run = Offline();
		Assert.Contains("audio: AudioController_Menu play mp3_track", run.ToString());
		var music = AudioController_Menu.instance;
		var tone = AudioClip.Create("tone", 44100, 1, 44100, false, false);
		// The sine repeats every 128/4 = 32 samples, about 1378 Hz at 44100 Hz, so bars[0] stays
		// at 0.25 while bars[4] rises above 2.
		tone.SetData(Enumerable.Range(0, 44100).Select(i => Mathf.Sin(2 * Mathf.PI * 4 * i / 128f)).ToArray(), 0);
		music._AudioSource.clip = tone;
		music._AudioSource.Play();
		Engine.Run(0.5f);
		Assert.Equal(0.25f, music.bars[0].transform.localScale.y, 2);
		Assert.True(music.bars[4].transform.localScale.y > 2);
	}

	[Fact]
	public void NewGameSetupWritesSkillAndControllerThenLoadsTheGame()
	{
		var run = Offline();
		Menu.Click(400, 456, 1.5f);
		// Confirm as soon as the panels settle, while the camera is still landing.
		Menu.Click(686, 68, 1);
		// Skill was confirmed on the first panel (player_skill 1); the swipe picks controller
		// panel 2 before confirming.
		Swipe();
		Menu.Click(686, 68, 1);
		Assert.True(Play.Shows("[controller_map_2_1]"));
		Menu.Click(686, 68, 0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("player_skill"));
		Assert.Equal(2, PlayerPrefs.GetInt("controller_mode"));
		Assert.Contains("scene: Load_New_Game", run.ToString());
		Engine.Run(3.5f);
		// The countdown must run 3, 2, 1, 0 in that order within the 3.5 seconds.
		Assert.Matches(@"auto_start.in 3 /(.|\n)*auto_start.in 2 /(.|\n)*auto_start.in 1 /(.|\n)*auto_start.in 0 /", run.ToString());
	}

	[Fact]
	public void NewGameLoaderKeepsItsLabelsOnScreenWiderThan800()
	{
		(Screen.width, Screen.height) = (1600, 1200);
		// The finally restores 800x600 so the other tests' screen points stay valid.
		try
		{
			Start("Load_New_Game");
			Engine.Step();
			var headline = Engine.Drawn.First(i => i.Text == "/cs_remix").Rect;
			Assert.Equal((0f, 540f, 960f), (headline.x, headline.y, headline.width));
		}
		finally { (Screen.width, Screen.height) = (800, 600); }
	}

	[Theory]
	[InlineData(1, 1, false)]
	[InlineData(2, 1, true)]
	[InlineData(2, 2, false)]
	[InlineData(3, 2, true)]
	public void LockedTiersRefuseConfirm(int maxSkill, int panel, bool accepted)
	{
		// Panel p, reached after p swipes, is skill p + 1 and is accepted only if that skill is at
		// most maxSkill: with max 2, panel 1 (skill 2) is taken and panel 2 (skill 3) leaves
		// player_skill at 0 and the state at new_game.
		Offline(("player_max_skill", maxSkill));
		Menu.Click(400, 456, 3);
		for (int i = 0; i < panel; i++) Swipe();
		Menu.Click(686, 68, 1);
		Assert.Equal(accepted ? panel + 1 : 0, PlayerPrefs.GetInt("player_skill"));
		Assert.Equal(accepted ? "controller_select" : "new_game", UI_Menus.HUD_state);
	}

	[Fact]
	public void ClickKeepsThePanelAndSwipeMovesOne()
	{
		Offline();
		Menu.Click(400, 456, 3);
		// A click without a drag keeps panel 1.
		Menu.Click(400, 300, 1);
		Assert.True(Play.Shows("[ DRAG ] // 1") && Play.Shows("Button_Confirm"));
		Swipe();
		Assert.True(Play.Shows("[ DRAG ] // 2"));
	}

	[Fact]
	public void ProfileShowsNameRankAchievementsAndStats()
	{
		// 30 kills over 10 deaths shows as 3.00:1, and two achievement keys show as 2 of 30.
		Offline(("player_highscore", 4200), ("player_kills", 30), ("player_deaths", 10), ("achievement_5", 1), ("achievement_9", 1));
		PlayerPrefs.SetString("player_name", "Ace");
		// The profile is reloaded so that it reads the name set after start-up.
		Player_Profile.instance.LoadProfile();
		Menu.Click(192, 300, 3);
		Assert.True(Play.Shows("/Ace") && Play.Shows("[rank_icon_1]") && Play.Shows("achievements/ 2 of 30"));
		Assert.True(Play.Shows("4200") && Play.Shows("3.00:1"));
	}

	[Fact]
	public void CreditsShowTheirThreePanels()
	{
		Offline();
		Menu.Click(400, 144, 3);
		foreach (var headline in new[] { "/game_dev", "/music", "/game_engine" })
		{
			Assert.Equal(0, Engine.Drawn.First(i => i.Text == headline).Rect.x);
			Swipe();
		}
	}

	[Theory]
	[InlineData(0f, "0.05")]
	[InlineData(0.3f, "0.30")]
	public void GodMenuStartsFromItsDefaultsUntilValuesAreSaved(float mass, string shown)
	{
		Start("Load_Main_Menu");
		// With _mass unset the first value shows its default, 0.05.
		if (mass != 0) PlayerPrefs.SetFloat("_mass", mass);
		new GameObject("UI_God").AddComponent<UI_God>();
		Engine.Step();
		Assert.Equal(new[] { shown, "0.90", "10.00" }, Engine.Drawn.Where(i => i.Style == "Body_Text_Gray").Select(i => i.Text));
	}

	[Fact]
	public void MenuWorksAgainAfterAGame()
	{
		Offline();
		var old = Player_Profile.instance;
		// Left as a game leaves them: the last menu state, and the profile destroyed as ExitGame does.
		UI_Menus.HUD_state = "controller_map";
		Player_Profile.profile_loaded = 0;
		UnityEngine.Object.Destroy(old.gameObject);
		// After the reload, OFFLINE has to build a new profile instance.
		Application.LoadLevel("Load_Main_Menu");
		Engine.Run(1.5f);
		Menu.Click(313, 400, 3);
		Assert.True(Player_Profile.instance && Player_Profile.instance != old);
		Menu.Click(400, 144, 3);
		Assert.Equal("credits_menu", UI_Menus.HUD_state);
	}
}
