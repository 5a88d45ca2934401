// The front end (issue 5) through the real scripts and scenes: start-up, the account screens, the
// main menu and its submenus, and the rules they rest on. Screen points are from the bottom-left:
// button_1..4 at (400, 456), (192, 300), (608, 300), (400, 144); Confirm (686, 68).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// A scene with the server out of reach (a closed loopback port) and no profile loaded yet.
	static StringWriter Start(string scene, params (string, int)[] prefs)
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:1");
		Player_Profile.profile_loaded = 0;
		return Play.Start(scene, prefs);
	}

	// The main menu played offline from the network error screen: its buttons are live.
	static StringWriter Menu(params (string, int)[] prefs)
	{
		var run = Start("Main_Menu", prefs);
		Engine.Run(0.5f);
		Click(313, 400);
		return run;
	}

	static void Click(float x, float y, float seconds = 3)
	{
		Engine.Input($"click {x} {y}");
		Engine.Run(seconds);
	}

	static void Swipe()
	{
		Engine.Input("drag 600 300 200 300");
		Engine.Run(1);
	}

	static void Tap()
	{
		Engine.Input("tap 400 300 2");
		Engine.Run(0.5f);
	}

	static void EnterName(string name)
	{
		for (int i = 0; i < 15; i++) Engine.Input("key Backspace down");
		Engine.Input("type " + name);
		Engine.Run(0.2f);
		Click(686, 68, 0.5f);
	}

	[Fact]
	public void StartUpGoesFromSplashThroughShellToMenu()
	{
		var run = Start("Splash");
		Click(400, 300, 0.5f);
		Assert.Equal("Shell", Application.loadedLevelName);
		Engine.Run(4.5f);
		Assert.True(Play.Shows("OFFLINE") && UI_Shell.instance);
		Click(313, 400, 0.5f);
		Assert.False(UI_Shell.instance || GameObject.Find("Splash_Screen"));
		Assert.Equal(1, Player_Profile.profile_loaded);
		Assert.Contains("scene (additive): Main_Menu", run.ToString());
	}

	[Fact]
	public void NewPlayerIsAskedForAFreeAllowedName()
	{
		var server = Play.Server("other\tTaken\t500\t1\t1\t1\t1\t1\t1\t500\t60");
		Player_Profile.profile_loaded = 0;
		Play.Start("Main_Menu");
		Engine.Run(0.5f);
		EnterName("Bad Name!");
		Assert.True(Play.Shows("Player name not allowed"));
		Tap();
		EnterName("Taken");
		Assert.True(Play.Shows("Player name Taken already in use"));
		Tap();
		EnterName("Ace");
		Assert.True(Play.Shows("profile Ace created."));
		Tap();
		Assert.Equal(1, Player_Profile.profile_loaded);
		Assert.Equal("Ace", PlayerPrefs.GetString("player_name"));
		server.Stop();
	}

	[Fact]
	public void KnownDeviceRecoversItsAccount()
	{
		var server = Play.Server("dev1\tAce\t4200\t30\t10\t100\t50\t3\t5\t9000\t600");
		Player_Profile.profile_loaded = 0;
		Play.Start("Load_Main_Menu");
		PlayerPrefs.SetString("player_UDID", "dev1");
		Engine.Run(1.5f);
		Assert.True(Play.Shows("ACCOUNT RECOVERY"));
		Tap();
		Assert.True(Play.Shows("Local profile Ace has been synced"));
		Tap();
		Assert.Equal(1, Player_Profile.profile_loaded);
		Assert.Equal(4200, Player_Profile.player_highscore);
		server.Stop();
	}

	[Fact]
	public void NetworkErrorRetriesThenPlaysOffline()
	{
		var run = Start("Main_Menu");
		Engine.Run(0.5f);
		Click(168, 400, 0.5f);
		Assert.True(Play.Shows("RETRY"));
		Assert.Equal(2, run.ToString().Split("error reaching the server").Length - 1);
		Click(313, 400, 0.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("mode_selected"));
		Assert.Equal(1, Player_Profile.profile_loaded);
	}

	[Theory]
	[InlineData(400, 456, "new_game", 558)]
	[InlineData(192, 300, "profile_menu", 686)]
	[InlineData(608, 300, "hgonline_menu", 114)]
	[InlineData(400, 144, "credits_menu", 686)]
	public void ButtonFliesToItsMenuAndCancelReturns(float x, float y, string menu, float cancel)
	{
		var run = Menu();
		Click(x, y);
		Assert.Equal(menu, UI_Menus.HUD_state);
		Assert.Contains("one-shot secondary_button_sfx", run.ToString());
		Click(cancel, menu == "hgonline_menu" ? 112 : 68, 4);
		Assert.Equal("", UI_Menus.HUD_state);
		Assert.Equal(4, Camera.main.transform.position.magnitude, 3);
	}

	[Fact]
	public void BackButtonReturnsAndTheButtonsWorkAgain()
	{
		var run = Menu();
		Click(608, 300);
		Click(100, 500);
		Assert.Contains("Click: Back", run.ToString());
		Click(400, 144);
		Assert.Equal("credits_menu", UI_Menus.HUD_state);
	}

	[Fact]
	public void MusicPlaysAndBarsFollowItsSpectrum()
	{
		var run = Menu();
		Assert.Contains("audio: AudioController_Menu play mp3_track", run.ToString());
		var music = AudioController_Menu.instance;
		var tone = AudioClip.Create("tone", 44100, 1, 44100, false, false);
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
		var run = Menu();
		Click(400, 456);
		Click(686, 68, 1);
		Swipe();
		Click(686, 68, 1);
		Assert.True(Play.Shows("[controller_map_2_1]"));
		Click(686, 68, 0.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("player_skill"));
		Assert.Equal(2, PlayerPrefs.GetInt("controller_mode"));
		Assert.Contains("scene: Load_New_Game", run.ToString());
	}

	[Theory]
	[InlineData(1, 1, false)]
	[InlineData(2, 1, true)]
	[InlineData(2, 2, false)]
	[InlineData(3, 2, true)]
	public void LockedTiersRefuseConfirm(int maxSkill, int panel, bool accepted)
	{
		Menu(("player_max_skill", maxSkill));
		Click(400, 456);
		for (int i = 0; i < panel; i++) Swipe();
		Click(686, 68, 1);
		Assert.Equal(accepted ? panel + 1 : 0, PlayerPrefs.GetInt("player_skill"));
		Assert.Equal(accepted ? "controller_select" : "new_game", UI_Menus.HUD_state);
	}

	[Fact]
	public void ClickKeepsThePanelAndSwipeMovesOne()
	{
		Menu();
		Click(400, 456);
		Click(400, 300, 1);
		Assert.True(Play.Shows("[ DRAG ] // 1") && Play.Shows("Button_Confirm"));
		Swipe();
		Assert.True(Play.Shows("[ DRAG ] // 2"));
	}

	[Fact]
	public void ProfileShowsNameRankAchievementsAndStats()
	{
		Menu(("player_highscore", 4200), ("player_kills", 30), ("player_deaths", 10), ("achievement_5", 1), ("achievement_9", 1));
		PlayerPrefs.SetString("player_name", "Ace");
		Player_Profile.instance.LoadProfile();
		Click(192, 300);
		Assert.True(Play.Shows("/Ace") && Play.Shows("[rank_icon_1]") && Play.Shows("achievements/ 2 of 30"));
		Assert.True(Play.Shows("4200") && Play.Shows("3.00:1"));
	}

	[Fact]
	public void CreditsShowTheirThreePanels()
	{
		Menu();
		Click(400, 144);
		foreach (var headline in new[] { "/game_dev", "/music", "/game_engine" })
		{
			Assert.Equal(0, Engine.Drawn.First(i => i.Text == headline).Rect.x);
			Swipe();
		}
	}

	[Fact]
	public void MenuWorksAgainAfterAGame()
	{
		Menu();
		var old = Player_Profile.instance;
		UI_Menus.HUD_state = "controller_map";
		Player_Profile.profile_loaded = 0;
		UnityEngine.Object.Destroy(old.gameObject);
		Application.LoadLevel("Load_Main_Menu");
		Engine.Run(1.5f);
		Click(313, 400);
		Assert.True(Player_Profile.instance && Player_Profile.instance != old);
		Click(400, 144);
		Assert.Equal("credits_menu", UI_Menus.HUD_state);
	}
}
