// Issue 3 through the real scripts: the profile kept in PlayerPrefs across restarts, achievements,
// a finished game's stats and high score, and going on offline with the local profile.
using UnityEngine;
using Xunit;

public class ProfileTests
{
	// With the server down, OFFLINE goes on with the local profile.
	static void Offline()
	{
		Engine.Run(0.3f);
		Assert.Equal("network_error", UI_Menus.HUD_state);
		Menu.Click(313, 400);
		Assert.Equal("", UI_Menus.HUD_state);
	}

	[Fact]
	public void AchievementShowsInGameAndOnTheProfileScreenAfterRestart()
	{
		Play.Server().Stop();
		Play.Start("Main_Menu", ("controller_mode", 1));
		Offline();
		Engine.Load("Load_New_Game");
		Engine.Run(8);
		Player_Profile.instance.UnlockAchievement((int)Achievements.SMASH);
		Assert.Equal("#12 of 30", GameEngine.display_achievement_name);
		Menu.Open();
		Offline();
		Menu.Click(192, 300);
		Engine.Run(2);
		Assert.True(Play.Shows("achievements/ 1 of 30"));
	}

	[Fact]
	public void FinishedGameAddsToCareerAndItsHighScoreShowsInTheNextGame()
	{
		Play.Server().Stop();
		Play.Start("Main_Menu");
		Offline();
		Menu.GameOver();
		int score = (int)GameEngine.score;
		Assert.True(score > 0);
		Assert.Equal("1", Player_Profile.player_games);
		Menu.Open();
		Offline();
		Assert.Equal(score, Player_Profile.player_highscore);
		Engine.Load("Load_New_Game");
		Engine.Run(8);
		Menu.Click(686, 68);
		Engine.Run(1);
		Assert.Contains(Engine.Drawn, d => d.Style == "GUIText:highscore" && d.Text == "" + score);
	}
}
