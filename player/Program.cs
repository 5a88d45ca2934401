// The start: stands in for the engine's player. It registers the scenes of player/Scenes.cs,
// loads the first one and runs the frame loop on simulated time, feeding the input script.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		var opt = new Dictionary<string, string> { ["scene"] = "Splash", ["fps"] = "60", ["prefs"] = "playerprefs.txt" };
		// Arguments come in pairs such as --fps 30. Leading dashes are dropped, a later pair
		// overrides an earlier one, and an unpaired last argument is ignored.
		for (int i = 0; i + 1 < args.Length; i += 2) opt[args[i].TrimStart('-')] = args[i + 1];
		var inv = CultureInfo.InvariantCulture;
		Engine.PrefsPath = opt["prefs"];
		Engine.Fps = int.Parse(opt["fps"], inv);
		if (opt.TryGetValue("seed", out var seed)) UnityEngine.Random.InitState(int.Parse(seed, inv));
		var events = new List<(float time, string ev)>();
		if (opt.TryGetValue("input", out var input))
			foreach (var line in File.ReadAllLines(input).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
			{
				int sp = line.IndexOf(' ');
				// Each input line is a time in seconds, then an optional event text after the
				// first space; a bare time gives an empty event.
				events.Add((float.Parse(sp < 0 ? line : line.Substring(0, sp), inv), sp < 0 ? "" : line.Substring(sp + 1).Trim()));
			}
		float end = opt.TryGetValue("seconds", out var s) ? float.Parse(s, inv) : 60;
		var quit = events.FirstOrDefault(e => e.ev == "quit");
		// A quit event ends the run at its time if that is sooner; with none, FirstOrDefault gives
		// a default tuple whose ev is null.
		if (quit.ev != null) end = Math.Min(end, quit.time);

		Scenes.Register();
		Engine.Reset();
		Engine.Load(opt["scene"]);
		int next = 0;
		events = events.Where(e => e.ev != "quit").OrderBy(e => e.time).ToList();
		while (Engine.RealTime < end - 0.5f / Engine.Fps)
		{
			// The half-frame margin rounds event times to the nearest frame: at 60 fps an event at
			// 1.0 fires once RealTime reaches about 0.9917.
			for (; next < events.Count && events[next].time <= Engine.RealTime + 0.5f / Engine.Fps; next++)
				Engine.Input(events[next].ev);
			Engine.Step();
		}
		Engine.Quit();
		Engine.Print("quit");
		return 0;
	}
}
