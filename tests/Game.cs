// The tests' host: one game server stand-in for the run, and a fresh launch (engine, data folder,
// the game's statics) for each test. Tests run one at a time, as the engine has one player loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using GameServer;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static readonly ServerStandIn server = StartServer();
	public static string host { get { return "127.0.0.1:" + server.Port; } }

	static ServerStandIn StartServer()
	{
		var s = new ServerStandIn();
		s.Start(0);
		return s;
	}

	// The game's static fields as a new process has them.
	static readonly List<(FieldInfo field, object value)> initial = typeof(FirstSplash).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, Copy(f.GetValue(null)))).ToList();

	static object Copy(object v)
	{
		if (v is System.Array a) return a.Clone();
		if (v is UnityScript.Lang.Array u) return new UnityScript.Lang.Array(u.ToArray());
		return v;
	}

	// A new launch of the program on device `device` with the data folder `data` (a fresh one when
	// null): the engine starts afresh and Server.host points at the stand-in, as the launch sets it.
	public static string Launch(string device = null, string data = null)
	{
		data = data ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		EngineHost.Reset(data);
		foreach (var (field, value) in initial) field.SetValue(null, Copy(value));
		SystemInfo.deviceUniqueIdentifier = device ?? Guid.NewGuid().ToString("N");
		Server.host = host;
		return data;
	}

	// A registered player on this device, as a finished first launch leaves it (player.kod,
	// stats.kod, the default prefs), then a fresh engine on the same data for the scene under test.
	public static string Registered(string login = null)
	{
		string data = Launch();
		string device = SystemInfo.deviceUniqueIdentifier;
		Server.checkConnect();
		Player.regPlayer(login ?? "p" + device.Substring(0, 12), "gcm");
		new FirstSplash().FirstSetPrefs();
		Relaunch(device, data);
		return data;
	}

	// A new launch on the same device and data that syncs the profile, as FirstSplash.Start does.
	public static void Relaunch(string device, string data)
	{
		Launch(device, data);
		Server.checkConnect();
		Player.check();
	}

	// The server stand-in's value of the player on this device, waited for: updateValue is sent
	// without waiting for the answer.
	public static void ServerHas(string name, string value)
	{
		string got = null;
		for (int i = 0; i < 100 && got != value; i++)
		{
			if (i > 0) Thread.Sleep(20);
			var x = new XMLParse();
			x.setXml(Server.checkLoginByDeviceID());
			got = x.getValue("/data/" + name);
		}
		Xunit.Assert.Equal(value, got);
	}

	// A scene object under parent (a root when null); UI objects take a RectTransform.
	public static GameObject Object(string name, Transform parent = null, bool active = true, bool rect = false)
	{
		var go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if (parent != null) go.transform.SetParent(parent);
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name = null, Transform parent = null) where T : Component
	{
		return Object(name ?? typeof(T).Name, parent).AddComponent<T>();
	}

	// A key pressed for one frame.
	public static void Press(KeyCode key)
	{
		Input.keysDown.Add(key);
		EngineHost.Frame();
	}
}
