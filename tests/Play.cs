// Test helper: starts a run the way the player does (scenes registered, own prefs file, output captured).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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

	// A server stand-in on a free loopback port with these players (lines of its data file); GAME_SERVER points at it.
	public static GameServer Server(params string[] players)
	{
		var free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		string data = Path.GetTempFileName();
		File.WriteAllLines(data, players);
		var server = new GameServer(port, data);
		new Thread(server.Serve) { IsBackground = true }.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		return server;
	}
}
