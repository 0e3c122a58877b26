// J22-J24: training missions, the local contest, the international contest.
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionContestTests
{
	// A UI object at path under parent (a root when null), made with the parents it lacks.
	static GameObject Node(Transform parent, string path, bool active = true)
	{
		Transform t = parent;
		foreach (string part in path.Split('/'))
		{
			Transform next = t == null ? null : t.Find(part);
			if (next == null)
			{
				next = new GameObject(part, typeof(RectTransform)).transform;
				next.SetParent(t);
			}
			t = next;
		}
		t.gameObject.SetActive(active);
		return t.gameObject;
	}

	static Text Label(Transform parent, string path, bool active = true)
	{
		return Node(parent, path, active).AddComponent<Text>();
	}

	static string Shown(Component c, string path)
	{
		return c.transform.Find(path).GetComponent<Text>().text;
	}

	static XmlDocument Kod(string file)
	{
		var doc = new XmlDocument();
		doc.LoadXml(Crypt.Decrypt(File.ReadAllText(Application.persistentDataPath + "/" + file)));
		return doc;
	}

	static void NoErrors()
	{
		Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Exception") || l.StartsWith("Error"));
	}

	// ---- J22: the missions of the training menu ----

	static MissionOnLevel Missions()
	{
		MissionOnLevel m = Game.Add<MissionOnLevel>("Missions");
		m.text = Enumerable.Range(0, 4).Select(i => Label(m.transform, "Mission" + i)).ToArray();
		m.completedMission = new bool[4];
		m.curMission = Enumerable.Range(0, 4).Select(i => new trickOnMission { trick = new int[10] }).ToArray();
		return m;
	}

	static string[] Texts(MissionOnLevel m)
	{
		return m.text.Select(t => t.text).ToArray();
	}

	static trickOnMission Mission(int type, int jump, int bestScore = 0, int scoreOnLevel = 0)
	{
		var m = new trickOnMission { typeMission = type, trick = new int[10], bestScore = bestScore, scoreOnLevel = scoreOnLevel, additionalTrick = "" };
		m.trick[0] = jump;
		return m;
	}

	// A ride of level 2 (City) as the player rides it, with the level tutorial done: setUp sets the
	// scene's Inspector fields, then the start, a backflip (G) after the jump, and the landing.
	static RideScene RideWithBackflip(System.Action<RideScene> setUp = null)
	{
		PlayerPrefs.SetInt("Tutor", 0);
		RideScene s = RideScene.Build(2);
		setUp?.Invoke(s);
		EngineHost.Frames(6);
		EngineHost.Run(s.buyEnergy.NotBuy);
		Input.keysDown.Add(KeyCode.Space);
		EngineHost.Frame();
		Assert.True(s.Ride(() => !s.cont.FGround && !s.cont.RGround, 300));
		Input.keys.Add(KeyCode.G);
		s.Ride(() => false, 8);
		Input.keys.Remove(KeyCode.G);
		Assert.True(s.Ride(() => s.score.line != null && s.score.line.Length == 1, 200));
		return s;
	}

	// To the level end (trigger 3), the frame that handles it and the next, which starts the panel
	// it opened.
	static void RideToEnd(RideScene s)
	{
		Assert.True(s.Ride(() => s.cont.trigger == 3, 300));
		EngineHost.Frames(2);
	}

	[Fact]
	public void J22_TrainingMissions()
	{
		string data = Game.Registered();
		string device = SystemInfo.deviceUniqueIdentifier;
		MissionOnLevel menu = Missions();
		EngineHost.Frame();
		string[] first = Texts(menu);
		Assert.True(File.Exists(data + "/game.kod"));
		Assert.All(first, t => Assert.Matches("^(Do a .+|Score [0-9]+ points|Make a .+ times in one race)$", t));

		// A later launch reads the same missions back.
		Game.Relaunch(device, data);
		menu = Missions();
		EngineHost.Frame();
		Assert.Equal(first, Texts(menu));

		// The missions of this test: a backflip, 50 points in the level, an 80 point trick, and a
		// backflip done before, so counted already.
		menu.curMission = new[] { Mission(0, 1), Mission(2, 0, scoreOnLevel: 50), Mission(1, 0, bestScore: 80), Mission(0, 1) };
		menu.completedMission = new[] { false, false, false, true };
		menu.saveMission();
		int done = Player.completedMission;

		RectTransform popup = null;
		UICheckMission check = null;
		RideScene s = RideWithBackflip(r =>
		{
			popup = (RectTransform)Node(r.score.ui.transform, "Popup", false).transform;
			r.score.ui.open.anim = new[] { r.score.ui.open.gameObject.AddComponent<AnimUI>() };
			r.score.ui.open.anim[0].objectAnimation = popup;
			check = Node(r.cont.transform, "MissionMarks", false).AddComponent<UICheckMission>();
			check.script = r.mission;
			check.scr = r.score;
			check.img = Enumerable.Range(0, 4).Select(i => Node(check.transform, "mark" + i).AddComponent<Image>()).ToArray();
		});
		Assert.Equal(new[] { "Do a backflip", "Score 50 points", "Do a 80 point trick", "Do a backflip" }, Texts(s.mission));
		Assert.Equal(new[] { true, true, true, false }, s.score.completedOnGame);
		Assert.True(popup.gameObject.activeSelf);

		// At the level end the three are counted once, all four are done, and Generate renews them.
		RideToEnd(s);
		Assert.Equal(done + 3, Player.completedMission);
		Assert.Equal(new bool[4], s.mission.completedMission);
		check.gameObject.SetActive(true);
		EngineHost.Frame();
		Assert.Equal(new[] { 1f, 1f, 1f, 0.3f }, check.img.Select(i => i.color.a));

		// Back in the menu the new missions show, none done (no level-score mission is drawn anew).
		Application.LoadLevel("Menu");
		menu = Missions();
		EngineHost.Frame();
		Assert.Equal(new bool[4], menu.completedMission);
		Assert.DoesNotContain("Score 50 points", Texts(menu));
	}

	[Fact]
	public void LineEnd_ComboAndExtraTrickMissions_NoRenewalBeforeFourAreDone()
	{
		Game.Registered();
		MissionOnLevel menu = Missions();
		EngineHost.Frame();
		trickOnMission once = Mission(3, 1), twice = Mission(3, 1), withFlip = Mission(11, 0, bestScore: 50), withSuperman = Mission(11, 0, bestScore: 50);
		once.targetCombo = 1;
		twice.targetCombo = 2;
		withFlip.additionalTrick = "1";
		withSuperman.additionalTrick = "0|5";
		menu.curMission = new[] { once, twice, withFlip, withSuperman };
		menu.saveMission();
		int done = Player.completedMission;

		RideScene s = RideWithBackflip();
		Assert.Equal(new[] { "Make a backflip1 times in one race", "Make a backflip2 times in one race", "Do a 50 point trick with backflip", "Do a 50 point trick with superman" }, Texts(s.mission));
		Assert.Equal(new[] { true, false, true, false }, s.score.completedOnGame);
		RideToEnd(s);
		Assert.Equal(done + 2, Player.completedMission);
		Assert.Equal(new[] { "1 3", "0 3", "1 11", "0 11" }, Kod("game.kod").SelectNodes("/settings/mission").Cast<XmlNode>().Select(m => m["completed"].InnerText + " " + m["typeMission"].InnerText));
	}

	[Fact]
	public void Missions_AtRank51_DrawTheTopBand()
	{
		Game.Registered();
		Player.changeCompletedMission(2600);
		Player.UpdatePlayerRaiting();
		Assert.Equal(51, Player.raiting);
		MissionOnLevel menu = Missions();
		EngineHost.Frame();
		Assert.All(menu.curMission, m => Assert.DoesNotContain(0, m.trick.Skip(1).Take(3)));
		Assert.All(Texts(menu), t => Assert.StartsWith("Do a ", t));
	}

	// ---- J23: the local contest ----

	// The contest card prefab, with the parts Contest.createContest finds.
	static GameObject Card()
	{
		GameObject card = Node(null, "ContestCard");
		card.AddComponent<Contest>().progress = new progress_line();
		Transform c = card.transform;
		foreach (string p in new[] { "number", "username", "scores" }) Label(c, "members/logins/login/" + p);
		Node(c, "members/logins/login/bg");
		foreach (string s in new[] { "qualification", "halfinal", "final" }) Node(c, "progress/" + s + "/active", false);
		foreach (string p in new[] { "location/name", "podium/1/cash/value", "podium/2/cash/value", "podium/3/cash/value", "point/name" }) Label(c, p);
		Node(c, "active", false);
		return card;
	}

	// The contest slides of the menu: the slider and the training panel (their own jobs are J09 and
	// J07, so they stay idle), the bike check and the local contest with its card prefab.
	static UILocalContest LocalContestMenu()
	{
		UISlides slides = Game.Add<UISlides>("Slides");
		slides.enabled = false;
		slides.contest = new[] { new Slides(), new Slides(), new Slides(), new Slides { type = 2 } };
		UITrainig training = Game.Add<UITrainig>("Training");
		training.enabled = false;
		UIBikeDontReady check = training.lowEnergy = Game.Add<UIBikeDontReady>("BikeDontReady");
		check.dialog = Node(null, "Dialog", false);
		Label(check.dialog.transform, "Text");
		check.timerRepair = Node(null, "RepairTimer", false);
		check.localization = Game.Add<Localization>("Localization");
		UILocalContest local = Node(null, "LocalContests").AddComponent<UILocalContest>();
		local.slides = slides;
		local.count = 3;
		local.prefab = Card();
		return local;
	}

	static Contest[] Cards(UILocalContest local)
	{
		return local.GetComponentsInChildren<Contest>(true);
	}

	[Fact]
	public void J23_LocalContest()
	{
		Game.Registered();
		Debug.lines.Clear();
		UILocalContest local = LocalContestMenu();
		EngineHost.Frame();

		// contest.kod: three contests at the one opened location, 11 bots each from the name base.
		XmlDocument kod = Kod("contest.kod");
		string[] names = XDoc("bot_name_base_local").SelectNodes("/data/login/name").Cast<XmlNode>().Select(n => n.InnerText).ToArray();
		XmlNode first = kod.SelectSingleNode("/data/contest[@id=\"1\"]");
		Assert.Equal(3, kod.SelectNodes("/data/contest").Count);
		Assert.All(kod.SelectNodes("/data/contest/nameLocation").Cast<XmlNode>(), n => Assert.Equal("New York City", n.InnerText));
		Assert.Equal(33, kod.SelectNodes("/data/contest/BotList/login").Count);
		Assert.All(kod.SelectNodes("/data/contest/BotList/login").Cast<XmlNode>(), n => Assert.Contains(n.InnerText, names));
		int qTarget = int.Parse(first["qTarget"].InnerText);
		Assert.True(qTarget > 0 && qTarget < int.Parse(first["sTarget"].InnerText));

		// One card a contest, showing its location, bots, prizes and target.
		Contest[] cards = Cards(local);
		Assert.Equal(new[] { 1, 2, 3 }, cards.Select(c => c.id));
		Contest card = cards[0];
		Assert.Equal("New York City", Shown(card, "location/name"));
		Assert.Equal(first.SelectSingleNode("BotList/login[@num=\"0\"]").InnerText, Shown(card, "members/logins/login/username"));
		Assert.Equal(first.SelectSingleNode("BotList/login[@num=\"0\"]").Attributes["prize"].Value, Shown(card, "podium/1/cash/value"));
		Assert.Equal(qTarget + " SCORES", Shown(card, "point/name"));
		Assert.Equal(11, card.transform.Find("members/logins").childCount);
		// The last row is the player's, with no score yet.
		Transform own = card.transform.Find("members/logins").GetChild(10);
		Assert.Equal(Player.login + " -", Shown(own, "username") + " " + Shown(own, "scores"));
		NoErrors();

		// Having won the qualification and the semifinal, the player plays the final: Play with a
		// ready bike hands it to the level through the splash scene.
		Stage(1, 1, qTarget);
		Stage(1, 2, Target(1, "sTarget"));
		Application.LoadLevel("Menu");
		local = LocalContestMenu();
		EngineHost.Frame();
		card = Cards(local)[0];
		Assert.Equal(Target(1, "fTarget") + " SCORES", Shown(card, "point/name"));
		EngineHost.Run(card.Play);
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "splash", 10));
		Assert.Equal((1, 3, Target(1, "fTarget"), 2), (PlayerPrefs.GetInt("ContestID"), PlayerPrefs.GetInt("Contest_1_PROGRESS"), PlayerPrefs.GetInt("Contest_1_TARGET"), PlayerPrefs.GetInt("LevelForLoad")));
		int cash = Player.cash, missions = Player.completedMission;
		UIEndCintestPlace end = null;
		RideScene s = RideWithBackflip(r => end = EndOfFinal(r.cont.endContestRect, r.score));
		RideToEnd(s);

		// The final's panel: the ride's score is below every bot, so the player is 12th in the last
		// row and gets that row's prize.
		Assert.True(end.gameObject.activeSelf);
		XmlNode last = Kod("contest.kod").SelectSingleNode("/data/contest[@id=\"1\"]/BotList/login[@num=\"10\"]");
		Assert.True(int.Parse(last.Attributes["score"].Value) > s.score.curScore);
		Assert.Equal(12, end.curPlace);
		Assert.Equal(Player.login, end.botLogins[10].text);
		Assert.InRange(end.prize - int.Parse(last.Attributes["prize"].Value), 0, 99);
		Assert.Equal(cash + end.prize, Player.cash);
		// Five missions for the final, besides the training missions the ride met.
		Assert.Equal(missions + 5 + s.score.completedOnGame.Count(c => c), Player.completedMission);
		Assert.Equal("true", Kod("contest.kod").SelectSingleNode("/data/contest[@id=\"1\"]/isPlayed").InnerText);
	}

	static int Target(int id, string stage)
	{
		return int.Parse(Kod("contest.kod").SelectSingleNode("/data/contest[@id=\"" + id + "\"]/" + stage).InnerText);
	}

	// A ride of contest id at stage progress (the keys Contest.Play leaves) ends with score.
	static void Stage(int id, int progress, int score)
	{
		PlayerPrefs.SetInt("ContestID", id);
		PlayerPrefs.SetInt("Contest_" + id + "_PROGRESS", progress);
		PlayerPrefs.SetInt("Contest_" + id + "_TARGET", Target(id, progress == 1 ? "qTarget" : progress == 2 ? "sTarget" : "fTarget"));
		ContestData.Result(id, score);
	}

	[Fact]
	public void LocalContest_TargetMovesStageOn_MissCloses_AllPlayedRenews_BrokenBikeRefused()
	{
		Game.Registered();
		LocalContestMenu();
		EngineHost.Frame();
		Stage(1, 1, Target(1, "qTarget"));
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelForLoad"));
		Assert.False(PlayerPrefs.HasKey("ContestID"));
		Stage(2, 1, Target(2, "qTarget") - 1);
		XmlDocument kod = Kod("contest.kod");
		Assert.Equal("2 false 1 true 1 false", string.Join(" ", kod.SelectNodes("/data/contest").Cast<XmlNode>().Select(c => c["progress"].InnerText + " " + c["isPlayed"].InnerText)));

		// Back in the menu: card 1 at the semifinal, card 2 closed; Play takes each card's own stage.
		UILocalContest local = LocalContestMenu();
		EngineHost.Frame();
		Contest[] cards = Cards(local);
		Assert.Equal(3, cards.Length);
		Assert.Equal(Target(1, "sTarget") + " SCORES", Shown(cards[0], "point/name"));
		Assert.True(cards[0].transform.Find("progress/qualification/active").gameObject.activeSelf);
		Assert.True(cards[1].transform.Find("active").gameObject.activeSelf);
		EngineHost.Run(cards[0].Play);
		Assert.Equal(2, PlayerPrefs.GetInt("Contest_1_PROGRESS"));
		Assert.Equal(Target(1, "sTarget"), PlayerPrefs.GetInt("Contest_1_TARGET"));
		EngineHost.Run(cards[2].Play);
		Assert.Equal(1, PlayerPrefs.GetInt("Contest_3_PROGRESS"));

		// A bike under strength 6 is refused with the localized text.
		PlayerPrefs.DeleteKey("ContestID");
		PlayerPrefs.SetString("BIKE_" + PlayerPrefs.GetInt("Bike"), Crypt.Encrypt("5"));
		EngineHost.Run(cards[0].Play);
		Assert.False(PlayerPrefs.HasKey("ContestID"));
		Assert.Equal("Your bike is not ready to ride. Repair it in the garage.", Shown(GameObject.Find("Dialog").transform, "Text"));

		// The final always closes its contest; once all are played, new ones are drawn.
		Stage(1, 3, 0);
		Stage(3, 1, 0);
		Assert.All(Kod("contest.kod").SelectNodes("/data/contest/isPlayed").Cast<XmlNode>(), n => Assert.Equal("true", n.InnerText));
		Application.LoadLevel("Menu");
		local = LocalContestMenu();
		EngineHost.Frame();
		Assert.All(Kod("contest.kod").SelectNodes("/data/contest").Cast<XmlNode>(), c => Assert.Equal("1 false", c["progress"].InnerText + " " + c["isPlayed"].InnerText));
		Assert.Equal(3, Cards(local).Length);
	}

	// The end of a contest's final on panel (what the level's Score opens) for the ride of Score ride.
	static UIEndCintestPlace EndOfFinal(GameObject panel, Score ride)
	{
		UIEndCintestPlace end = panel.AddComponent<UIEndCintestPlace>();
		end.scr = ride;
		end.slides = panel.AddComponent<UIEndContest>();
		end.slides.enabled = false;
		end.imagePlace = Enumerable.Range(1, 4).Select(i => Node(end.transform, "place" + i, false)).ToArray();
		foreach (GameObject p in end.imagePlace)
		{
			Label(p.transform, "place");
			Label(p.transform, "info").text = "You are in * place";
		}
		end.textPrize = Label(end.transform, "prize");
		end.botLogins = Enumerable.Range(0, 11).Select(i => Label(end.transform, "login" + i)).ToArray();
		end.botScore = Enumerable.Range(0, 11).Select(i => Label(end.transform, "score" + i)).ToArray();
		return end;
	}

	[Fact]
	public void EndOfFinal_PlaceAmongBotsAndItsPrize()
	{
		Game.Registered();
		LocalContestMenu();
		EngineHost.Frame();
		// The bots of contest 1 score 1100, 1000 ... 100, with prizes 550, 500 ... 50.
		XmlDocument kod = Kod("contest.kod");
		foreach (XmlElement bot in kod.SelectNodes("/data/contest[@id=\"1\"]/BotList/login"))
		{
			int k = int.Parse(bot.GetAttribute("num"));
			bot.SetAttribute("score", (1100 - 100 * k).ToString());
			bot.SetAttribute("prize", (550 - 50 * k).ToString());
		}
		File.WriteAllText(Application.persistentDataPath + "/contest.kod", Crypt.Encrypt(kod.OuterXml));
		string[] bots = kod.SelectNodes("/data/contest[@id=\"1\"]/BotList/login").Cast<XmlNode>().Select(n => n.InnerText).ToArray();

		// (score, place, the prize of that place)
		foreach (var (score, place, prize) in new[] { (750, 5, 350), (1200, 1, 550), (1100, 1, 550), (50, 12, 50), (0, 12, 50) })
		{
			Application.LoadLevel("City");
			PlayerPrefs.SetInt("ContestID", 1);
			PlayerPrefs.SetInt("Contest_1_PROGRESS", 3);
			int cash = Player.cash, missions = Player.completedMission;
			Score ride = Game.Add<Score>("GUI");
			ride.enabled = false;
			ride.curScore = score;
			UIEndCintestPlace end = EndOfFinal(Node(null, "EndContest"), ride);
			EngineHost.Frame();
			Assert.Equal(place, end.curPlace);
			int row = System.Math.Min(place, 11) - 1;
			Assert.Equal(Player.login, end.botLogins[row].text);
			Assert.Equal(score.ToString(), end.botScore[row].text);
			// The bots above keep their rows, the ones below move one row down; the last leaves.
			Assert.Equal(bots.Take(row).Concat(new[] { Player.login }).Concat(bots.Skip(row).Take(10 - row)), end.botLogins.Select(t => t.text));
			Assert.InRange(end.prize - prize, 0, 99);
			Assert.Equal(cash + end.prize, Player.cash);
			Assert.Equal(missions + 5, Player.completedMission);
			Assert.True(end.imagePlace[System.Math.Min(place, 4) - 1].activeSelf);
			if (place > 3) Assert.Equal("You are in " + place + " place", Shown(end.imagePlace[3].transform, "info"));
			// The prize slide counts up to the prize, whatever the score.
			end.slides.curObject = 1;
			EngineHost.Frames(160);
			Assert.Equal(end.prize.ToString(), end.textPrize.text);
		}
	}

	static UIPauseContest Pause()
	{
		UIPauseContest pause = Game.Add<UIPauseContest>("PauseContest");
		pause.typeContest = Label(pause.transform, "type");
		pause.infoContest = Label(pause.transform, "info");
		EngineHost.Frame();
		return pause;
	}

	[Fact]
	public void ContestPanels_PauseShowsStageAndTarget_EndPaysRankUp()
	{
		Game.Registered();
		PlayerPrefs.SetInt("ContestID", 2);
		PlayerPrefs.SetInt("Contest_2_PROGRESS", 2);
		PlayerPrefs.SetInt("Contest_2_TARGET", 1230);
		PlayerPrefs.SetInt("Launguage", 1);
		UIPauseContest pause = Pause();
		Assert.Equal("Contest", pause.typeContest.text);
		Assert.Equal("Semifinal\nYour target: 1230 scores", pause.infoContest.text);
		PlayerPrefs.SetInt("Launguage", 0);
		PlayerPrefs.SetInt("Contest_2_PROGRESS", 3);
		Assert.Equal("Финал\nВаша цель: 1230 очков", Pause().infoContest.text);
		PlayerPrefs.DeleteKey("ContestID");
		PlayerPrefs.SetInt("IContestID", 1);
		PlayerPrefs.SetInt("IContest_1_BESTRESULT", 900);
		PlayerPrefs.SetString("IContest_1_PLACE", "4");
		PlayerPrefs.SetInt("Launguage", 1);
		pause = Pause();
		Assert.Equal("Global contest", pause.typeContest.text);
		Assert.Equal("Your best result: 900 scores\nYou are in 4th place", pause.infoContest.text);

		// The contest's end: five missions more, here a rank up with its bonus.
		int cash = Player.cash, gold = Player.gold;
		UIEndContest end = Game.Add<UIEndContest>("EndContestSlides");
		end.swype = end.gameObject.AddComponent<Swype>();
		end.rect = (RectTransform)Node(end.transform, "strip").transform;
		end.newLevel = Node(end.transform, "newLevel", false);
		end.objForDisable = new[] { Node(null, "Joystick") };
		EngineHost.Frame();
		Assert.Equal((5, 2f), (Player.completedMission, Player.raiting));
		Assert.True(end.newLevel.activeSelf);
		Assert.Equal((cash + 500, gold + 3), (Player.cash, Player.gold));
		Assert.False(end.objForDisable[0].activeSelf);
	}

	static XmlDocument XDoc(string resource)
	{
		var doc = new XmlDocument();
		doc.LoadXml(((TextAsset)Resources.Load(resource)).text);
		return doc;
	}

	// ---- J24: the international contest ----

	static UIInternationalContest InternationalMenu(out IContest card)
	{
		card = Node(null, "IContest").AddComponent<IContest>();
		Transform c = card.transform;
		foreach (string p in new[] { "title/Text", "podium/1/cash/value", "podium/2/cash/value", "podium/3/cash/value", "podium/second/1/prize_value",
			"podium/second/2/prize_value", "podium/second/3/prize_value", "result/name", "count_games/name", "player_place/name", "location/name" })
			Label(c, p);
		card.players = Enumerable.Range(0, 10).Select(i => new member
		{
			login = Label(c, "top/list/rows/row" + i + "/login"),
			score = Label(c, "top/list/rows/row" + i + "/score"),
			number = Label(c, "top/list/rows/row" + i + "/number")
		}).ToArray();
		card.timer = Node(c, "timer").AddComponent<UITimer>();
		card.timer.H = Label(c, "timer/H");
		card.timer.M = Label(c, "timer/M");
		card.timer.S = Label(c, "timer/S");
		card.disconnect = Node(c, "disconnect", false);
		card.resultPanel = Node(c, "resultPanel", false);
		card.endedPanel = Node(c, "endedPanel", false);
		card.waitResultBusy = Label(c, "resultPanel/WaitResult/busy");
		Node(c, "resultPanel/bg (1)", false);
		UIInternationalContest menu = Game.Add<UIInternationalContest>("InternationalContest");
		menu.go = card.gameObject;
		menu.reload = Node(null, "Reload", false);
		menu.loading = Node(null, "Loading", false);
		return menu;
	}

	[Fact]
	public void J24_InternationalContest()
	{
		Game.Registered();
		Debug.lines.Clear();
		UIInternationalContest menu = InternationalMenu(out IContest card);
		EngineHost.Frames(2);

		Assert.Equal("Weekly Contest", Shown(card, "title/Text"));
		Assert.Equal("5000", Shown(card, "podium/1/cash/value"));
		Assert.Equal("200", Shown(card, "podium/second/3/prize_value"));
		Assert.Equal("New York City", Shown(card, "location/name"));
		Assert.Equal("-", Shown(card, "player_place/name"));
		Assert.Equal("0 SCORES", Shown(card, "result/name"));
		Assert.Equal("167", card.timer.H.text);
		Assert.False(menu.loading.activeSelf || menu.reload.activeSelf);

		EngineHost.Run(card.Play);
		Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "splash", 10));
		Assert.Equal(1, PlayerPrefs.GetInt("IContestID"));
		Assert.Equal(2, PlayerPrefs.GetInt("LevelForLoad"));
		NoErrors();

		// The level's score goes to the server at its end, and the ride goes back to the menu.
		RideScene s = RideWithBackflip();
		RideToEnd(s);
		int score = (int)s.score.curScore;
		Assert.False(PlayerPrefs.HasKey("IContestID"));
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelForLoad"));
		for (int i = 0; i < 100 && !Server.InternationalContest.checkContest("1").Contains("<bestResult>" + score + "<"); i++) System.Threading.Thread.Sleep(20);

		// The menu's next getInfo shows it: best result, games, place, the player's row.
		Application.LoadLevel("Menu");
		InternationalMenu(out card);
		EngineHost.Frame();
		Assert.Equal(score + " SCORES", Shown(card, "result/name"));
		Assert.Equal("1", Shown(card, "count_games/name"));
		string place = Shown(card, "player_place/name");
		member row = card.players[int.Parse(place) - 1];
		Assert.Equal((Player.login, score.ToString()), (row.login.text, row.score.text));
		Assert.Equal((Color)new Color32(154, 222, 40, 255), row.login.color);
	}
}
