// Issue 4 through the real scripts and the server stand-in on a free loopback port: the account
// check, the online leaderboard screen, the game-over leaderboard page, and the server-down path.
using UnityEngine;
using Xunit;

static class Menu
{
	// A line of the server stand-in's data file: a player with this device id, name and high score.
	public static string Account(string udid, string name, int score) => $"{udid}\t{name}\t{score}\t4\t2\t10\t5\t1\t1\t{score}\t60";

	// A restart of the game on the same prefs, up to the end of the account check.
	public static void Open() { Engine.Reset(); Engine.Load("Main_Menu"); Engine.Run(0.3f); }
	public static void Click(float x, float y, float seconds = 0.3f) { Engine.Input($"click {x} {y}"); Engine.Run(seconds); }
	public static void DoubleTap() { Engine.Input("tap 400 300 2"); Engine.Run(0.3f); }

	// Clears the name field, types the name and confirms.
	public static void Name(string name)
	{
		for (int i = 0; i < 15; i++) { Engine.Input("key Backspace down"); Engine.Step(); Engine.Input("key Backspace up"); Engine.Step(); }
		Engine.Input("type " + name);
		Engine.Step();
		Click(722, 64);
	}

	// Plays a game from the loaded profile to its game-over screen: 100 points, then one life, so the
	// first death ends it.
	public static void GameOver()
	{
		PlayerPrefs.SetInt("controller_mode", 1);
		PlayerPrefs.SetInt("show_tutorial", 0);
		Engine.Load("Load_New_Game");
		Engine.Run(8);
		Click(686, 68);
		Engine.Run(4.5f);
		GameEngine.instance.AwardPoints(100);
		GameEngine.lives = 1;
		for (int i = 0; i < 300 && !Play.Shows("/game_over"); i++) Engine.Run(1);
	}
}

public class OnlineTests
{
	[Fact]
	public void NewNameIsRefusedInUseOrNotAllowedThenCreatedAndNotAskedAgain()
	{
		var server = Play.Server(Menu.Account("other", "bob", 0));
		Play.Start("Main_Menu");
		Engine.Run(0.3f);
		Assert.True(Play.Shows("/new_user"));
		Menu.Name("bob");
		Assert.True(Play.Shows("Player name bob already in use"));
		Menu.DoubleTap();
		Menu.Name("bob!");
		Assert.True(Play.Shows("Player name not allowed"));
		Menu.DoubleTap();
		Menu.Name("bobby");
		Assert.True(Play.Shows("online profile bobby created."));
		Menu.DoubleTap();
		Assert.Equal("", UI_Menus.HUD_state);
		Menu.Open();
		Assert.False(Play.Shows("/new_user"));
		Assert.Equal("bobby", Player_Profile.player_name);
		Assert.Equal(1, Player_Profile.online_enabled);
		server.Stop();
	}

	[Fact]
	public void LostProfileIsRecoveredFromTheDevicesAccount()
	{
		var server = Play.Server(Menu.Account("dev1", "ann", 500));
		Play.Start("Main_Menu");
		PlayerPrefs.SetString("player_UDID", "dev1");
		Menu.Open();
		Assert.True(Play.Shows("online account under the name ann"));
		Menu.DoubleTap();
		Assert.True(Play.Shows("Local profile ann has been synced"));
		Assert.Equal(500, Player_Profile.player_highscore);
		Menu.DoubleTap();
		Assert.Equal("", UI_Menus.HUD_state);
		server.Stop();
	}

	[Fact]
	public void ServerDownShowsNetworkErrorAndRetryTriesAgain()
	{
		Play.Server().Stop();
		Play.Start("Main_Menu");
		Engine.Run(0.3f);
		Assert.Equal("network_error", UI_Menus.HUD_state);
		var server = Play.Server();
		Menu.Click(168, 400);
		Assert.True(Play.Shows("/new_user"));
		server.Stop();
	}

	[Fact]
	public void LeaderboardScreenShowsDetailsAndPagesOfSevenRows()
	{
		var accounts = new string[9];
		for (int i = 0; i < 9; i++) accounts[i] = Menu.Account("u" + (i + 1), "p" + (i + 1), (i + 1) * 100);
		var server = Play.Server(accounts);
		Play.Start("Main_Menu");
		PlayerPrefs.SetString("player_UDID", "u1");
		PlayerPrefs.SetString("player_name", "p1");
		Menu.Open();
		Menu.Click(608, 300);
		Engine.Run(2);
		Menu.Click(768, 422);
		Assert.True(Play.Shows("VIEWING TOP 7") && Play.Shows("1. p9") && Play.Shows("7. p3") && Play.Shows("2.00:1"));
		Assert.Contains(Engine.Drawn, d => d.Text == "9" && d.Rect.x == 330);
		Menu.Click(768, 422);
		Assert.True(Play.Shows("VIEWING 8 - 14") && Play.Shows("9. p1") && !Play.Shows("10. "));
		server.Stop();
	}

	[Fact]
	public void GameOverPageShowsLeaderRankingAndScoreToBeatAfterStatsAreSent()
	{
		var server = Play.Server(Menu.Account("ace", "ace", 100000), Menu.Account("dev1", "me", 0));
		Play.Start("Main_Menu");
		PlayerPrefs.SetString("player_UDID", "dev1");
		PlayerPrefs.SetString("player_name", "me");
		Menu.Open();
		Menu.GameOver();
		Menu.Click(686, 68);
		Menu.Click(686, 68);
		Assert.True(Play.Shows("ace") && Play.Shows("100000"));
		Assert.Contains(Engine.Drawn, d => d.Text == "2" && d.Rect.y == 108);
		Assert.Contains(Engine.Drawn, d => d.Text == "100000" && d.Rect.y == 136);
		server.Stop();
	}
}
