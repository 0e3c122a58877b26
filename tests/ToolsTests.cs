// J34-J36: photo and screenshot, sound, the developer tools.
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolsTests
{
	/// <summary>
	/// Builds an AnimManager holding count AnimUI entries, each with its own RectTransform panel,
	/// inactive, with end position (0, y). The speed of 1000 lets a slide finish in a few frames,
	/// so the RunUntil limit of 50 frames in the photo test is enough.
	/// </summary>
	static AnimManager Anims(string name, int count, float y)
	{
		AnimManager m = Game.Add<AnimManager>(name);
		m.anim = new AnimUI[count];
		for (int i = 0; i < count; i++)
		{
			m.anim[i] = Game.Add<AnimUI>(name + i);
			m.anim[i].objectAnimation = (RectTransform)new GameObject(name + "Panel" + i, typeof(RectTransform)).transform;
			m.anim[i].endPosition = new Vector2(0, y);
			m.anim[i].speed = 1000;
			m.anim[i].rectActive = false;
		}
		return m;
	}

	/// <summary>
	/// Reads the image width from a PNG header. The first four bytes are checked against the start
	/// of the PNG signature. The width is the big-endian 32-bit integer at bytes 16 to 19: after
	/// the 8-byte signature come the 4-byte chunk length and the 4-byte IHDR chunk type.
	/// </summary>
	static int PngWidth(string file)
	{
		byte[] b = File.ReadAllBytes(file);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, b.Take(4));
		return b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
	}

	[Fact]
	public void J34_PhotoAndScreenShot()
	{
		string data = Game.Launch();
		PhotoUI photo = Game.Add<PhotoUI>();
		photo.screenShot = Game.Add<MobileScreenShots>();
		photo.closeUI = Anims("CloseUI", 3, 400);
		photo.openUI = Anims("OpenUI", 1, 0);
		PhotoRotation rotation = Game.Add<PhotoRotation>("RotatePlatform");
		rotation.platformRotation = new GameObject("Platform");
		photo.rotatePlatformScript = rotation.gameObject;
		photo.button = new GameObject("PhotoButton");
		photo.closeBtn = new GameObject("CloseButton");
		EngineHost.Frame();

		// Photo mode: the interface slides away and the platform may be turned with a finger.
		EngineHost.Run(photo.closeUI.Enable);
		// Waits until the third close panel has stopped animating. It is the last entry, so once
		// it stops, every panel is expected to be hidden.
		EngineHost.RunUntil(() => !photo.closeUI.anim[2].enable, 50);
		Assert.True(photo.closeUI.anim.All(a => !a.objectAnimation.gameObject.activeSelf));
		Assert.True(photo.rotatePlatformScript.activeSelf);
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(100, 0) } };
		EngineHost.Frame();
		Input.touches = new Touch[0];
		// A horizontal drag of 100 pixels in one frame turns the platform by -10 degrees, so the
		// angle reads 350. Comparison is to two decimal places.
		Assert.Equal(350, rotation.platformRotation.transform.localRotation.eulerAngles.y, 2);
		EngineHost.Frame();
		// With no touch on the next frame, the turn keeps going by about ten more degrees. This
		// shows the rotation carries on after the finger lifts.
		Assert.InRange(rotation.platformRotation.transform.localRotation.eulerAngles.y, 340, 341);

		// The photo button: the button hides and the plugin saves the picture.
		EngineHost.Run(photo.Enable);
		EngineHost.Frame();
		Assert.False(photo.button.activeSelf);
		Assert.False(photo.rotatePlatformScript.activeSelf);
		// The photo goes under the Screenshot folder of the data path returned by Game.Launch. Its
		// width must equal Screen.width, which is a shot at normal size.
		string[] shots = Directory.GetFiles(data + "/Screenshot", "Photo_*.png");
		Assert.Single(shots);
		Assert.Equal(Screen.width, PngWidth(shots[0]));

		// Desktop: each frame with LeftShift held saves a numbered shot at four times the size.
		Game.Add<ScreenShot>();
		Input.keys.Add(KeyCode.LeftShift);
		// LeftShift is held for two frames, so two numbered shots are expected. The released frame
		// after that must add none.
		EngineHost.Frames(2);
		Input.keys.Clear();
		EngineHost.Frame();
		Assert.Equal(4 * Screen.width, PngWidth(data + "/Screenshot/KingOfDirt_ScreenShot_1.png"));
		// Three files in total: the one Photo_ file and the two numbered desktop shots.
		Assert.Equal(3, Directory.GetFiles(data + "/Screenshot").Length);
	}

	static AudioClip[] Clips(int n, float length = 1)
	{
		// Makes n distinct clips named clip0, clip1 and so on. They are separate objects, so
		// Assert.Same and Assert.NotSame can tell them apart.
		return Enumerable.Range(0, n).Select(i => new AudioClip { name = "clip" + i, length = length }).ToArray();
	}

	static GameObject MusicPrefab()
	{
		// The music prefab's tracks are 0.1 long. This lets 30 frames in the sound test run
		// through several tracks.
		var prefab = new GameObject("Music", typeof(AudioSource), typeof(AudioChangeTrack), typeof(AudioDontDestroy));
		prefab.tag = "Music";
		prefab.GetComponent<AudioChangeTrack>().track = Clips(3, 0.1f);
		// An asset, not in the scene: held under an inactive object.
		var assets = new GameObject("Assets");
		assets.SetActive(false);
		prefab.transform.SetParent(assets.transform);
		return prefab;
	}

	[Fact]
	public void J35_Sound()
	{
		Game.Registered();
		Application.LoadLevel("City");
		AudioControl control = Game.Add<AudioControl>("AudioController");
		control.backgroundSource = Game.Add<AudioSource>("Background");
		control.bikeSource = Game.Add<AudioSource>("BikeSound");
		control.bgClips = Clips(4);
		control.bikeClips = Clips(4);
		control.MusicPrefab = MusicPrefab();
		AudioMenu menu = control.gameObject.AddComponent<AudioMenu>();
		menu.source = control.backgroundSource;
		menu.track = new AudioClip { name = "click" };
		AudioDead dead = control.gameObject.AddComponent<AudioDead>();
		dead.source = control.bikeSource;
		dead.tracks = Clips(2);
		AudioListener.volume = 0;
		EngineHost.Frame();
		Assert.Equal(new[] { control.bgClips[0] }, control.backgroundSource.played);
		Assert.Same(control.bikeClips[0], control.bikeSource.clip);
		// After one frame in a registered game, the listener volume must be back at 1 even though
		// the test set it to 0.
		Assert.Equal(1, AudioListener.volume);

		// The bike sound pauses and resumes; the click and the crash play with sound on.
		control.bikeSource.PlayOneShot(control.bikeSource.clip, 1);
		EngineHost.Run(control.PauseBikeSound);
		Assert.False(control.bikeSource.isPlaying);
		// A second call to PauseBikeSound resumes the source, so the method toggles between pause
		// and play.
		EngineHost.Run(control.PauseBikeSound);
		Assert.True(control.bikeSource.isPlaying);
		EngineHost.Run(menu.PlayClickSound);
		EngineHost.Run(dead.PlayDeadSound);
		Assert.Same(menu.track, control.backgroundSource.played.Last());
		Assert.Contains(control.bikeSource.played.Last(), dead.tracks);

		// Sound on brings the music object, which plays one track after another, never the same twice.
		EngineHost.Run(() => control.CheckAllSound(true));
		EngineHost.Frame();
		GameObject music = GameObject.FindWithTag("Music");
		// The bitwise AND equals 1 only when both keys are 1, so sound on must set both BGMusic
		// and Music.
		Assert.Equal(1, PlayerPrefs.GetInt("BGMusic") & PlayerPrefs.GetInt("Music"));
		AudioSource source = music.GetComponent<AudioSource>();
		EngineHost.Frames(30);
		Assert.True(source.played.Count >= 4);
		// Each neighbouring pair of played tracks is compared by reference, so no track may follow
		// itself.
		for (int i = 1; i < source.played.Count; i++) Assert.NotSame(source.played[i - 1], source.played[i]);

		// Sound off: the music goes, and the click, the crash and the bike's pause do nothing.
		int clicks = control.backgroundSource.played.Count, bike = control.bikeSource.played.Count;
		EngineHost.Run(() => control.CheckAllSound(false));
		EngineHost.Frame();
		Assert.True(music == null);
		// The bitwise OR equals 0 only when both keys are 0.
		Assert.Equal(0, PlayerPrefs.GetInt("BGMusic") | PlayerPrefs.GetInt("Music"));
		EngineHost.Run(menu.PlayClickSound);
		EngineHost.Run(dead.PlayDeadSound);
		EngineHost.Run(control.PauseBikeSound);
		Assert.Equal(clicks, control.backgroundSource.played.Count);
		Assert.Equal(bike, control.bikeSource.played.Count);
		// The bike source is still playing after PauseBikeSound, so with sound off the pause call
		// does not act.
		Assert.True(control.bikeSource.isPlaying);
	}

	[Fact]
	public void J35_LevelSoundWithSoundOffOrOutsideLevels_MusicKeptOnlyWithMusicOn_PitchInCrane()
	{
		// Sound off in a level, and the menu: the level's sources are removed.
		foreach (int level in new[] { 1, 2 })
		{
			Game.Registered();
			// Level 1 runs with BGMusic on and level 2 with it off. In both cases the two sources
			// must be destroyed within two frames.
			PlayerPrefs.SetInt("BGMusic", level == 2 ? 0 : 1);
			Application.LoadLevel(level);
			AudioControl control = Game.Add<AudioControl>();
			control.backgroundSource = Game.Add<AudioSource>("Background");
			control.bikeSource = Game.Add<AudioSource>("BikeSound");
			EngineHost.Frames(2);
			Assert.True(control.backgroundSource == null && control.bikeSource == null);
		}

		// The music object stays over a scene change only with music on.
		foreach (int on in new[] { 1, 0 })
		{
			Game.Registered();
			PlayerPrefs.SetInt("Music", on);
			// Instantiate copies the prefab out of its inactive Assets parent, so the copy is live
			// in the scene. The extra frame lets its components run before the scene change.
			GameObject music = Object.Instantiate(MusicPrefab());
			EngineHost.Frame();
			Application.LoadLevel("Crane");
			Assert.Equal(on == 1, music != null);
		}

		// In Crane the music's pitch follows the time scale (slow motion); elsewhere it stays.
		foreach (string level in new[] { "Crane", "City" })
		{
			Game.Launch();
			Application.LoadLevel(level);
			AudioPitch pitch = Game.Add<AudioPitch>();
			AudioSource source = pitch.gameObject.AddComponent<AudioSource>();
			Time.timeScale = 0.5f;
			EngineHost.Frame();
			// With a time scale of 0.5, the pitch must be 0.5 in Crane and stay at 1 in City.
			Assert.Equal(level == "Crane" ? 0.5f : 1f, source.pitch);
		}
	}

	[Fact]
	public void J35_RideSounds()
	{
		Game.Registered();
		RideScene s = RideScene.Build(2);
		AudioTrick trick = Game.Add<AudioTrick>("TrickSound");
		trick.cont = s.cont;
		trick.source = trick.gameObject.AddComponent<AudioSource>();
		trick.trickClip = Clips(15);
		SoundWheel wheel = Game.Add<SoundWheel>("Hub");
		wheel.HubSource = wheel.gameObject.AddComponent<AudioSource>();
		// Both curves are nearly straight lines from 0 to 1000 rpm. The volume curve goes from 0
		// to 1 and the pitch curve from 0.5 to 1.5. The hub's volume is also scaled by 0.8: at 500
		// rpm the expected volume is 0.4 and the pitch 1.0.
		wheel.VolumeCurve = new AnimationCurve(new Keyframe(0, 0, 0.001f, 0.001f), new Keyframe(1000, 1, 0.001f, 0.001f));
		wheel.PitchCurve = new AnimationCurve(new Keyframe(0, 0.5f, 0.001f, 0.001f), new Keyframe(1000, 1.5f, 0.001f, 0.001f));
		EngineHost.Frames(6);
		// The hub follows the recorded rear wheel.
		float rpm = s.parse.result[s.cont.currentFrame].WheelRrpm;
		Assert.True(rpm > 0);
		Assert.Equal(0.8f * rpm / 1000, wheel.HubSource.volume, 3);
		Assert.Equal(0.5f + rpm / 1000, wheel.HubSource.pitch, 3);

		// In the air a held no-hander plays its clip once.
		EngineHost.Run(s.buyEnergy.NotBuy);
		Input.keysDown.Add(KeyCode.Space);
		EngineHost.Frame();
		// Ride advances up to 1000 frames until both wheels are off the ground and the first jump
		// is flagged. No trick clip may have played by then.
		Assert.True(s.Ride(() => !s.cont.FGround && !s.cont.RGround && s.trick.firstJump, 1000));
		Assert.Empty(trick.source.played);
		Input.keys.Add(KeyCode.Alpha3);
		EngineHost.Frames(10);
		Assert.Equal(3, s.trick.trick);
		// Holding Alpha3 for ten frames sets trick 3 and plays exactly one clip, trickClip[1]. It
		// plays once, not once per frame.
		Assert.Equal(new[] { trick.trickClip[1] }, trick.source.played);

		// Slow motion lowers the hub's pitch.
		Time.timeScale = 0.5f;
		EngineHost.Frame();
		// Slow motion scales the hub's curve pitch by the time scale. At 500 rpm this gives 0.5 ×
		// 1.0 = 0.5.
		Assert.Equal(0.5f * (0.5f + s.parse.result[s.cont.currentFrame].WheelRrpm / 1000), wheel.HubSource.pitch, 3);
	}

	/// <summary>
	/// Fills every TestUI field the menu reads: six bikes, four level labels and two leg labels.
	/// The UI is then given one frame to show the saved player state.
	/// </summary>
	static TestUI Menu()
	{
		TestUI ui = Game.Add<TestUI>();
		ui.UILoginText = Game.Add<Text>("Login", new GameObject("LoginPanel").transform);
		ui.textVersion = Game.Add<Text>();
		ui.UICash = Game.Add<Text>();
		ui.UIGold = Game.Add<Text>();
		ui.gobObject = new GameObject("GOB");
		ui.gobObject.SetActive(false);
		ui.bikes = Enumerable.Range(0, 6).Select(i => new GameObject("Bike" + i)).ToArray();
		ui.levelText = Enumerable.Range(0, 4).Select(i => Game.Add<Text>("Level" + i)).ToArray();
		ui.legText = Enumerable.Range(0, 2).Select(i => Game.Add<Text>("Leg" + i)).ToArray();
		ui.lowQuality = Game.Add<Toggle>();
		EngineHost.Frame();
		return ui;
	}

	[Fact]
	public void J36_TestMenu()
	{
		string data = Game.Registered();
		TestUI ui = Menu();
		Assert.Equal(Player.login, ui.UILoginText.text);
		Assert.Equal("Cash: 15000 $", ui.UICash.text);
		// On a fresh account the first level label is green and bike 1 is the one shown.
		Assert.Equal(Color.green, ui.levelText[0].color);
		Assert.True(ui.bikes[1].activeSelf);

		EngineHost.Run(() => ui.ChoseLevel(2));
		EngineHost.Run(() => ui.ChoseBike(3));
		EngineHost.Run(() => ui.ChoseLeg(1));
		ui.lowQuality.isOn = false;
		EngineHost.Run(ui.ChoseQuality);
		EngineHost.Run(ui.Play);
		EngineHost.RunUntil(() => Application.loadedLevel != 0, 10);
		Assert.Equal("splash", Application.loadedLevelName);
		// Choices are stored offset from their indices. Level 2 is stored as 4, bike 3 as 4 and
		// leg 1 as 2.
		Assert.Equal(4, PlayerPrefs.GetInt("LevelForLoad"));
		Assert.Equal(4, PlayerPrefs.GetInt("Bike"));
		Assert.Equal(2, PlayerPrefs.GetInt("Leg"));
		Assert.Equal(new[] { false, false, false, true, false, false }, ui.bikes.Select(b => b.activeSelf));
		Assert.Equal(new[] { Color.red, Color.green }, ui.legText.Select(t => t.color));
		// The quality goes where the settings and the launch read it.
		Assert.Equal(0, PlayerPrefs.GetInt("Quallity", 1));

		// The next start of the menu shows the level, bike and leg chosen before.
		Game.Relaunch(SystemInfo.deviceUniqueIdentifier, data);
		ui = Menu();
		Assert.Equal(2, PlayerPrefs.GetInt("Leg"));
		Assert.Equal(new[] { Color.red, Color.green }, ui.legText.Select(t => t.color));
		Assert.Equal(Color.green, ui.levelText[2].color);
		Assert.True(ui.bikes[3].activeSelf);
		EngineHost.Run(ui.Play);
		// Play without new choices must leave the stored leg and bike unchanged.
		Assert.Equal((2, 4), (PlayerPrefs.GetInt("Leg"), PlayerPrefs.GetInt("Bike")));
	}

	[Fact]
	public void J36_DevAddMoney()
	{
		string data = Game.Registered();
		int cash = Player.cash, gold = Player.gold;
		DEVADDMONEY dev = Game.Add<DEVADDMONEY>();
		EngineHost.Frame();
		EngineHost.Run(dev.Click);
		Assert.Equal(cash + 5000, Player.cash);
		Assert.Equal(gold + 20, Player.gold);
		// Kept by the next launch: cash in player.kod, gold on the server.
		Game.Relaunch(SystemInfo.deviceUniqueIdentifier, data);
		Assert.Equal(cash + 5000, Player.cash);
		Assert.Equal(gold + 20, Player.gold);
	}

	[Fact]
	public void J36_SetPointsToTrace()
	{
		Game.Launch();
		// The points are named 20 to 24 so the tool can find them by name from startNum. endNum 25
		// is excluded, which leaves five points.
		Transform[] points = Enumerable.Range(20, 5).Select(i => new GameObject("" + i).transform).ToArray();
		SetPointsToTrace set = Game.Add<SetPointsToTrace>();
		set.position = true;
		set.axis = 1;
		set.startNum = 20;
		set.endNum = 25;
		set.finishValue = 10;
		EngineHost.Frame();
		Assert.All(points, p => Assert.Equal(0, p.position.y));

		// J held spreads the values from start towards finish; with rotation set too, rotation wins.
		Input.keys.Add(KeyCode.J);
		EngineHost.Frame();
		// Finish value 10 is spread over five points in steps of 10 / 5 = 2. The start point stays
		// at 0 and the last gets 8, one step short of the finish.
		Assert.Equal(new float[] { 0, 2, 4, 6, 8 }, points.Select(p => p.position.y));
		set.rotation = true;
		set.axis = 2;
		set.finishValue = 50;
		EngineHost.Frame();
		// Rotation about z with finish 50 gives steps of 10. The positions keep their earlier 0 to
		// 8, so rotation replaces position rather than adding to it.
		Assert.Equal(new[] { 0, 10, 20, 30, 40 }, points.Select(p => Mathf.RoundToInt(p.localRotation.eulerAngles.z)));
		Assert.Equal(8, points[4].position.y);
	}

	/// <summary>
	/// Flattens a Data record into 16 floats so that whole recordings can be compared value by
	/// value with Assert.Equal.
	/// </summary>
	static float[] Row(Data d)
	{
		return new[] { d.trigger, d.WheelFGround, d.WheelRGround, d.WheelFrpm, d.WheelRrpm, d.forkRotZ, d.ride, d.velocity.x, d.velocity.y, d.velocity.z, d.bikePos.x, d.bikePos.y, d.bikePos.z, d.bikeRot.x, d.bikeRot.y, d.bikeRot.z };
	}

	static string LevelsData { get { return Application.streamingAssetsPath + "/LevelsData/"; } }

	// City with the recorder on: what Y and T write goes to test-only files, the shipped ones stay.
	static RideScene Recorder(bool handSet)
	{
		Game.Registered();
		RideScene s = RideScene.Build(2);
		// Checks the level's own file names first. Renaming them afterwards makes every write go
		// to ToolsTest files, which Clean removes by prefix.
		s.cont.Wrap = false;
		s.parse.handSet = handSet;
		EngineHost.Frame();
		Assert.Equal("NY_city_MTB NY_cityCam", s.parse.NameBase + " " + s.parse.NameCam);
		s.parse.NameBase = "ToolsTest_MTB";
		s.parse.NameCam = "ToolsTestCam";
		return s;
	}

	static void Clean()
	{
		foreach (string f in Directory.GetFiles(LevelsData, "ToolsTest*")) File.Delete(f);
	}

	[Fact]
	public void J36_RecordingWriteAndRead()
	{
		RideScene s = Recorder(false);
		// The comma culture swaps the decimal and group separators. Numbers written under it must
		// still be read back under either culture.
		CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		try
		{
			ControllerStates cont = s.cont;
			cont.WheelF.isGrounded = true;
			cont.WheelR.rpm = 310.5f;
			cont.rbody.position = new Vector3(1.5f, 2, 3.25f);
			cont.rbody.rotation = Quaternion.Euler(10, 20, 0);
			cont.camView.position = new Vector3(4, 5, 6);
			EngineHost.Frame();
			// One frame with the recorder on captures the controller state into content[0].
			Assert.Equal(new Vector3(1.5f, 2, 3.25f), s.parse.content[0].bikePos);
			Assert.Equal(310.5f, s.parse.content[0].WheelRrpm);

			// T writes the camera's recording, then Y the bike's, on a machine that writes a decimal comma.
			CultureInfo.CurrentCulture = comma;
			Game.Press(KeyCode.T);
			Game.Press(KeyCode.Y);
			float[][] written = s.parse.content.Select(Row).ToArray();
			string[] bike = File.ReadAllLines(LevelsData + "ToolsTest_MTB.data"), cam = File.ReadAllLines(LevelsData + "ToolsTestCam.data");
			Assert.Equal(3000, bike.Length);
			Assert.All(bike, l => Assert.EndsWith(" !", l));
			// Each bike line splits into 17 tokens, one more than the 16 values in Row.
			Assert.Equal(17, bike[0].Split(' ').Length);
			Assert.Equal(7, cam[0].Split(' ').Length);

			// read and readCamData bring back what was written, on a device of either culture.
			foreach (CultureInfo c in new[] { CultureInfo.InvariantCulture, comma })
			{
				CultureInfo.CurrentCulture = c;
				// Both readers are started as coroutines in the same call, and two frames are
				// allowed for them to finish.
				EngineHost.Run(() => { s.parse.StartCoroutine(s.parse.read()); s.parse.StartCoroutine(s.parse.readCamData()); });
				EngineHost.Frames(2);
				Assert.Equal(written, s.parse.result.Select(Row));
				Assert.Equal(new Vector3(4, 5, 6), s.parse.resultCam[0].pos);
			}
		}
		finally { CultureInfo.CurrentCulture = culture; Clean(); }
	}

	// The hand-set tool switched on once the level's recording has loaded, with its marker prefabs.
	static HandSetData HandSet(RideScene s)
	{
		// Two frames let the recording load before the tool is added. It needs Parse's results to
		// place its markers.
		EngineHost.Frames(2);
		HandSetData hsd = s.cont.gameObject.AddComponent<HandSetData>();
		hsd.Parse = s.parse;
		hsd.prefab = new GameObject("Waypoint", typeof(HandSetWaypoints));
		hsd.prefabCam = new GameObject("CamWay", typeof(HandSetCamWay));
		// The marker prefabs go under the scene's prefab holder rather than sitting loose in the
		// scene.
		hsd.prefab.transform.SetParent(s.prefabs.transform);
		hsd.prefabCam.transform.SetParent(s.prefabs.transform);
		EngineHost.Frames(2);
		return hsd;
	}

	[Fact]
	public void J36_HandSetEditsRecording()
	{
		try
		{
			// Bike frames: a marker per frame; U takes a moved marker into the recording, Y writes it.
			RideScene s = Recorder(true);
			HandSet(s);
			float[] row6 = Row(s.parse.result[6]);
			// Markers are named by frame index, so "5" is the marker for frame 5.
			Transform marker = GameObject.Find("5").transform;
			Vector3 moved = marker.position + Vector3.up;
			Assert.NotEqual(new Vector3(), marker.position);
			Assert.Equal(s.parse.result[5].bikePos, marker.position);
			Assert.Equal(s.parse.result[5].WheelRrpm, marker.GetComponent<HandSetWaypoints>().WheelRrpm);
			// result[5] and content[5] are the same object. The marker's edits therefore reach the
			// data that Y writes.
			Assert.Same(s.parse.result[5], s.parse.content[5]);
			marker.position = moved;
			marker.GetComponent<HandSetWaypoints>().trigger = 2;
			Game.Press(KeyCode.U);
			Game.Press(KeyCode.Y);
			// Frame 5 is blanked before reading, so the asserts can only pass if the edited values
			// came back from the file.
			s.parse.result[5] = new Data();
			EngineHost.Run(() => s.parse.StartCoroutine(s.parse.read()));
			EngineHost.Frames(2);
			Assert.Equal(moved, s.parse.result[5].bikePos);
			Assert.Equal(2, s.parse.result[5].trigger);
			// Frame 6 must be unchanged, so only the edited frame was altered.
			Assert.Equal(row6, Row(s.parse.result[6]));

			// Camera frames with camSet; T writes them.
			s = Recorder(true);
			// With camSet, the same marker names belong to camera frames. The markers then carry
			// HandSetCamWay instead.
			s.parse.camSet = true;
			HandSet(s);
			marker = GameObject.Find("5").transform;
			Assert.NotNull(marker.GetComponent<HandSetCamWay>());
			Assert.Equal(s.parse.resultCam[5].pos, marker.position);
			marker.position = new Vector3(7, 8, 9);
			Game.Press(KeyCode.U);
			Game.Press(KeyCode.T);
			s.parse.resultCam[5] = new DataCam();
			EngineHost.Run(() => s.parse.StartCoroutine(s.parse.readCamData()));
			EngineHost.Frames(2);
			Assert.Equal(new Vector3(7, 8, 9), s.parse.resultCam[5].pos);
		}
		finally { Clean(); }
	}
}
