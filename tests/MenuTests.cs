// J07-J14: the menu scene: training ride, level choice, carousel, settings, reset, daily bonus,
// update notice, menu tutorial.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The worn-bike dialog text in language 0; J07 expects it from UIBikeDontReady, and J10
	/// expects it on the "Your_bike_notready" label once Russian has been chosen.
	/// </summary>
	const string NotReadyRu = "Ваш байк не готов к заезду. Почините его в гараже.";

	// What the scene holds as assets (prefabs): active themselves, but not in the scene.
	static Transform Assets()
	{
		// The holder is created inactive, so anything built under it keeps activeSelf true but is
		// not active in the hierarchy; prefabs wait here and only their clones take part in the
		// scene.
		return Game.Object("Assets", null, false, true).transform;
	}

	/// <summary>
	/// A swipe spread over three frames: the touch begins at (640, 300), ends dx to the side, then
	/// no touch is left, so the swipe reader sees the begin and the end on separate frames. A
	/// negative dx moves to the next item: in J09, -400 takes curObject from 1 to 2.
	/// </summary>
	static void Swipe(float dx)
	{
		// Touch phases and positions go straight into Input.touches, so no touch has to be
		// simulated on screen.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(640, 300) } };
		EngineHost.Frame();
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(640 + dx, 300) } };
		EngineHost.Frame();
		Input.touches = new Touch[0];
		EngineHost.Frame();
	}

	/// <summary>
	/// The strength is stored encrypted under "BIKE_" plus the Bike pref. With Bike unset,
	/// PlayerPrefs.GetInt returns 0 and the key is "BIKE_0". J07 uses 5 for a worn bike and 100 for
	/// a ready one.
	/// </summary>
	static void SetStrength(int value)
	{
		PlayerPrefs.SetString("BIKE_" + PlayerPrefs.GetInt("Bike"), Crypt.Encrypt(value + ""));
	}

	[Fact]
	public void J07_StartTrainingRide()
	{
		Game.Registered();
		PlayerPrefs.SetInt("Launguage", 0);
		PlayerPrefs.SetInt("CurrentLevel", 1);
		Localization loc = Game.Add<Localization>("Localization");
		UITrainig training = Game.Add<UITrainig>();
		training.countCompletedMission = Game.Add<Text>();
		training.procent = Game.Add<Text>();
		training.progress = Game.Add<Image>();
		UIBikeDontReady check = training.lowEnergy = Game.Add<UIBikeDontReady>();
		check.localization = loc;
		check.dialog = Game.Object("Dialog", null, false, true);
		Game.Add<Text>("Text", check.dialog.transform);
		check.timerRepair = Game.Object("Timer", null, false, true);
		// One frame lets the added components run their start-up before Play is called.
		EngineHost.Frame();
		Text dialog = check.dialog.transform.GetChild(0).GetComponent<Text>();

		SetStrength(5);
		// At strength 5, Play opens the dialog instead of loading a level.
		EngineHost.Run(training.Play);
		Assert.True(check.dialog.activeSelf);
		Assert.Equal(NotReadyRu, dialog.text);
		SetStrength(100);
		// An active repair timer changes the message even at full strength, so the timer is
		// checked as well as the strength.
		check.timerRepair.SetActive(true);
		EngineHost.Run(training.Play);
		Assert.Equal("Ваш байк ещё в ремонте. Дождитесь окончания ремонта.", dialog.text);
		// Five frames later the scene is still 0 and LevelForLoad is still 2, so a refused Play
		// starts no load.
		EngineHost.Frames(5);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("LevelForLoad"));

		// NoRepair bought: a worn bike rides all the same.
		PlayerPrefs.SetString("NoRepair", Crypt.Encrypt("yes"));
		SetStrength(5);
		Assert.True(check.Check());
		// The key is removed again so that the last Play depends only on the strength and the
		// timer.
		PlayerPrefs.DeleteKey("NoRepair");

		SetStrength(100);
		check.timerRepair.SetActive(false);
		check.dialog.SetActive(false);
		EngineHost.Run(training.Play);
		EngineHost.Frames(5);
		// With CurrentLevel 1, the training ride goes through the splash scene with LevelForLoad
		// 3, which is the level J03 sees load as "Crane".
		Assert.Equal(3, PlayerPrefs.GetInt("LevelForLoad"));
		Assert.Equal("splash", Application.loadedLevelName);
	}

	[Fact]
	public void J08_ChooseLevel()
	{
		Game.Registered();
		UIChangeLevel change = Game.Add<UIChangeLevel>();
		change.swype = Game.Add<Swype>();
		change.sl = Game.Object("Strip", null, true, true).AddComponent<SliderMenu>();
		change.sl.rect = (RectTransform)change.sl.transform;
		// Levels sit 500 units apart on the strip. Once the strip settles, x is -500 × curObject:
		// -500 at level 1 and 0 at level 0.
		change.sl.step = 500;
		EngineHost.Frame();

		Swipe(-400);
		Assert.Equal(1, change.curObject);
		// After a swipe has been read, its value is reset to 0.
		Assert.Equal(0, change.swype.swype);
		EngineHost.Run(change.Check);
		// Level 1 is not open yet, so Check keeps CurrentLevel at 0. After "OpenLevel 1" is set to
		// 1, the same Check saves 1.
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
		EngineHost.Frames(200);
		Assert.Equal(-500, change.sl.rect.anchoredPosition.x, 0);

		PlayerPrefs.SetInt("OpenLevel 1", 1);
		EngineHost.Run(change.Check);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));

		EngineHost.Run(() => change.Click(0));
		Swipe(300);
		Assert.Equal(0, change.curObject);
		EngineHost.Run(change.Check);
		Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
		EngineHost.Frames(200);
		Assert.Equal(0, change.sl.rect.anchoredPosition.x, 0);
	}

	/// <summary>
	/// Builds a carousel with two contest slides (types 1 and 2), four fixed mini icons and room
	/// for eight. Local and Global prefabs live under the inactive assets holder, and each has a
	/// button. Slide 1 is selected first, and closeGOB starts hidden.
	/// </summary>
	static UISlides Carousel()
	{
		Transform assets = Assets();
		AudioMenu click = Game.Add<AudioMenu>("AudioController");
		click.source = click.gameObject.AddComponent<AudioSource>();
		// The click sound; J09 counts its plays through AudioSource.played.
		click.track = new AudioClip();
		UISlides slides = Game.Object("Slides", null, true, true).AddComponent<UISlides>();
		slides.swype = Game.Add<Swype>();
		slides.contest = new[] { new Slides { type = 1 }, new Slides { type = 2 } };
		slides.miniIcons = Game.Object("MiniIcons", null, true, true);
		slides.prefabLocal = Game.Object("Local", assets, true, true);
		slides.prefabGlobal = Game.Object("Global", assets, true, true);
		foreach (GameObject p in new[] { slides.prefabLocal, slides.prefabGlobal })
		{
			p.AddComponent<Image>();
			Game.Object("Button", p.transform, true, true).AddComponent<UIClickMiniSlider>();
		}
		slides.miniIkon = new GameObject[8];
		for (int i = 0; i < 4; i++) slides.miniIkon[i] = Game.Add<Image>("Icon" + i, slides.miniIcons.transform).gameObject;
		slides.animCont = Game.Add<AnimController>();
		// One AnimManager per icon slot, each with an empty AnimUI list, so switching slides finds
		// a manager at every index.
		slides.animCont.anim = new AnimManager[8];
		for (int i = 0; i < 8; i++)
		{
			slides.animCont.anim[i] = Game.Add<AnimManager>();
			slides.animCont.anim[i].anim = new AnimUI[0];
		}
		slides.closeGOB = Game.Object("CloseGOB", null, false, true);
		slides.curObject = 1;
		return slides;
	}

	/// <summary>
	/// A mini icon counts as lit when its Image is enabled.
	/// </summary>
	static bool Lit(UISlides slides, int i)
	{
		return slides.miniIkon[i].GetComponent<Image>().enabled;
	}

	[Fact]
	public void J09_MainMenuCarousel()
	{
		Game.Registered();
		UISlides slides = Carousel();
		EngineHost.Frame();
		Assert.False(slides.closeGOB.activeSelf);
		// The clones (Unity adds "(Clone)" to their names) follow the four fixed icons: local at
		// index 4, global at index 5.
		Assert.Equal("Local(Clone)", slides.miniIkon[4].name);
		Assert.Equal("Global(Clone)", slides.miniIkon[5].name);

		Swipe(-400);
		Assert.Equal(2, slides.curObject);
		Assert.True(Lit(slides, 2) && !Lit(slides, 1));
		Swipe(400);
		Assert.Equal(1, slides.curObject);
		// Swiping forward stops at the last contest slide.
		for (int i = 0; i < 5; i++) Swipe(-400);
		// Five swipes from slide 1 stop at 5, the last index: 4 fixed slides plus 2 contest
		// slides, less one.
		Assert.Equal(5, slides.curObject);
		Swipe(400);

		AudioSource sound = GameObject.Find("AudioController").GetComponent<AudioSource>();
		EngineHost.Run(slides.miniIkon[5].transform.GetChild(0).GetComponent<UIClickMiniSlider>().Click);
		Assert.Equal(5, slides.curObject);
		Assert.True(Lit(slides, 5) && !Lit(slides, 1));
		// A click on the mini button plays exactly one click sound.
		Assert.Single(sound.played);
		EngineHost.Frames(150);
		// -3200 is 5 × -640, so each slide index moves the strip by 640 units.
		Assert.Equal(-3200, ((RectTransform)slides.transform).anchoredPosition.x, 0);
		Game.Press(KeyCode.Escape);
		// Escape sends the carousel back to slide 0.
		Assert.Equal(0, slides.curObject);

		// Offline the game of B.I.K.E. panel is closed.
		Game.Registered();
		// Connection is cut before the carousel is built, so its first frame already shows
		// closeGOB.
		Server.isConnect = false;
		slides = Carousel();
		EngineHost.Frame();
		Assert.True(slides.closeGOB.activeSelf);
	}

	/// <summary>
	/// One settings row: the number of options plus the option names in Russian and in English,
	/// shown in textBox.
	/// </summary>
	static itemSet Item(int count, string[] ru, string[] en)
	{
		return new itemSet { textBox = Game.Add<Text>(), countValue = count, nameValueRussian = ru, nameValueEnglish = en };
	}

	/// <summary>
	/// The rows are language, quality and controls, in that order; J10 and J11 address them as 0, 1
	/// and 2.
	/// </summary>
	static Settings SettingsPanel(GameObject canvas, Localization loc)
	{
		Settings s = Game.Object("Settings", canvas.transform, true, true).AddComponent<Settings>();
		s.localization = loc;
		s.canvas = canvas;
		s.items = new[]
		{
			Item(2, new[] { "Русский", "Английский" }, new[] { "Russian", "English" }),
			Item(3, new[] { "Низкое", "Среднее", "Высокое" }, new[] { "Low", "Medium", "High" }),
			Item(2, new[] { "Кнопки", "Джойстик" }, new[] { "Buttons", "Joystick" }),
		};
		return s;
	}

	[Fact]
	public void J10_Settings()
	{
		Game.Registered();
		Localization loc = Game.Add<Localization>("Localization");
		GameObject canvas = Game.Object("Canvas", null, true, true);
		TextLocalization label = Game.Add<TextLocalization>("Label", canvas.transform);
		label.key = "Your_bike_notready";
		label.textBox = label.gameObject.AddComponent<Text>();
		Settings s = SettingsPanel(canvas, loc);
		EngineHost.Frame();
		Assert.Equal("English", s.items[0].textBox.text);
		Assert.Equal("Medium", s.items[1].textBox.text);
		Assert.Equal("Joystick", s.items[2].textBox.text);
		Assert.StartsWith("Your bike is not ready", label.textBox.text);

		// Language wraps from English to Russian (2 options), quality goes from Medium to High,
		// and controls go back from Joystick to Buttons.
		EngineHost.Run(() => s.NextObject(0));
		EngineHost.Run(() => s.NextObject(1));
		EngineHost.Run(() => s.PrevObject(2));
		Assert.Equal("Russian", s.items[0].textBox.text);
		Assert.Equal("High", s.items[1].textBox.text);
		// The choices are only checked after the panel is deactivated. By then quality pref 2 has
		// become Unity quality level 4, and the visible label has switched language.
		s.gameObject.SetActive(false);
		Assert.Equal(0, PlayerPrefs.GetInt("Launguage"));
		Assert.Equal(2, PlayerPrefs.GetInt("Quallity"));
		Assert.Equal(0, PlayerPrefs.GetInt("GameControllers"));
		Assert.Equal(4, QualitySettings.GetQualityLevel());
		Assert.Equal(NotReadyRu, label.textBox.text);
		// The chosen language also reaches the server, as "ru".
		Game.ServerHas("language", "ru");

		// Quality wraps round, and the names show in the language now chosen.
		s.gameObject.SetActive(true);
		// From High, quality wraps to the first option, named from the Russian list now that
		// Russian is chosen. Quality pref 0 then becomes Unity quality level 0.
		EngineHost.Run(() => s.NextObject(1));
		Assert.Equal("Низкое", s.items[1].textBox.text);
		s.gameObject.SetActive(false);
		Assert.Equal(0, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void SettingsSound_TurnsMusicOffAndOn()
	{
		Game.Registered();
		GameObject music = Game.Object("Music", Assets(), true, true);
		// The tagged prefab sits under an inactive holder, and FindWithTag only finds active
		// objects. A hit therefore means CheckAllSound(true) placed a copy in the scene.
		music.tag = "Music";
		AudioControl audio = Game.Add<AudioControl>();
		audio.MusicPrefab = music;
		EngineHost.Run(() => audio.CheckAllSound(true));
		EngineHost.Frame();
		Assert.NotNull(GameObject.FindWithTag("Music"));

		EngineHost.Run(() => audio.CheckAllSound(false));
		EngineHost.Frame();
		Assert.Null(GameObject.FindWithTag("Music"));
		// A sum of 0 means both music prefs are off.
		Assert.Equal(0, PlayerPrefs.GetInt("BGMusic") + PlayerPrefs.GetInt("Music"));
		UICheckSound sound = Game.Add<UICheckSound>();
		sound.on = Game.Object("On", null, true, true);
		// The initial states are set opposite to the expected ones, so the assertion shows
		// UICheckSound sets them from the prefs on its first frame.
		sound.off = Game.Object("Off", null, false, true);
		EngineHost.Frame();
		Assert.True(sound.off.activeSelf && !sound.on.activeSelf);

		EngineHost.Run(() => audio.CheckAllSound(true));
		sound = Game.Add<UICheckSound>();
		sound.on = Game.Object("On", null, false, true);
		sound.off = Game.Object("Off", null, true, true);
		EngineHost.Frame();
		Assert.True(sound.on.activeSelf && !sound.off.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("BGMusic"));
		Assert.NotNull(GameObject.FindWithTag("Music"));
	}

	[Fact]
	public void J11_ResetProgress()
	{
		string data = Game.Registered();
		string device = SystemInfo.deviceUniqueIdentifier;
		// Spends cash and gold, adds an article, completes 8 missions and wears bikes 1 to 7, so
		// the reset has something to undo in each place.
		Player.buyItemByCash(5000);
		Player.buyItemByGold(2);
		Player.bArticle.Add("70");
		Player.changeCompletedMission(8);
		Game.ServerHas("countMission", "8");
		for (int i = 1; i < 8; i++) PlayerPrefs.SetString("BIKE_" + i, Crypt.Encrypt("5"));
		Settings s = SettingsPanel(Game.Object("Canvas", null, true, true), Game.Add<Localization>("Localization"));
		EngineHost.Frame();

		// The reset restores cash 15000, gold 3, articles "61|51", 0 missions, Tutor 2 and
		// strength 100 on every bike. It sends the same values to the server and reloads the menu
		// a frame later.
		EngineHost.Run(s.DeleteData);
		Assert.Equal(15000, Player.cash);
		Assert.Equal(3, Player.gold);
		Assert.Equal("61|51", Player.getStringBArticle());
		Assert.Equal(0, Player.completedMission);
		Assert.Equal(2, PlayerPrefs.GetInt("Tutor"));
		for (int i = 1; i < 8; i++) Assert.Equal("100", Crypt.Decrypt(PlayerPrefs.GetString("BIKE_" + i)));
		EngineHost.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Game.ServerHas("cash", "15000");
		Game.ServerHas("gold", "3");
		Game.ServerHas("articles", "61|51");
		Game.ServerHas("countMission", "0");

		// After a restart the reset values are read back, so the reset is also saved on the
		// device.
		Game.Relaunch(device, data);
		Assert.Equal(15000, Player.cash);
		Assert.Equal(3, Player.gold);
		Assert.Equal(0, Player.completedMission);
		Assert.Equal("61|51", Player.getStringBArticle());
		Assert.Equal("100", Crypt.Decrypt(PlayerPrefs.GetString("BIKE_7")));
	}

	/// <summary>
	/// Five prizes: day 1 gives 100 cash and day 5 gives 1000 cash plus 5 gold. Day marks and day
	/// texts are set up for each day; three prize objects each carry two Texts.
	/// </summary>
	static UIDailyBonus DailyBonus()
	{
		UIDailyBonus d = Game.Add<UIDailyBonus>();
		d.bonus = new[]
		{
			new prize { type = 0, cash = 100 }, new prize { type = 1, gold = 1 }, new prize { type = 0, cash = 300 },
			new prize { type = 2, cash = 400, gold = 2 }, new prize { type = 2, cash = 1000, gold = 5 },
		};
		d.completeDay = new GameObject[5];
		d.textDays = new Text[5];
		for (int i = 0; i < 5; i++)
		{
			d.completeDay[i] = Game.Object("Done" + i, null, false, true);
			d.textDays[i] = Game.Add<Text>();
		}
		d.daysObject = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			d.daysObject[i] = Game.Object("Prize" + i, null, false, true);
			Game.Add<Text>("A", d.daysObject[i].transform);
			Game.Add<Text>("B", d.daysObject[i].transform);
		}
		return d;
	}

	// The last bonus was given on the day of the month `day`, over 12 hours ago by the uptime clock.
	static void LastBonus(int day)
	{
		PlayerPrefs.SetInt("DayilyLastDay", day);
		// Environment.TickCount is milliseconds since boot, so dividing by 1000 gives seconds.
		// Subtracting 43201 (12 h plus 1 s) puts the last bonus just past the 12-hour mark.
		PlayerPrefs.SetInt("DayilyLastUpTime", Environment.TickCount / 1000 - 43201);
	}

	[Fact]
	public void J12_DailyBonus()
	{
		// A new player, on a device up for any time.
		Game.Registered();
		UIDailyBonus d = DailyBonus();
		EngineHost.Frame();
		// 15000 plus day 1's 100.
		Assert.Equal(15100, Player.cash);
		Assert.Equal(1, d.curDays);
		Assert.True(d.daysObject[0].activeSelf && d.completeDay[0].activeSelf && !d.completeDay[1].activeSelf);
		Assert.Equal("100", d.daysObject[0].GetComponentInChildren<Text>().text);

		// A second start on the same day credits nothing.
		d = DailyBonus();
		EngineHost.Frames(2);
		Assert.Equal(15100, Player.cash);
		// Unity's bool conversion is false for a destroyed object, so the second panel removed
		// itself.
		Assert.False(d);
	}

	[Fact]
	public void DailyBonus_StreakRunsOneToFive_AndAMissedDayStartsAgain()
	{
		Game.Registered();
		int today = DateTime.Now.Day;
		int cash = Player.cash, gold = Player.gold;
		// DayBonus 2 makes the first start count as day 2. The streak then runs 2, 3, 4, 5, and
		// the next day wraps back to 1.
		PlayerPrefs.SetInt("DayBonus", 2);
		UIDailyBonus d = null;
		foreach (int day in new[] { 2, 3, 4, 5, 1 })
		{
			// Before the day-1 start, the day-5 panel still shows "5" and "1000" in its third
			// prize object.
			if (day == 1) Assert.Equal(new[] { "5", "1000" }, Array.ConvertAll(d.daysObject[2].GetComponentsInChildren<Text>(), t => t.text));
			LastBonus(today - 1);
			d = DailyBonus();
			EngineHost.Frame();
			Assert.Equal(day, d.curDays);
			// The expected totals add each day's cash and gold, so every prize is checked against
			// both fields.
			cash += d.bonus[day - 1].cash;
			gold += d.bonus[day - 1].gold;
			Assert.Equal(cash, Player.cash);
			Assert.Equal(gold, Player.gold);
			// The number of day marks shown equals the streak day.
			Assert.Equal(day, Array.FindAll(d.completeDay, o => o.activeSelf).Length);
		}

		// A last bonus two days back breaks the streak, so the count starts again at day 1.
		LastBonus(today - 2);
		UIDailyBonus again = DailyBonus();
		EngineHost.Frame();
		Assert.Equal(1, again.curDays);
	}

	[Fact]
	public void J13_UpdateNotice()
	{
		// The server and app versions are saved first and restored in finally, so later tests see
		// the original values.
		string version = Game.server.CurrentVersion, app = Application.version;
		try
		{
			// A server version of 1.1 is newer than the app's, so the notice shows in Russian
			// (Launguage 0).
			Game.server.CurrentVersion = "1.1";
			Game.Registered();
			PlayerPrefs.SetInt("Launguage", 0);
			CheckUpdateApplication notice = Game.Add<CheckUpdateApplication>();
			notice.textUpdate = Game.Add<Text>();
			EngineHost.Frame();
			Assert.True(notice.gameObject.activeSelf);
			Assert.Equal("Вышла новая версия игры! Обновите её в магазине, чтобы получить новые уровни и байки.", notice.textUpdate.text);

			// A version of three parts is read by its leading number.
			Application.version = "1.0.2";
			notice = Game.Add<CheckUpdateApplication>();
			notice.textUpdate = Game.Add<Text>();
			EngineHost.Frame();
			Assert.StartsWith("Вышла", notice.textUpdate.text);

			// A server that does not answer within 3 seconds shows no notice.
			var silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			silent.Start();
			Server.host = silent.LocalEndpoint.ToString();
			notice = Game.Add<CheckUpdateApplication>();
			EngineHost.Frame();
			silent.Stop();
			Assert.False(notice.gameObject.activeSelf);

			// Offline no notice shows.
			Server.isConnect = false;
			notice = Game.Add<CheckUpdateApplication>();
			EngineHost.Frame();
			Assert.False(notice.gameObject.activeSelf);
		}
		finally { Game.server.CurrentVersion = version; Application.version = app; }

		// With the versions restored, no notice shows and its text stays empty.
		Game.Registered();
		CheckUpdateApplication current = Game.Add<CheckUpdateApplication>();
		current.textUpdate = Game.Add<Text>();
		EngineHost.Frame();
		Assert.False(current.gameObject.activeSelf);
		Assert.Equal("", current.textUpdate.text);
	}

	[Fact]
	public void J14_MenuTutorial()
	{
		Game.Registered();
		// Tutor 1 starts the menu tutorial. It sets Tutor to 2 on its first frame, so it runs only
		// once.
		PlayerPrefs.SetInt("Tutor", 1);
		UISlides slides = Carousel();
		MenuTutor tutor = Game.Add<MenuTutor>();
		tutor.slides = slides;
		tutor.rectTutor = new GameObject[4];
		tutor.objectForSibiling = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			tutor.rectTutor[i] = Game.Object("Step" + i, null, false, true);
			tutor.objectForSibiling[i] = tutor.rectTutor[i].transform;
		}
		tutor.objectForCheckActive = new[] { Game.Object("Shop", null, true, true) };
		GameObject bonus = Game.Object("DailyBonus", null, true, true);
		// Objects in deleteObject are destroyed when the tutorial starts, as the daily bonus is
		// here.
		tutor.deleteObject = new[] { bonus };
		EngineHost.Frame();
		Assert.Equal(2, PlayerPrefs.GetInt("Tutor"));
		Assert.False(bonus);
		Assert.True(tutor.rectTutor[0].activeSelf);
		// The carousel is disabled while the tutorial runs and enabled again when it ends.
		Assert.False(slides.enabled);

		Game.Press(KeyCode.Space);
		Assert.True(tutor.rectTutor[1].activeSelf && !tutor.rectTutor[0].activeSelf);
		EngineHost.Frame();
		Assert.Equal(1, tutor.curRect);
		// With Shop deactivated, one Space moves the tutorial from step 1 straight to step 3.
		tutor.objectForCheckActive[0].SetActive(false);
		EngineHost.Frame();
		Game.Press(KeyCode.Space);
		Assert.Equal(3, tutor.curRect);
		Game.Press(KeyCode.Space);
		EngineHost.Frame();
		Assert.True(slides.enabled);
		// After the last step the tutorial destroys itself.
		Assert.False(tutor);

		// Tutor is 2 now: the tutorial goes at once.
		tutor = Game.Add<MenuTutor>();
		EngineHost.Frame();
		Assert.False(tutor);
	}
}
