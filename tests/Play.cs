// Test helper: starts a run the way the player does (scenes registered, own prefs file, output captured).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

static class Play
{
	// The game's statics as a fresh process has them: each run starts from these, as a new player would.
	static readonly List<(FieldInfo field, object value)> statics = typeof(GameEngine).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.Select(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t; })
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null))).ToList();

	public static StringWriter Start(string scene, params (string key, int value)[] prefs)
	{
		foreach (var (field, value) in statics) field.SetValue(null, value is Array a ? a.Clone() : value);
		// No test reaches the hosts that the scripts name: without a server stand-in they get a closed loopback port.
		if (Environment.GetEnvironmentVariable("GAME_SERVER") == null) Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:9");
		Engine.Out = new StringWriter();
		Engine.PrefsPath = Path.GetTempFileName();
		Engine.Fps = 60;
		Scenes.Register();
		Engine.Reset();
		UnityEngine.Random.InitState(0);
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
