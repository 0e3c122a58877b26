// J01-J03: the launch, registering a login, the loading screen.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LaunchTests
{
	internal static FirstSplash RunLaunch(int frames = 200)
	{
		FirstSplash splash = LaunchScene.Build(Game.host);
		EngineHost.RunUntil(() => Application.loadedLevel != 0 || splash.reg.activeSelf || splash.DisconnectRect.activeSelf, frames);
		return splash;
	}

	[Fact]
	public void J01_Launch()
	{
		string data = Game.Registered();
		string device = SystemInfo.deviceUniqueIdentifier;
		Game.Launch(device, data);
		RunLaunch();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(15000, Player.cash);
		Assert.True(File.Exists(data + "/player.kod") && File.Exists(data + "/stats.kod"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameControllers"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelForLoad"));
	}

	[Fact]
	public void J01_UnregisteredDeviceShowsRegisterPanel_OfflineWithoutGameKodShowsDisconnect()
	{
		Game.Launch();
		FirstSplash splash = RunLaunch();
		Assert.True(splash.reg.activeSelf);
		Assert.Equal(0, Application.loadedLevel);

		// A registered player who has not played a level yet (no game.kod) launches offline.
		string data = Game.Registered();
		Game.Launch(SystemInfo.deviceUniqueIdentifier, data);
		splash = LaunchScene.Build("127.0.0.1:1");
		EngineHost.RunUntil(() => splash.DisconnectRect.activeSelf, 200);
		Assert.True(splash.DisconnectRect.activeSelf);
		Assert.False(Server.isConnect);
		Assert.Equal(0, Application.loadedLevel);

		// A new device offline has no player.kod either.
		Game.Launch();
		Debug.lines.Clear();
		splash = LaunchScene.Build("127.0.0.1:1");
		EngineHost.RunUntil(() => splash.DisconnectRect.activeSelf, 200);
		Assert.True(splash.DisconnectRect.activeSelf);
		Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Exception"));

		// A new device whose profile request fails after the connection check builds no profile.
		Game.Launch();
		Server.checkConnect();
		Server.host = "127.0.0.1:1";
		Player.check();
		Assert.False(Player.isSet);
	}

	[Fact]
	public void J02_RegisterLogin()
	{
		string data = Game.Launch();
		string device = SystemInfo.deviceUniqueIdentifier;
		string login = "rider_" + device.Substring(0, 8);
		FirstSplash splash = RunLaunch();
		splash.UIInputLogin.text = "a b";
		EngineHost.Run(splash.zaebal);
		Assert.Equal("Please use A-z,0-9,_", splash.errorText.text);
		Assert.True(splash.errorRect.activeSelf);

		splash.UIInputLogin.text = login;
		EngineHost.Run(splash.zaebal);
		EngineHost.RunUntil(() => Application.loadedLevel != 0, 20);
		Assert.Equal(login, Player.login);
		Assert.Equal(4, Application.loadedLevel);

		// The same login from another device is taken.
		Game.Launch();
		splash = RunLaunch();
		splash.UIInputLogin.text = login;
		EngineHost.Run(splash.zaebal);
		Assert.Equal("Login used", splash.errorText.text);

		// A second launch of the first device goes straight on to the menu.
		Game.Launch(device, data);
		splash = RunLaunch();
		Assert.False(splash.reg.activeSelf);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(login, Player.login);
	}

	[Fact]
	public void J03_LoadingScreen()
	{
		Game.Launch();
		PlayerPrefs.SetInt("LevelForLoad", 3);
		splash s = Game.Add<splash>();
		s.progres = Game.Add<Text>();
		s.logoFill = Game.Add<Image>();
		s.progressLine = Game.Add<Image>();
		s.progressLine.fillAmount = 0;
		EngineHost.RunUntil(() => Application.loadedLevel != 0, 500);
		Assert.Equal("Crane", Application.loadedLevelName);
		Assert.Equal("100", s.progres.text);
		Assert.Equal(0, PlayerPrefs.GetInt("LevelForLoad"));

		// Without a level to load the menu follows.
		Game.Launch();
		s = Game.Add<splash>();
		s.progres = Game.Add<Text>();
		s.logoFill = Game.Add<Image>();
		s.progressLine = Game.Add<Image>();
		s.progressLine.fillAmount = 0;
		EngineHost.RunUntil(() => Application.loadedLevel != 0, 500);
		Assert.Equal(1, Application.loadedLevel);
	}
}
