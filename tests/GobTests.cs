// J25-J27: the Game of B.I.K.E., a room with players on two devices, against the bot, the trick line.
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GobTests
{
	// The menu's Game of B.I.K.E. slide as the scene holds it: UIGOB on "GOB" with its room prefab
	// (GOBot, GOB and the missions its bot draws tricks from), the invite panel, the player search
	// and the push reader.
	class Menu
	{
		public UIGOB ui;
		public UISearch search;
		public GOB gob { get { return ui.mask.transform.GetChild(0).GetComponent<GOB>(); } }
		public GOBot bot { get { return ui.mask.transform.GetChild(0).GetComponent<GOBot>(); } }
	}

	static Text Txt(Transform parent, string name = "t") { return Game.Object(name, parent, true, true).AddComponent<Text>(); }

	static PlayersData[] Seats(int n)
	{
		var s = new PlayersData[n];
		for (int i = 0; i < n; i++) s[i] = new PlayersData { login = "", ID = "" };
		return s;
	}

	static Menu BuildMenu()
	{
		// The prefab is an asset, not a scene object: it waits under an inactive holder.
		Transform room = Game.Object("Room", Game.Object("assets", null, false, true).transform, true, true).transform;
		GOBot bot = room.gameObject.AddComponent<GOBot>();
		GOB g = room.gameObject.AddComponent<GOB>();
		g.bot = bot;
		g.checkBox = new GameObject[4];
		g.delButton = new GameObject[3];
		g.loginText = new Text[4];
		g.scoreText = new Text[4];
		for (int i = 0; i < 4; i++)
		{
			Transform seat = Game.Object("seat" + i, room, true, true).transform;
			g.checkBox[i] = Game.Object("check", seat, true, true);
			g.loginText[i] = Txt(seat);
			g.scoreText[i] = Txt(seat);
			if (i < 3) g.delButton[i] = Game.Object("del", seat, true, true);
		}
		g.waitRect = Game.Object("wait", room, true, true);
		g.playButton = Game.Object("play", room, true, true);
		g.playButtonText = Txt(g.playButton.transform);
		g.trickText = Txt(room);
		g.rectResult = Game.Object("result", room, false, true);
		GOBManager rooms = room.gameObject.AddComponent<GOBManager>();
		rooms.buttons = new GameObject[3];
		rooms.roomsText = new Text[3];
		for (int i = 0; i < 3; i++) rooms.roomsText[i] = Txt((rooms.buttons[i] = Game.Object("room" + i, room, true, true)).transform);
		g.resultText = Txt(g.rectResult.transform);
		g.dataRoom = Seats(4);
		g.resultSearch = Seats(10);
		g.trick = new int[10];
		MissionOnLevel m = Game.Object("missions", room, true, true).AddComponent<MissionOnLevel>();
		m.text = new Text[4];
		m.completedMission = new bool[4];
		m.curMission = new trickOnMission[4];
		for (int i = 0; i < 4; i++)
		{
			m.text[i] = Txt(m.transform);
			m.curMission[i] = new trickOnMission { trick = new int[20], nameTrick = "", additionalTrick = "0" };
		}
		bot.trick = m;

		var ui = new GameObject("GOB").AddComponent<UIGOB>();
		ui.swype = Game.Add<Swype>();
		ui.slides = Game.Add<UISlides>();
		ui.slides.enabled = false; // the carousel itself is J09's; only its curObject is read here
		ui.scrollbar = Game.Add<Scrollbar>();
		ui.prefab = room.gameObject;
		ui.mask = Game.Object("mask", null, true, true);
		ui.locationRect = Game.Add<Image>();
		ui.disActive = Game.Object("disActive", null, false, true);
		ui.notificationRect = Game.Object("invite", null, false, true);
		Txt(ui.notificationRect.transform).text = "* invites you to a game";
		ui.data = new[] { new roomsData { ID = "", TrickForGOB = "", NameTrickForGOB = "", BotTrick = "" } };
		Game.Add<checkSMSG>().GOB = ui;

		var s = Game.Object("Search", null, false, true).AddComponent<UISearch>();
		s.inputField = Game.Add<InputField>();
		s.results = new searchResult[3];
		s.logins = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			s.results[i] = new searchResult { login = "", deviceID = "", online = "" };
			s.logins[i] = Game.Object("row", s.transform, true, true);
			Txt(s.logins[i].transform, "username");
			Txt(Game.Object("online", s.logins[i].transform, true, true).transform, "value");
		}
		s.noresult = Game.Object("noresult", s.transform, true, true);
		s.GC = Game.Add<UICreateRoomGOB>();
		s.GC.players = new player[6];
		for (int i = 0; i < 6; i++) s.GC.players[i] = new player { login = Txt(s.GC.transform), deviceID = "", go = Game.Object("o", s.GC.transform, true, true) };
		s.location = 1;
		s.uiGOB = ui;
		EngineHost.Frames(2);
		return new Menu { ui = ui, search = s };
	}

	// What the client sent in the background (voidSend) reaches the server a moment later.
	static T Wait<T>(Func<T> f, Func<T, bool> done)
	{
		T v = f();
		for (int i = 0; i < 300 && !done(v); i++) { Thread.Sleep(10); v = f(); }
		return v;
	}

	// A call made by the other device of the same room, with its own device id.
	static void As(string device, Action a)
	{
		string me = SystemInfo.deviceUniqueIdentifier;
		SystemInfo.deviceUniqueIdentifier = device;
		a();
		SystemInfo.deviceUniqueIdentifier = me;
	}

	// The device's app back in the menu with the push message the plugin wrote into "Smsg".
	static Menu Pushed(string device, string data, string msg)
	{
		Game.Relaunch(device, data);
		Menu m = BuildMenu();
		PlayerPrefs.SetString("Smsg", msg);
		EngineHost.Frame();
		return m;
	}

	static string Row(GameObject row, string path) { return row.transform.Find(path).GetComponent<Text>().text; }

	[Fact]
	public void J25_GobRoomWithPlayers()
	{
		string loginB = "gob" + Guid.NewGuid().ToString("N").Substring(0, 10);
		string dataB = Game.Registered(loginB), devB = SystemInfo.deviceUniqueIdentifier;
		string dataA = Game.Registered("amy_" + Guid.NewGuid().ToString("N").Substring(0, 8)), devA = SystemInfo.deviceUniqueIdentifier, loginA = Player.login;

		// A finds B by part of the login and invites B into a new room.
		Menu a = BuildMenu();
		EngineHost.Run(a.search.open);
		a.search.inputField.text = loginB.Substring(3, 8);
		EngineHost.Run(a.search.search);
		Assert.Equal(loginB, Row(a.search.logins[0], "username"));
		var found = Game.Add<UISearchPlayers>();
		found.gob = a.gob;
		found.UITextResult = new[] { Txt(found.transform) };
		EngineHost.Run(() => found.search(loginB.Substring(3, 8)));
		Assert.Equal(loginB + devB, found.UITextResult[0].text + a.gob.resultSearch[0].ID);
		EngineHost.Run(() => a.search.loginClick(0));
		string room = PlayerPrefs.GetString("RoomID");
		Assert.Equal(loginB, a.search.GC.players[1].login.text);
		// The room panel opened again fills from slot 1; more players found than rows fill the rows.
		EngineHost.Run(a.search.GC.open);
		EngineHost.Run(() => a.search.GC.add(loginB, devB));
		Assert.Equal(loginB + "|", a.search.GC.players[1].login.text + "|" + a.search.GC.players[2].login.text);
		string many = "m" + Guid.NewGuid().ToString("N").Substring(0, 8);
		for (int i = 0; i < 4; i++) As("d" + many + i, () => Server.regPlayer(many + i, "gcm"));
		a.search.inputField.text = many;
		EngineHost.Run(a.search.search);
		Assert.Equal(new[] { many + 0, many + 1, many + 2 }, Array.ConvertAll(a.search.logins, l => Row(l, "username")));
		Debug.lines.Clear();
		EngineHost.Run(() => found.search(many));
		Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Exception"));
		string msg = Wait(() => Game.server.TakeMessage(devB), m => m != null);
		Assert.Equal("IG_" + room + "_" + loginA, msg);

		// B's phone gets the push, sees the invite and agrees.
		Menu b = Pushed(devB, dataB, msg);
		Assert.True(b.ui.notificationRect.activeSelf);
		Assert.Equal(loginA + " invites you to a game", b.ui.notificationRect.GetComponentInChildren<Text>().text);
		EngineHost.Run(b.ui.InviteAgree);
		Assert.Equal(room, PlayerPrefs.GetString("RoomID"));
		Wait(() => Server.GOBApi.checkAgree(devB), v => v == "1");
		EngineHost.Run(b.gob.getInfo);
		GOB g = b.gob;
		Assert.Equal(new[] { "1. " + loginA, "2. " + loginB, "", "" }, Array.ConvertAll(g.loginText, t => t.text));
		Assert.True(g.checkBox[0].activeSelf && g.checkBox[1].activeSelf);
		Assert.True(g.waitRect.activeSelf); // A sets the first trick

		// A's trick comes in while B's app is closed; B starts it again, the room is fetched, and B
		// plays the trick in the room's location and fails: the letter B.
		As(devA, () => Server.GOBApi.setTrick("1|4"));
		Game.Launch(devB, dataB);
		LaunchTests.RunLaunch();
		g = BuildMenu().gob;
		Assert.Equal("2. " + loginB, g.loginText[1].text);
		Assert.Equal("Backflip + Tailwhip", g.trickText.text);
		Assert.Equal("PLAY", g.playButtonText.text);
		EngineHost.Run(() => g.Play(0));
		EngineHost.RunUntil(() => Application.loadedLevelName == "splash", 20);
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelForLoad"));
		Server.GOBApi.sendResult(1);
		// The menu after the ride fetches the room (now B's turn to set a trick) and saves it.
		Debug.lines.Clear();
		Reopen();
		Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Exception"));
		Assert.Contains("<tfg>NULL</tfg>", Crypt.Decrypt(System.IO.File.ReadAllLines(dataB + "/gob.kod")[0]));
		// Three more rounds go the same way; B gives up setting a trick in between.
		for (int i = 0; i < 3; i++)
		{
			Server.GOBApi.setTrick("0");
			As(devA, () => Server.GOBApi.setTrick("1|4"));
			Server.GOBApi.sendResult(1);
		}

		// B's menu again: the room kept in gob.kod, four letters, the loss.
		Game.Relaunch(devB, dataB);
		b = BuildMenu();
		Assert.Equal(room, b.ui.data[0].ID);
		Assert.Equal("B.I.K.E.", b.gob.scoreText[1].text);
		Assert.Equal("You lose!", b.gob.resultText.text);

		// A wins and is paid 70 once, however often the room is opened again.
		for (int i = 0; i < 2; i++)
		{
			Game.Relaunch(devA, dataA);
			b = BuildMenu();
			Assert.True(b.gob.rectResult.activeSelf);
			Assert.Equal("You win! \n + 70 coins", b.gob.resultText.text);
			Assert.Equal(15070, Player.cash);
		}
	}

	static string Info(string room)
	{
		PlayerPrefs.SetString("RoomID", room);
		return Server.GOBApi.getInfo();
	}

	[Fact]
	public void J25_DeclineDeleteRoomDeletePlayerExit()
	{
		string dataB = Game.Registered(), devB = SystemInfo.deviceUniqueIdentifier;
		string dataA = Game.Registered(), devA = SystemInfo.deviceUniqueIdentifier, loginA = Player.login;
		Menu a = BuildMenu();
		EngineHost.Run(() => a.gob.AddEnemy(devB, "1"));
		string first = PlayerPrefs.GetString("RoomID");
		string msg = Wait(() => Game.server.TakeMessage(devB), m => m != null);

		// B declines: B's seat leaves the room, and B's own room state comes back.
		Menu b = Pushed(devB, dataB, msg);
		EngineHost.Run(b.ui.IviteDontAgree);
		Assert.Equal("", PlayerPrefs.GetString("RoomID"));
		Assert.Equal("", b.ui.data[0].ID);

		// A sees the room alone and deletes it.
		Game.Relaunch(devA, dataA);
		Wait(() => Info(first), x => x.Contains("<count>1</count>"));
		a = BuildMenu();
		Assert.Equal(new[] { "1. " + loginA, "" }, new[] { a.gob.loginText[0].text, a.gob.loginText[1].text });
		EngineHost.Run(a.ui.DeleteRoom);
		Assert.Equal("NULL", Info(first));

		// The next invite names the new room; the room list (GOBManager) opens it or a free slot.
		EngineHost.Run(() => a.gob.AddEnemy(devB, "1"));
		string second = PlayerPrefs.GetString("RoomID");
		Assert.Equal("IG_" + second + "_" + loginA, Wait(() => Game.server.TakeMessage(devB), m => m != null));
		GOBManager rooms = a.gob.GetComponent<GOBManager>();
		EngineHost.Run(() => rooms.SetCurrentRoom(0));
		Assert.Equal(new[] { "first", "new" }, new[] { rooms.roomsText[0].text, rooms.roomsText[1].text });
		Assert.Equal(Color.green, rooms.roomsText[0].color);
		EngineHost.Run(() => rooms.CheckRoom(1));
		Assert.Equal("", a.gob.loginText[1].text);
		EngineHost.Run(() => rooms.CheckRoom(0));
		Assert.Equal(second, PlayerPrefs.GetString("RoomID"));
		Assert.False(a.gob.checkBox[1].activeSelf); // B has not agreed yet

		// B agrees; A, the owner, deletes B's seat, then leaves and so deletes the room.
		b = Pushed(devB, dataB, "IG_" + second + "_" + loginA);
		EngineHost.Run(b.ui.InviteAgree);
		Wait(() => Server.GOBApi.checkAgree(devB), v => v == "1");
		Game.Relaunch(devA, dataA);
		a = BuildMenu();
		Assert.True(a.gob.checkBox[1].activeSelf && a.gob.delButton[0].activeSelf);
		EngineHost.Run(() => a.gob.DeletePlayer(1));
		Assert.Equal("", a.gob.loginText[1].text);
		Assert.False(a.gob.delButton[0].activeSelf);
		EngineHost.Run(a.gob.Exit);
		EngineHost.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("GOBPlay"));
		Assert.Equal("NULL", Info(second));
	}

	[Fact]
	public void GobRooms_ScrollbarPicksTheRoomItShows_AndKeepsEachRoomsState()
	{
		Game.Registered();
		UIGOB ui = BuildMenu().ui;
		ui.limitRoom = 4;
		ui.data = new roomsData[4];
		for (int i = 0; i < 4; i++) ui.data[i] = new roomsData { ID = "", TrickForGOB = "", NameTrickForGOB = "", BotTrick = "t" + i };
		EngineHost.Run(ui.InstanceRooms);
		ui.countRoom = 4;
		// Room 1 sets the scrollbar to 0.75, which reads back as room 1.
		EngineHost.Run(() => ui.ChangeObject(1));
		EngineHost.Run(ui.Scroll);
		Assert.Equal(1, ui.curObject);
		// Dragged to room 2, which opens with its own state; room 1 keeps its own.
		ui.scrollbar.value = 0.5f;
		EngineHost.Run(ui.Scroll);
		Assert.Equal((2, "t1", "t2", "t2"), (ui.curObject, ui.data[1].BotTrick, ui.data[2].BotTrick, PlayerPrefs.GetString("BotTrick")));
	}

	// The player's turn in the bot's room: the ride leaves its result in the prefs (as Score does,
	// J27), and the menu opens again.
	static Menu Turn(Menu m, string trick = "", int result = 0)
	{
		EngineHost.Run(() => m.gob.Play(0));
		PlayerPrefs.SetString("BotTrick", trick);
		PlayerPrefs.SetInt("BotSendResult", result);
		EngineHost.RunUntil(() => Application.loadedLevelName == "splash", 20);
		return Reopen();
	}

	// The menu scene loads again (its objects built anew).
	static Menu Reopen()
	{
		EngineHost.Run(() => Application.LoadLevel(1));
		EngineHost.Frame();
		return BuildMenu();
	}

	static int Letters(int seat) { return (int)BOT.scores[seat]; }

	[Fact]
	public void J26_GobAgainstTheBot()
	{
		Game.Registered();
		Menu m = BuildMenu();
		// The room's bot button; the bot's room shows when the menu opens again.
		EngineHost.Run(m.bot.createRoom);
		m = Reopen();
		Assert.Equal(30, m.bot.chanceBOTWin); // BotSet.xml
		Assert.Contains(">" + m.gob.dataRoom[0].login + "<", System.IO.File.ReadAllText(Application.persistentDataPath + "/bot_name_base_local.xml"));
		Assert.Equal(Player.login, m.gob.dataRoom[1].login);
		Assert.Matches("^[0-9]+(\\|[0-9]+)*$", BOT.currentTrick);
		Assert.Equal("PLAY", m.gob.playButtonText.text); // the bot set the first trick

		// The player fails the bot's trick: the letter B, and the turn to set a trick.
		m = Turn(m, result: 1);
		Assert.Equal("B.", m.gob.scoreText[1].text);
		Assert.Equal("CREATE trick", m.gob.playButtonText.text);

		// The player's trick: the bot answers after 5-9 s with a result drawn from its win chance
		// (here 100: it misses), and the turn passes back to it, which sets a new trick.
		m = Turn(m, "1|4");
		Assert.Equal("1|4", BOT.currentTrick);
		m.bot.chanceBOTWin = 100;
		Assert.True(EngineHost.RunUntil(() => BOT.currentTrick != "1|4" && BOT.currentTrick != "NULL", 1000));
		Assert.Equal(1, Letters(0));
		Assert.Equal(0, BOT.run);
	}

	[Fact]
	public void J26_BotAnswersPassesTheTurnAndIsOut()
	{
		Game.Registered();
		Menu m = BuildMenu();
		EngineHost.Run(m.bot.createRoom);
		m = Turn(Reopen());

		// The player gives up setting a trick: the turn passes on, to the bot, which sets one.
		m = Turn(m, "0");
		Assert.Equal(0, BOT.run);
		Assert.NotEqual("NULL", BOT.currentTrick);

		// A trick of one air trick and no jump the bot always lands.
		m = Turn(m);
		m = Turn(m, "0|4");
		m.bot.chanceBOTWin = 100;
		Assert.True(EngineHost.RunUntil(() => BOT.run == 0 && BOT.currentTrick != "NULL", 1000));
		Assert.Equal(0, Letters(0));

		// With four letters the bot is out: the turn stays with the player, who wins.
		BOT.scores[0] = 3;
		m = Turn(Turn(m), "1|4");
		m.bot.chanceBOTWin = 100;
		Assert.True(EngineHost.RunUntil(() => Letters(0) == 4, 1000));
		EngineHost.Frames(600);
		Assert.Equal(1, BOT.run);
		Assert.Equal("NULL", BOT.currentTrick);
		m = Reopen();
		Assert.Equal("You win! \n + 70 coins", m.gob.resultText.text);
		Assert.Equal(15070, Player.cash);
	}

	// The room's turn played from the menu: the level the room names, ridden up to the jump.
	static RideScene PlayRide(Menu m)
	{
		EngineHost.Run(() => m.gob.Play(0));
		EngineHost.RunUntil(() => Application.loadedLevelName == "splash", 20);
		RideScene r = RideScene.Build(PlayerPrefs.GetInt("LevelForLoad")).StartRide();
		r.Ride(() => r.cont.currentFrame >= 101, 200);
		return r;
	}

	static bool ToMenu(RideScene r) { return r.Ride(() => Application.loadedLevelName == "splash", 300); }

	[Fact]
	public void J27_GobTrickLine()
	{
		string dataB = Game.Registered(), devB = SystemInfo.deviceUniqueIdentifier;
		Game.Registered();
		Menu a = BuildMenu();
		EngineHost.Run(() => a.gob.AddEnemy(devB, "0"));
		string msg = Wait(() => Game.server.TakeMessage(devB), v => v != null);
		As(devB, () => Server.GOBApi.setAgree(1));
		Wait(() => Server.GOBApi.checkAgree(devB), v => v == "1");
		EngineHost.Run(a.gob.getInfo);

		// A lands a barspin in the room's level (City): the line is the room's trick.
		RideScene r = PlayRide(a);
		Assert.Equal("City", Application.loadedLevelName);
		r.Hold(KeyCode.Alpha4, 2);
		Assert.True(ToMenu(r));
		Assert.Contains("<currentTrick>0|2</currentTrick>", Server.GOBApi.getInfo());
		Assert.Equal(0, PlayerPrefs.GetInt("CreateTrickGOB"));

		// B repeats it: the same line is sent as the result 0, and the turn passes to B.
		Menu b = Pushed(devB, dataB, msg);
		EngineHost.Run(b.ui.InviteAgree);
		r = PlayRide(b);
		Assert.Equal("Trick: Barspin", r.cont.GOBText.text);
		r.Hold(KeyCode.Alpha4, 2);
		Assert.True(ToMenu(r));
		string info = Server.GOBApi.getInfo();
		Assert.Contains("<run>1</run><location>0</location><currentTrick>NULL</currentTrick>", info);
		Assert.Contains("score=\"0\"", info);

		// With the server gone, sending the result gives up after its timeout.
		Server.host = "127.0.0.1:1";
		Assert.True(System.Threading.Tasks.Task.Run(() => Server.GOBApi.sendResult(0)).Wait(30000));
	}

	[Fact]
	public void J27_MissedCrashedSecondChance()
	{
		string dataB = Game.Registered(), devB = SystemInfo.deviceUniqueIdentifier;
		Game.Registered();
		Menu a = BuildMenu();
		EngineHost.Run(() => a.gob.AddEnemy(devB, "0"));
		string msg = Wait(() => Game.server.TakeMessage(devB), v => v != null);
		Server.GOBApi.setTrick("0|2");
		Menu b = Pushed(devB, dataB, msg);
		EngineHost.Run(b.ui.InviteAgree);

		// B lands a tailwhip, not A's barspin: the second chance is offered and counts down, and
		// unanswered it sends the loss, a letter.
		RideScene r = PlayRide(b);
		UISeconChanseGOB timer = r.score.GOBChance.GetComponent<UISeconChanseGOB>();
		r.Hold(KeyCode.Alpha5, 2);
		Assert.True(r.Ride(() => r.score.GOBChance.activeSelf, 100));
		Assert.True(r.cont.pause);
		EngineHost.Frames(50);
		Assert.InRange(timer.img.fillAmount, 0.7f, 0.85f);
		Assert.True(ToMenu(r));
		Assert.Contains("score=\"1\"", Server.GOBApi.getInfo());

		// B's turn to set a trick: B crashes and takes the second chance, and the level starts again.
		b = Reopen();
		Assert.Equal("CREATE trick", b.gob.playButtonText.text);
		r = PlayRide(b);
		r.Enter("Death");
		Assert.True(r.Ride(() => r.score.GOBChance.activeSelf, 10));
		EngineHost.Run(r.score.GOBSecondChance_Agree);
		EngineHost.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("GOBSecondChance"));
		Assert.False(r.restart);
		// Crashed again there is no second chance: B sets no trick and the turn passes to A.
		r = RideScene.Build(2).StartRide();
		r.Ride(() => r.cont.currentFrame >= 101, 200);
		Debug.lines.Clear();
		r.Enter("Death");
		Assert.True(ToMenu(r));
		Assert.False(r.score.GOBChance.activeSelf);
		Assert.Single(Debug.lines, l => l.StartsWith("Start check"));	// one offer, not one a frame
		Assert.Contains("<run>0</run><location>0</location><currentTrick>NULL</currentTrick>", Server.GOBApi.getInfo());
	}

	[Fact]
	public void J27_RepeatTrickReplaysTheLine()
	{
		Game.Registered();
		RideScene r = RideScene.Build(2).StartRide();
		var repeat = Game.Add<RepeatTrick>();
		repeat.typeControl = r.tutor.typeJoy;
		r.Ride(() => r.cont.currentFrame >= 101, 200);
		int at = r.cont.currentFrame;
		r.Hold(KeyCode.Alpha4, 2);
		r.Ride(() => r.cont.RGround, 100);
		EngineHost.Run(repeat.PlayRepeat);
		Assert.Equal(0, r.cont.currentFrame);
		Assert.True(r.cont.GOBRepeat);
		Assert.False(r.score.scre.gameObject.activeSelf || r.cont.R.gameObject.activeSelf || repeat.typeControl.activeSelf);
		Assert.True(r.Ride(() => r.cont.currentFrame > at + 1, 200));
		Assert.Equal(2, r.cont.num_trick);
		Assert.True(r.Ride(() => r.trick.trick == 5, 10));
	}
}
