// Stand-in for the game's online server: accounts, stats and leaderboard over HttpListener on
// 127.0.0.1. Every reply is the key=value&... form the scripts parse, computed from the players
// kept in the data file (one player a line, tab-separated).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

public class GameServer {
	class Account {
		public string udid, name;
		public long highscore, kills, deaths, shots, hits, games, levels, xp;
		public double game_time;
		public float efficiency { get { return deaths > 0 ? (float) kills / deaths : kills; } }
		public float accuracy { get { return shots > 0 ? 100f * hits / shots : 0; } }
	}

	List<Account> players = new List<Account>();
	string data;
	HttpListener listener = new HttpListener();
	static CultureInfo inv = CultureInfo.InvariantCulture;

	public static void Main(string[] args) {
		string port = "8765", data = "players.txt";
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args[i] == "--port") port = args[i + 1];
			if (args[i] == "--data") data = args[i + 1];
		}
		Console.WriteLine("game server stand-in on 127.0.0.1:" + port + ", data " + data);
		new GameServer(int.Parse(port), data).Serve();
	}

	public GameServer(int port, string data) {
		this.data = data;
		if (File.Exists(data))
			foreach (string line in File.ReadAllLines(data)) {
				string[] fields = line.Split('\t');
				if (fields.Length < 11) continue;
				long[] totals = fields.Skip(2).Take(8).Select(long.Parse).ToArray();
				players.Add(new Account { udid = fields[0], name = fields[1], highscore = totals[0], kills = totals[1],
					deaths = totals[2], shots = totals[3], hits = totals[4], games = totals[5], levels = totals[6], xp = totals[7],
					game_time = double.Parse(fields[10], inv) });
			}
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
	}

	// Answers requests one at a time until Stop.
	public void Serve() {
		while (listener.IsListening) {
			HttpListenerContext context;
			try { context = listener.GetContext(); } catch (Exception) { return; }
			string reply = Answer(context.Request.Url.AbsolutePath, context.Request.QueryString);
			Console.WriteLine(context.Request.Url.PathAndQuery + " -> " + (reply ?? "404"));
			context.Response.StatusCode = reply == null ? 404 : 200;
			byte[] body = Encoding.UTF8.GetBytes(reply ?? "not found");
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	public void Stop() { listener.Stop(); }

	// Accounts by high score, best first; ties keep the order the accounts were made.
	List<Account> Board() { return players.OrderByDescending(p => p.highscore).ToList(); }

	string Answer(string path, System.Collections.Specialized.NameValueCollection q) {
		string udid = q["player_UDID"] ?? "", name = q["player_name"] ?? "";
		Account me = players.Find(p => p.udid == udid && udid != "");
		List<Account> board = Board();
		string ranking = me == null ? "" : "&player_ranking=" + (board.IndexOf(me) + 1);
		switch (path) {
		case "/connect/cs_check_account.php":
			return me == null ? "player_exists=0" : "player_exists=1&player_name=" + me.name + ranking;
		case "/connect/cs_create_account.php":
			if (name.Length == 0 || name.Length > 15) return "error=1";
			if (!Regex.IsMatch(name, "^[A-Za-z0-9._-]+$")) return "error=3";
			if (players.Exists(p => p.name.ToLowerInvariant() == name.ToLowerInvariant())) return "error=2";
			if (me == null) players.Add(me = new Account { udid = udid });
			me.name = name;
			Save();
			return "player_created=1&player_name=" + name + "&player_ranking=" + (Board().IndexOf(me) + 1);
		case "/connect/cs_recover_account.php":
			if (me == null || me.name != name) return "player_exists=0";
			return "player_exists=1&player_name=" + me.name + "&player_highscore=" + me.highscore + "&player_kills=" + me.kills
				+ "&player_deaths=" + me.deaths + "&player_shots=" + me.shots + "&player_hits=" + me.hits + "&player_games=" + me.games
				+ "&player_levels=" + me.levels + "&player_xp=" + me.xp + "&player_game_time=" + me.game_time.ToString(inv) + ranking;
		case "/connect/cs_update_stats.php":
			if (me == null) return "player_exists=0";
			long score = Num(q["score"]);
			me.highscore = Math.Max(me.highscore, score);
			me.xp += score; me.kills += Num(q["kills"]); me.deaths += Num(q["deaths"]); me.shots += Num(q["shots"]);
			me.hits += Num(q["hits"]); me.levels += Num(q["level"]); me.games++;
			double t;
			if (double.TryParse(q["game_time"], NumberStyles.Float, inv, out t)) me.game_time += t;
			Save();
			return "player_ranking=" + (Board().IndexOf(me) + 1);
		case "/connect/cs_get_leaderboard.php":
			return "num_rows=" + board.Count + string.Concat(board.Select(p => "&player_name=" + p.name + "&player_score=" + p.highscore));
		case "/connect/cs_get_leaderboard_details.php":
			string reply = "num_players=" + players.Count + ranking;
			if (me != null) reply += "&next_rank_score=" + board[Math.Max(0, board.IndexOf(me) - 1)].highscore;
			if (board.Count > 0) reply += "&leader_name=" + board[0].name + "&leader_score=" + board[0].highscore
				+ "&leader_efficiency=" + board[0].efficiency.ToString("0.00", inv) + "&leader_accuracy=" + board[0].accuracy.ToString("0.00", inv);
			return reply;
		}
		return null;
	}

	static long Num(string s) { long n; return long.TryParse(s, out n) ? n : 0; }

	void Save() {
		File.WriteAllLines(data, players.Select(p => string.Join("\t", p.udid, p.name, p.highscore, p.kills, p.deaths, p.shots,
			p.hits, p.games, p.levels, p.xp, p.game_time.ToString(inv))));
	}
}
