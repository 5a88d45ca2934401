using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

// Achievement ids that the scripts name; the profile counts 1 to 30.
public enum Achievements { SMASH = 12 }

/// <summary>
/// The player's profile, kept in PlayerPrefs: device id, name, skill tiers, career totals, high
/// scores and achievements. It lives on __Player_Profile in the main menu scene, survives scene
/// loads, and drives the menu's account screens through UI_Menus.HUD_state against the online
/// server.
/// </summary>
[Serializable]
public class Player_Profile : MonoBehaviour {

	public static Player_Profile instance;

	public static int ipod_music_enabled;
	public static int online_enabled;
	public static int profile_loaded;
	public static int ready;
	public static string connection_attempt = "online_splash";

	public static string player_UDID = "";
	public static string player_name = "";
	public static string player_ranking = "";
	public static int rank_level = 1;
	public static int player_skill = 1;
	public static int player_max_skill = 1;
	public static int player_highscore;
	public static string player_kills = "0";
	public static string player_deaths = "0";
	public static string player_shots = "0";
	public static string player_hits = "0";
	public static string player_xp = "0";
	public static string player_games = "0";
	public static string player_levels = "0";
	public static float player_efficiency;
	public static float player_accuracy;
	public static float player_game_time;
	public static int player_achievements_unlocked;
	public static int[] local_highscores = new int[15];

	public string server = "http://live.game-server.example/connect/";
	// The last server reply as key/value pairs; null after a network error.
	private Hashtable reply;

	public void Awake() {
		// The menu scene builds a profile each time; one that survived the last load stays.
		if (instance && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		LoadProfile();
	}

	public void Update() {
		// The account success screen only sets ready.
		if (ready == 1) Ready();
	}

	/// <summary>
	/// Reads the profile from PlayerPrefs and derives the rest; makes the device id the first time.
	/// </summary>
	public void LoadProfile() {
		player_UDID = PlayerPrefs.GetString("player_UDID");
		if (player_UDID == "") {
			player_UDID = Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString("player_UDID", player_UDID);
			// A new player starts with the tutorials on; confirming the data.core one turns them off.
			PlayerPrefs.SetInt("show_tutorial", 1);
		}
		player_name = PlayerPrefs.GetString("player_name");
		player_ranking = PlayerPrefs.GetString("player_ranking");
		player_skill = Mathf.Max(1, PlayerPrefs.GetInt("player_skill"));
		player_max_skill = Mathf.Max(1, PlayerPrefs.GetInt("player_max_skill"));
		player_highscore = PlayerPrefs.GetInt("player_highscore");
		GameEngine.player_highscore = player_highscore;
		player_kills = "" + PlayerPrefs.GetInt("player_kills");
		player_deaths = "" + PlayerPrefs.GetInt("player_deaths");
		player_shots = "" + PlayerPrefs.GetInt("player_shots");
		player_hits = "" + PlayerPrefs.GetInt("player_hits");
		player_xp = "" + PlayerPrefs.GetInt("player_xp");
		player_games = "" + PlayerPrefs.GetInt("player_games");
		player_levels = "" + PlayerPrefs.GetInt("player_levels");
		player_game_time = PlayerPrefs.GetFloat("player_game_time");

		float kills = PlayerPrefs.GetInt("player_kills");
		float deaths = PlayerPrefs.GetInt("player_deaths");
		float shots = PlayerPrefs.GetInt("player_shots");
		player_efficiency = deaths > 0 ? kills / deaths : kills;
		player_accuracy = shots > 0 ? 100 * PlayerPrefs.GetInt("player_hits") / shots : 0;

		// Six ranks over the 30 achievements.
		player_achievements_unlocked = 0;
		for (int id = 1; id <= 30; id++)
			player_achievements_unlocked += CheckAchievement(id);
		rank_level = 1 + player_achievements_unlocked / 6;
	}

	public int CheckAchievement(int id) {
		return PlayerPrefs.GetInt("achievement_" + id);
	}

	public void UnlockAchievement(int id) {
		if (CheckAchievement(id) == 1) return;
		PlayerPrefs.SetInt("achievement_" + id, 1);
		LoadProfile();
		GameEngine.stats_achievements_unlocked++;
		if (GameEngine.instance) GameEngine.instance.DisplayAchievement("#" + id + " of 30");
	}

	/// <summary>
	/// Called by the online splash (and by OFFLINE). It leaves that state at once, so it acts once
	/// per request: offline goes on with the local profile, online looks the device up.
	/// </summary>
	public void CheckPlayerProfile() {
		UI_Menus.HUD_state = "";
		if (PlayerPrefs.GetInt("mode_selected") == 1) Ready();
		else StartCoroutine(CheckAccount());
	}

	public IEnumerator CheckAccount() {
		yield return StartCoroutine(Request("cs_check_account.php?player_UDID=" + player_UDID, "online_splash"));
		if (reply == null) yield break;
		if ((string) reply["player_exists"] != "1") {
			UI_Menus.HUD_state = "account_creation";
		} else if (player_name == "") {
			// The server knows this device but the local profile is gone.
			player_name = (string) reply["player_name"];
			UI_Menus.HUD_state = "account_recovery";
		} else {
			SaveAccount();
			Ready();
		}
	}

	public void CheckPlayerName(string _name) {
		UI_Menus.HUD_state = "";
		StartCoroutine(CreateAccount(_name));
	}

	public IEnumerator CreateAccount(string _name) {
		yield return StartCoroutine(Request("cs_create_account.php?player_UDID=" + player_UDID + "&player_name=" + Uri.EscapeDataString(_name), "account_creation"));
		if (reply == null) yield break;
		if ((string) reply["player_created"] != "1") {
			UI_Menus.HUD_state = "account_creation_error_" + reply["error"];
		} else {
			SaveAccount();
			UI_Menus.HUD_state = "account_creation_success";
		}
	}

	public IEnumerator RecoverAccount(string _name) {
		UI_Menus.HUD_state = "";
		yield return StartCoroutine(Request("cs_recover_account.php?player_UDID=" + player_UDID + "&player_name=" + Uri.EscapeDataString(_name), "account_recovery"));
		if (reply == null) yield break;
		if ((string) reply["player_exists"] != "1") {
			player_name = "";
			UI_Menus.HUD_state = "account_creation";
			yield break;
		}
		foreach (string key in new string[] { "player_highscore", "player_kills", "player_deaths", "player_shots", "player_hits", "player_xp", "player_games", "player_levels" })
			PlayerPrefs.SetInt(key, ParseInt((string) reply[key]));
		PlayerPrefs.SetFloat("player_game_time", float.Parse((string) reply["player_game_time"], CultureInfo.InvariantCulture));
		SaveAccount();
		// The double tap that asked for the recovery must not also confirm its result.
		while (Input.touchCount > 0) yield return null;
		UI_Menus.HUD_state = "account_recovery_success";
	}

	/// <summary>
	/// Ends the check: the profile is loaded, the main menu's buttons go live and the splash shell
	/// goes away.
	/// </summary>
	public void Ready() {
		ready = 0;
		profile_loaded = 1;
		UI_Menu_Camera.instance.Move_Camera("main_menu");
		if (UI_Shell.instance) UI_Shell.instance.KillSplashScreens();
	}

	/// <summary>
	/// Adds a finished game to the career totals and the 15 local high scores, then sends it to the
	/// server when online.
	/// </summary>
	public IEnumerator UpdatePlayerStats(int score, int kills, int deaths, int shots, int hits, float game_time, int level) {
		Add("player_kills", kills);
		Add("player_deaths", deaths);
		Add("player_shots", shots);
		Add("player_hits", hits);
		Add("player_xp", score);
		Add("player_games", 1);
		Add("player_levels", level);
		PlayerPrefs.SetFloat("player_game_time", player_game_time + game_time);
		PlayerPrefs.SetInt("player_highscore", Mathf.Max(player_highscore, score));
		LoadProfile();

		if (online_enabled == 1) {
			yield return StartCoroutine(Request("cs_update_stats.php?player_UDID=" + player_UDID + "&score=" + score + "&kills=" + kills + "&deaths=" + deaths + "&shots=" + shots + "&hits=" + hits + "&game_time=" + game_time.ToString(CultureInfo.InvariantCulture) + "&level=" + level, null));
			if (reply != null && reply["player_ranking"] != null) {
				player_ranking = (string) reply["player_ranking"];
				PlayerPrefs.SetString("player_ranking", player_ranking);
			}
		}
	}

	private void Add(string key, int value) {
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + value);
	}

	// Keeps the name and ranking of the account the server answered with, and goes online.
	private void SaveAccount() {
		PlayerPrefs.SetString("player_name", (string) reply["player_name"]);
		PlayerPrefs.SetString("player_ranking", (string) reply["player_ranking"] ?? "");
		online_enabled = 1;
		LoadProfile();
	}

	/// <summary>
	/// One request to the server with the connecting overlay up. On a network error the reply is
	/// null and, when retry_state is given, the menu shows network_error and RETRY goes back there.
	/// </summary>
	public IEnumerator Request(string query, string retry_state) {
		UI_Menus.network_state = "connecting";
		WWW www = new WWW(server + query);
		yield return www;
		UI_Menus.network_state = "";
		reply = null;
		if (!String.IsNullOrEmpty(www.error)) {
			Debug.Log("There was an error reaching the server: " + www.error);
			if (retry_state != null) {
				connection_attempt = retry_state;
				UI_Menus.HUD_state = "network_error";
			}
			yield break;
		}
		reply = new Hashtable();
		foreach (string pair in www.text.Split('&')) {
			string[] key_value = pair.Split('=');
			if (key_value.Length == 2) reply[key_value[0]] = key_value[1];
		}
	}

	private static int ParseInt(string s) {
		int n;
		int.TryParse(s, out n);
		return n;
	}
}
