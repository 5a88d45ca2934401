// Stand-in for the engine's small services: Time, Screen, Application, PlayerPrefs (a key=value
// file), Debug, WWW (a real HTTP GET, pointed at GAME_SERVER when it is set), WaitForSeconds and
// the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
		public static int frameCount;
		internal static void Reset() { time = deltaTime = 0; timeScale = 1; fixedDeltaTime = 0.02f; frameCount = 0; }
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
	}

	public enum RuntimePlatform { OSXEditor, WindowsPlayer }

	public static class Application
	{
		/// <summary>
		/// Always reports WindowsPlayer, whatever the host. Unity reports the platform that is
		/// actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
		public static string loadedLevelName = "";
		public static void LoadLevel(string name) => Engine.loads.Add((name, false));
		public static void LoadLevelAdditive(string name) => Engine.loads.Add((name, true));
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print("log: " + message);
		public static void LogError(object message) => Engine.Print("error: " + message);
		/// <summary>
		/// Draws nothing. In Unity the ray shows in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static readonly CultureInfo inv = CultureInfo.InvariantCulture;

		internal static void Load()
		{
			values.Clear();
			if (File.Exists(Engine.PrefsPath))
				foreach (var line in File.ReadAllLines(Engine.PrefsPath))
				{
					int i = line.IndexOf('=');
					if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
				}
		}
		static void Save() => File.WriteAllLines(Engine.PrefsPath, values.Select(kv => kv.Key + "=" + kv.Value));
		/// <summary>
		/// Every set rewrites the whole file at once. Unity keeps changes in memory until
		/// PlayerPrefs.Save is called or the application quits.
		/// </summary>
		static void Set(string key, string value) { values[key] = value; Save(); }

		public static int GetInt(string key) => int.TryParse(GetString(key), NumberStyles.Integer, inv, out int v) ? v : 0;
		public static float GetFloat(string key, float defaultValue = 0) => float.TryParse(GetString(key), NumberStyles.Float, inv, out float v) ? v : defaultValue;
		public static string GetString(string key) => values.TryGetValue(key, out var v) ? v : "";
		public static void SetInt(string key, int value) => Set(key, value.ToString(inv));
		public static void SetFloat(string key, float value) => Set(key, value.ToString("R", inv));
		public static void SetString(string key, string value) => Set(key, value);
	}

	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<(string text, string error)> task;
		internal static readonly List<Task> pending = new List<Task>();

		public WWW(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (!string.IsNullOrEmpty(server) && Uri.TryCreate(url, UriKind.Absolute, out var u))
				url = server.TrimEnd('/') + u.PathAndQuery;
			task = Get(url);
			pending.Add(task);
		}

		// The frame waits for the requests under way, so that a run does not depend on wall time.
		internal static void Settle()
		{
			Task.WaitAll(pending.ToArray(), TimeSpan.FromSeconds(15));
			pending.Clear();
		}

		static async Task<(string, string)> Get(string url)
		{
			try
			{
				var r = await http.GetAsync(url);
				string body = await r.Content.ReadAsStringAsync();
				return r.IsSuccessStatusCode ? (body, null) : (body, ((int)r.StatusCode) + " " + r.ReasonPhrase);
			}
			catch (Exception ex) { return ("", ex.Message); }
		}

		public bool isDone => task.IsCompleted;
		public string text => isDone ? task.Result.text : "";
		public string error => isDone ? task.Result.error : null;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
