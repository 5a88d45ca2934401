// Test helper: starts a run the way the player does (scenes registered, own prefs file, output captured).
using System.IO;
using UnityEngine;

static class Play
{
	public static StringWriter Start(string scene, params (string key, int value)[] prefs)
	{
		Engine.Out = new StringWriter();
		Engine.PrefsPath = Path.GetTempFileName();
		Engine.Fps = 60;
		Scenes.Register();
		Engine.Reset();
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		Engine.Load(scene);
		return (StringWriter)Engine.Out;
	}

	public static bool Shows(string text) => Engine.Drawn.Exists(i => i.Text.Contains(text) || i.Style == text);
}
