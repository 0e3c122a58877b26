// The start: does the host's part for scene 0. It builds the launch scene's objects with FirstSplash
// and its Inspector fields, runs the player loop, asks for a login on the console when the register
// panel opens, and prints each message shown and the scene that activates.
// Settings: GAME_SERVER (host:port of the game server, default the local stand-in 127.0.0.1:8080),
// GAME_DATA (the data folder, persistentDataPath; default ./data).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// The launch scene (scene 0) as the host builds it; the tests build it the same way.
public static class LaunchScene
{
	static GameObject Panel(string name, Transform parent, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		go.SetActive(active);
		return go;
	}

	static T Part<T>(string name, Transform parent, bool active = true) where T : Component
	{
		return Panel(name, parent, active).AddComponent<T>();
	}

	public static FirstSplash Build(string host)
	{
		var canvas = new GameObject("Canvas").transform;
		var splash = Part<FirstSplash>("FirstSplash", canvas);
		splash.host = host;
		splash.isCompanyLogo = true;
		splash.progres = Part<Text>("Progress", canvas);
		splash.DisconnectRect = Panel("DisconnectRect", canvas, false);
		splash.reg = Panel("Register", canvas, false);
		splash.UIInputLogin = Part<InputField>("Login", splash.reg.transform);
		splash.errorRect = Panel("Error", canvas, false);
		splash.errorText = Part<Text>("ErrorText", splash.errorRect.transform);
		splash.splash = Panel("Splash", canvas);
		splash.companyLogoRoot = Panel("CompanyLogo", canvas);
		splash.companyLogo = Part<Image>("Logo", splash.companyLogoRoot.transform);
		splash.companyLogo.color = new Color(1, 1, 1, 0);
		splash.busy = Part<Image>("Busy", splash.companyLogoRoot.transform);
		splash.loadText = Part<Text>("LoadText", splash.companyLogoRoot.transform);
		splash.MusicPrefab = new GameObject("Music");
		splash.MusicPrefab.SetActive(false);
		splash.GCM = Part<TestNotif>("GCM", canvas);
		return splash;
	}
}

static class Program
{
	static int Main()
	{
		string data = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA") ?? "data");
		EngineHost.Reset(data);
		// The device's id stays with its data folder, as a phone keeps its own.
		string idFile = Path.Combine(data, "device-id");
		if (!File.Exists(idFile)) File.WriteAllText(idFile, Guid.NewGuid().ToString("N"));
		SystemInfo.deviceUniqueIdentifier = File.ReadAllText(idFile).Trim();
		FirstSplash splash = LaunchScene.Build(Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1:8080");

		while (true)
		{
			EngineHost.Frame();
			if (Application.loadedLevel != 0)
			{
				Console.WriteLine("Scene " + Application.loadedLevel + " (" + Application.loadedLevelName + ") activated");
				return 0;
			}
			if (splash.DisconnectRect.activeSelf)
			{
				Console.WriteLine("No connection to the game server at " + splash.host);
				return 1;
			}
			if (splash.errorRect.activeSelf)
			{
				Console.WriteLine(splash.errorText.text);
				splash.errorRect.SetActive(false);
			}
			if (splash.reg.activeSelf)
			{
				Console.Write("Login: ");
				string login = Console.ReadLine();
				if (login == null) return 1;
				splash.UIInputLogin.text = login;
				EngineHost.Run(splash.zaebal);
			}
		}
	}
}
