// J28-J33: a level ridden from its recording, air tricks and spins, scoring and results, crash,
// restart and second chance, pause and back to the menu, the level tutorial.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RideTests
{
	static float Off(Vector3 a, Vector3 b) { return (a - b).magnitude; }

	// A registered player come from the menu, which has set the rank (UILevel).
	static void FromMenu()
	{
		Game.Registered();
		Player.UpdatePlayerRaiting();
	}

	[Fact]
	public void J28_RideLevelFromRecording()
	{
		FromMenu();
		// Each level scene by its index reads its own recording and puts the bike and camera at its start.
		string[] names = { "City", "Crane", "Port", "Port_2" }, files = { "NY_city", "Crane", "Port", "Port2" };
		float[] startX = { 5, 10, 20, 30 };
		for (int i = 0; i < 4; i++)
		{
			RideScene l = RideScene.Build(i + 2);
			EngineHost.Frames(6);
			Assert.Equal(names[i], Application.loadedLevelName);
			Assert.Equal(files[i] + "_MTB", l.parse.NameBase);
			Assert.Equal(i + 3, l.cont.currentLevel);
			Assert.Equal(new Vector3(startX[i], 0, 0), l.cont.rbody.position);
			Assert.Equal(new Vector3(startX[i], 2, -5), l.cont.camView.position);
			Assert.True(l.cont.camView.gameObject.activeSelf);
		}

		RideScene s = RideScene.Build(2);
		ControllerStates cont = s.cont;
		EngineHost.Frames(6);
		// No key starts the ride before the energy offer is answered.
		Input.keysDown.Add(KeyCode.Space);
		EngineHost.Frame();
		Assert.False(cont.START);
		EngineHost.Run(s.buyEnergy.NotBuy);
		Input.keysDown.Add(KeyCode.Space);
		EngineHost.Frame();
		Assert.True(cont.START);
		EngineHost.Frames(60);
		Assert.False(s.buyEnergy);	// the closed offer removes itself

		// Frames advance and the bike and camera follow the recording, over the jump too.
		s.Ride(() => cont.currentFrame >= 150, 200);
		Assert.False(cont.FGround || cont.RGround);
		Assert.True(Off(cont.rbody.position, s.parse.result[150].bikePos) < 1);
		Assert.True(Off(cont.camView.position, s.parse.resultCam[150].pos) < 1);
		Assert.True(cont.rbody.position.y > 3);
		Assert.NotEqual(0, cont.rbody.Find("WheelRMesh").localEulerAngles.z);	// RigidbodyBike turns the wheels

		// ChangeView switches to the rider's view and remembers it.
		EngineHost.Run(cont.ChangeView);
		Assert.True(cont.camObj.activeSelf && !cont.camView.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("FirstView"));

		// The end trigger (3) stops the ride and opens the results.
		Assert.True(s.Ride(() => cont.trigger == 3, 300));
		EngineHost.Frames(5);
		int end = cont.currentFrame;
		EngineHost.Frames(20);
		Assert.False(cont.START);
		Assert.Equal(end, cont.currentFrame);
		Assert.True(cont.endLevelRect.activeSelf);
	}

	[Fact]
	public void J29_AirTricksAndSpins()
	{
		FromMenu();
		RideScene s = RideScene.Build(2).StartRide();
		ControllerStates cont = s.cont;
		Trick tr = s.trick;
		s.Ride(() => cont.currentFrame >= 101, 200);
		Assert.True(tr.firstJump);	// TriggerJump's jump

		// A spin key at the take-off sets the backflip.
		s.Hold(KeyCode.G, 2);
		Assert.Equal(10, cont.num_spin);

		// The barspin key: num_trick 2, Trick plays it through the barspin block, and its energy is paid.
		s.Hold(KeyCode.Alpha4, 2);
		Assert.Equal(2, cont.num_trick);
		Assert.Equal(5, tr.trick);
		s.Ride(() => tr.IK2.solvers.rightHand.target == tr.barspin.ad[0], 20);
		Assert.Equal(tr.barspin.ad[0], tr.IK2.solvers.rightHand.target);
		s.Ride(() => tr.trick == 0, 60);
		Assert.InRange(s.energy.difEnergy, 89.9f, 90.1f);

		// The tailwhip by the left stick (one-stick controls): paid as it starts.
		s.Ride(() => tr.CompleteTrick(0.9f), 30);
		Input.touches = new[] { new Touch { position = new Vector2(50, 100), phase = TouchPhase.Began } };
		s.Ride(() => cont.num_trick != 0, 3);
		Input.touches = new Touch[0];
		Assert.Equal(4, cont.num_trick);
		s.Ride(() => tr.trick == 6, 3);
		EngineHost.Frame();
		Assert.InRange(s.energy.difEnergy, 79.9f, 80.3f);

		// Landed clean, a manual key on the ground lifts the front wheel; let go, it comes down.
		s.Ride(() => cont.FGround && cont.RGround, 60);
		EngineHost.Frames(20);
		Assert.False(s.dead.death);
		Input.keys.Add(KeyCode.X);
		s.Ride(() => cont.manualState == 2, 60);
		Assert.Equal(2, cont.manualState);
		Assert.False(cont.FGround);
		Assert.True(cont.RGround);
		Input.keys.Remove(KeyCode.X);
		s.Ride(() => cont.manualState == 0, 100);
		Assert.Equal(0, cont.manualState);
	}

	[Fact]
	public void Steering_TraceAcrossNorth_HoldsAtSpeed_TiltBackLatches()
	{
		FromMenu();
		// The physical ride on the wheel colliders, with the trace steering and the lean control.
		RideScene s = RideScene.Build(2);
		ControllerStates cont = s.cont;
		cont.Wrap = false;
		cont.bike[1].WheelF.isGrounded = cont.bike[1].WheelR.isGrounded = true;
		TraceManager trace = cont.gameObject.AddComponent<TraceManager>();
		kontruklon tilt = cont.bike[1].rbody.gameObject.AddComponent<kontruklon>();
		EngineHost.Frame();
		// At speed 25 the drift mode holds the steer where it is.
		cont.rbody.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 25);
		trace.traceState = 2;
		for (int i = 0; i < 50; i++) EngineHost.Run(trace.Traektory);
		Assert.Equal(0, cont.WheelF.steerAngle);
		// Heading 350 (-10) toward 20: the steer turns right, toward the trace.
		trace.traceState = 1;
		trace.traceAngle = 20;
		cont.rbody.rotation = Quaternion.Euler(0, 350, 0);
		EngineHost.Run(trace.Traektory);
		Assert.Equal(2, cont.WheelF.steerAngle);

		// In the air on level 2 after the first jump, the heading turns back to the line's and the
		// lean control lets go once it is there, coming from above.
		trace.traceState = 0;
		cont.WheelF.isGrounded = cont.WheelR.isGrounded = false;
		cont.currentLevel = cont.currentLine = 2;
		s.trick.firstJump = true;
		cont.rbody.rotation = Quaternion.Euler(0, 250, 0);
		s.Ride(() => tilt.end, 30);
		Assert.True(tilt.end);
		Assert.Equal(239, cont.rbody.eulerAngles.y, 0);
	}

	[Fact]
	public void Tricks_SpinCappedBySkill_BarsTurnFully_NoseManualLiftsAgain()
	{
		FromMenu();
		RideScene s = RideScene.Build(2).StartRide();
		ControllerStates cont = s.cont;
		Trick tr = s.trick;
		ManualBalance nose = cont.GetComponent<ManualBalance>();
		// A nose manual lifts the front to its balance; let go and pressed again, it lifts again.
		Input.keys.Add(KeyCode.Z);
		Assert.True(s.Ride(() => nose.speed == 11, 60));
		Input.keys.Remove(KeyCode.Z);
		s.Ride(() => false, 20);
		Assert.Equal(0, cont.noseManualState);
		s.Hold(KeyCode.Z, 5);
		Assert.InRange(nose.speed, 0.1f, 10);

		// A 720 spin faster than a skill of 4 allows is capped, and landing it is a crash.
		s.Ride(() => cont.currentFrame >= 101, 200);
		cont.skill.threesixty = 4;
		cont.R.JoystickPosition = new Vector2(0.7f, -0.7f);
		EngineHost.Frame();
		cont.R.JoystickPosition = Vector2.zero;
		Assert.Equal(120, cont.num_spin);
		Assert.True(cont.spinDeath);

		// The X-up, let go at once, turns the bars the whole way (toward -160) and back before it
		// ends; so does the X-down with the other stance.
		float Turned()
		{
			float most = 0;
			s.Ride(() => { most = System.Math.Min(most, Mathf.DeltaAngle(0, tr.fork.localEulerAngles.z)); return tr.trick == 0; }, 30);
			return most;
		}
		s.Hold(KeyCode.Alpha1, 2);
		Assert.InRange(Turned(), -160, -150);
		cont.standLeg = 2;
		tr.trick = 101;
		Assert.InRange(Turned(), -160, -150);
	}

	// A ride with a landed barspin and tailwhip line that meets a mission (100 points in the ride);
	// inAir runs as the tailwhip starts, air is the score just before the landing.
	static RideScene LandedLine(out float air, System.Action<RideScene> inAir = null)
	{
		RideScene s = RideScene.Build(2).StartRide();
		s.mission.curMission[0].typeMission = 2;
		s.mission.curMission[0].scoreOnLevel = 100;
		s.mission.completedMission[0] = false;
		s.Ride(() => s.cont.currentFrame >= 101, 200);
		s.Hold(KeyCode.Alpha4, 2);
		s.Ride(() => s.trick.trick == 0 && s.trick.CompleteTrick(0.9f), 60);
		s.Hold(KeyCode.Alpha5, 2);
		inAir?.Invoke(s);
		float last = 0;
		s.Ride(() => { if (!s.cont.RGround) last = s.score.curScore; return s.cont.RGround; }, 80);
		air = last;
		return s;
	}

	[Fact]
	public void J30_ScoringAndResults()
	{
		FromMenu();
		Player.changeCompletedMission(3);	// missions done before: the next rank is due
		int cash = Player.cash, gold = Player.gold;
		// Points grow while a trick is held; the barspin and the tailwhip make a combo of two.
		RideScene s = LandedLine(out float air, r =>
		{
			float held = r.score.curScore;
			r.Ride(() => false, 5);
			Assert.True(r.score.curScore > held);
			Assert.Equal("x1.2", r.score.comboText.text);
			Assert.Equal("Barspin + Tailwhip", r.score.text.text);
		});
		Score score = s.score;

		// Landing ends the line: its points times the combo.
		Assert.False(s.dead.death);
		Assert.Equal(air * 1.2f, score.curScore, 1);
		Assert.Equal(score.curScore, score.line[0], 3);
		Assert.Equal("Barspin + Tailwhip", score.lineName[0]);
		Assert.Equal(score.line[0], score.bestScore);
		Assert.Equal(Mathf.RoundToInt(score.curScore).ToString(), score.scre.text);

		// Level end: the best of the level is stored and shown as a new record, and the results pay a
		// twentieth of the score and the rank-up bonus.
		s.Ride(() => s.results.parent.activeSelf, 300);
		Assert.Equal((int)score.curScore, PlayerPrefs.GetInt("BestResults_0"));
		Assert.True(score.newRecord.activeSelf);
		Assert.Equal(Mathf.RoundToInt(score.curScore).ToString(), s.results.scoreText.text);
		Assert.True(s.results.newLevel[0].activeSelf);
		Assert.Equal(500 + Mathf.RoundToInt(score.curScore) / 20 + "$", s.results.addMoney.text);
		Assert.Equal(cash + 500 + (int)(score.curScore / 20), Player.cash);
		Assert.Equal(gold + 3, Player.gold);
		Assert.Equal(2, Player.raiting);
	}

	[Fact]
	public void Spins_OtherWayRound_ScoreTheirOwnEntry()
	{
		FromMenu();
		// On leg 1 the right stick pushed left turns the 360 the other way (13), B its double (130):
		// both score countScore[3], where the 360 (12) and its double (120) score countScore[2].
		foreach (int spin in new[] { 13, 130 })
		{
			RideScene s = RideScene.Build(2).StartRide();
			s.score.countScore[3] = 2;
			s.Ride(() => s.cont.currentFrame >= 101, 200);
			if (spin == 13)
				Input.touches = new[] { new Touch { position = new Vector2(700, 100), phase = TouchPhase.Began } };
			else
				Input.keys.Add(KeyCode.B);
			s.Ride(() => false, 2);
			Input.touches = new Touch[0];
			Input.keys.Clear();
			Assert.Equal(spin, s.cont.num_spin);
			Assert.Equal(spin == 13 ? 180 : 306, s.score.curScore, 1);
		}
	}

	[Fact]
	public void J31_CrashRestartSecondChance()
	{
		FromMenu();
		int crashes = Stats.crash, games = Stats.gamePlayed;
		RideScene s = LandedLine(out _);
		ControllerStates cont = s.cont;
		Assert.True(s.score.completedOnGame[0]);
		s.Ride(() => cont.currentFrame >= 230, 100);

		// TriggerDeath kills the rider: the crash is counted, the bike loses strength, the ragdoll
		// takes its place and the second chance is offered.
		s.Enter("Death");
		EngineHost.Frame();
		Assert.Equal(crashes + 1, Stats.crash);
		Assert.InRange(Player.GetCurrentStrength(), 93, 95);
		Assert.True(cont.rbody == null);
		Assert.True(s.dead.ReplacementMan[22].gameObject.activeSelf);
		Assert.True(cont.deathRect.activeSelf);

		// The rewarded ad, watched to the end, saves the ride and reloads the level, which goes on
		// at the saved frame with its energy, tricks, score and missions.
		int frame = cont.currentFrame, energy = (int)s.energy.difEnergy;
		float score = s.score.curScore, best = s.score.bestScore;
		int[] tricks = cont.GOBTrickData;
		EngineHost.Run(s.restart.ShowAd);
		EngineHost.Frames(2);
		Assert.True(GameObject.Find("Load(Clone)") != null);
		Assert.True(s.restart == null && cont == null);
		RideScene r = RideScene.Build(2);
		EngineHost.Frames(2);
		Assert.True(r.cont.START);
		Assert.InRange(r.cont.currentFrame, frame, frame + 2);
		Assert.InRange(r.energy.difEnergy, energy, energy + 0.5f);
		Assert.Equal((int)score, r.score.curScore);
		Assert.Equal((int)best, r.score.bestScore);
		Assert.True(r.score.completedOnGame[0]);
		Assert.Equal(tricks[1..], r.cont.GOBTrickData[1..]);
		Assert.Contains(2, r.cont.GOBTrickData);
		Assert.Equal(games + 1, Stats.gamePlayed);	// the resumed ride is not a new game
		EngineHost.Frames(60);
		Assert.False(r.buyEnergy);

		// A hit on the frame and a second crash: no second chance now, the crash results count the damage.
		EngineHost.Run(() => r.cont.rbody.Find("FrameCollider").SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 6, 8) }));
		r.Enter("Death");
		EngineHost.Frames(2);
		Assert.False(r.cont.deathRect.activeSelf);
		Assert.True(r.results.crashRect.activeSelf);
		Assert.Equal(Mathf.RoundToInt(r.score.curScore).ToString(), r.results.scrDeath.text);
		Assert.Equal(10, r.damage.curDamage);

		// Restart with the bike still strong enough: the loader takes over.
		EngineHost.Run(r.restart.RestartLevel);
		EngineHost.Frame();
		Assert.True(r.restart == null && GameObject.Find("Triggers(Clone)") == null);
		Assert.True(GameObject.Find("Load(Clone)") != null);
	}

	[Fact]
	public void Crash_CountedOncePerFrame_RestartNeedsStrength()
	{
		FromMenu();
		int crashes = Stats.crash;
		// The ride the recordings are made from: the wheel colliders tell the ground. A manual into the
		// jump's trigger zone is a crash; hitting the death trigger in the same frame is the same crash.
		RideScene s = RideScene.Build(2);
		s.cont.Wrap = false;
		s.cont.bike[1].WheelF.isGrounded = s.cont.bike[1].WheelR.isGrounded = true;
		s.StartRide();
		s.Hold(KeyCode.X, 2);
		Assert.NotEqual(0, s.cont.manualState);
		s.Enter("Jump");
		s.Enter("Death");
		EngineHost.Frame();
		Assert.Equal(crashes + 1, Stats.crash);
		Assert.InRange(Player.GetCurrentStrength(), 93, 95);

		// With strength 1 left, restart goes back to the menu.
		PlayerPrefs.SetString("BIKE_2", Crypt.Encrypt("1"));
		EngineHost.Run(s.restart.RestartLevel);
		EngineHost.Frame();
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelForLoad"));
	}

	[Fact]
	public void J32_PauseAndBackToMenu()
	{
		FromMenu();
		RideScene s = RideScene.Build(2).StartRide();
		ControllerStates cont = s.cont;
		s.Ride(() => false, 20);

		// The pause stops the ride and shows the training pause panel; SwitchPause resumes it.
		EngineHost.Run(s.pause.OnApplicationPause);
		EngineHost.Frame();
		Assert.True(cont.pause);
		Assert.True(s.uiPause.gameObject.activeSelf);
		Assert.True(s.uiPause.training.activeSelf);
		Assert.False(s.uiPause.contests.activeSelf);
		int frame = cont.currentFrame;
		s.Ride(() => false, 20);
		Assert.Equal(frame, cont.currentFrame);
		EngineHost.Run(cont.SwitchPause);
		s.Ride(() => false, 20);
		Assert.False(cont.pause);
		Assert.Equal(frame + 20, cont.currentFrame);

		// Back to the menu through the loading screen.
		EngineHost.Run(cont.BackInMenu);
		EngineHost.Frame();
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelForLoad"));
		Assert.Equal(1, PlayerPrefs.GetInt("MainMenu"));

		// Escape on a phone does the same.
		PlayerPrefs.SetInt("LevelForLoad", 0);
		s = RideScene.Build(3).StartRide();
		Application.isMobilePlatform = true;
		try { s.Hold(KeyCode.Escape, 1); } finally { Application.isMobilePlatform = false; }
		EngineHost.Frame();
		Assert.Equal("splash", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("LevelForLoad"));
	}

	[Fact]
	public void J33_LevelTutorial()
	{
		FromMenu();
		PlayerPrefs.SetInt("Tutor", 1);		// a first launch: the ride tutorial, then the menu's
		RideScene s = RideScene.Build(4);
		ControllerStates cont = s.cont;
		Tutor t = s.tutor;
		EngineHost.Frame();
		Assert.True(t.rectTutor[0].activeSelf);
		Assert.False(cont.L.gameObject.activeSelf || cont.R.gameObject.activeSelf || s.buyEnergy.gameObject.activeSelf);

		void Touch(TouchPhase phase)
		{
			Input.touches = new[] { new Touch { position = new Vector2(400, 400), phase = phase } };
			EngineHost.Frame();
			Input.touches = new Touch[0];
		}
		// A touch starts the ride; the first jump stops it in the air for the sticks and a trick.
		Touch(TouchPhase.Began);
		Assert.True(cont.START);
		Assert.True(s.Ride(() => t.curRect == 1, 500));
		EngineHost.Frame();
		int frame = cont.currentFrame;
		Touch(TouchPhase.Began);
		Touch(TouchPhase.Began);
		Assert.Equal(3, t.curRect);
		Assert.Equal(frame, cont.currentFrame);
		Assert.True(cont.L.gameObject.activeSelf);
		s.Hold(KeyCode.Alpha7, 2);	// the tuck no hander goes on with the ride
		Assert.False(t.rectTutor[3].activeSelf);
		Assert.True(s.Ride(() => t.curRect == 4, 200));
		Assert.False(s.dead.death);

		// At the second jump's trigger: the 360 spin.
		Touch(TouchPhase.Ended);
		Assert.Equal(5, t.curRect);
		s.Hold(KeyCode.F, 2);
		Assert.Equal(12, cont.num_spin);
		Assert.True(s.Ride(() => t.curRect == 6, 300));
		for (int i = 6; i < 10; i++) Touch(TouchPhase.Ended);
		Assert.Equal(10, t.curRect);

		// The last step ends in a crash and goes back to the menu, which has its own tutorial next.
		Assert.True(s.Ride(() => Application.loadedLevelName == "splash", 300));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelForLoad"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tutor"));

		// After the menu's tutorial (Tutor 2) the next ride shows the pause step once.
		PlayerPrefs.SetInt("Tutor", 2);
		s = RideScene.Build(2);
		EngineHost.Frames(2);
		Assert.Equal(11, s.tutor.curRect);
		Assert.Equal(0, PlayerPrefs.GetInt("Tutor"));
		Touch(TouchPhase.Ended);
		Assert.Equal(12, s.tutor.curRect);
		EngineHost.Run(s.cont.SwitchPause);
		EngineHost.Frame();
		Assert.Equal(13, s.tutor.curRect);
	}

	[Fact]
	public void Energy_BuyRaisesCap_LowEnergyRefusesTricks()
	{
		FromMenu();
		Player.buyItemByGold(Player.gold - 4);
		int cash = Player.cash;
		RideScene s = RideScene.Build(2);
		EngineHost.Frames(6);
		// Too little gold buys nothing and the ride waits; cash buys the double energy.
		EngineHost.Run(() => s.buyEnergy.Buy(1));
		Input.keysDown.Add(KeyCode.Space);
		EngineHost.Frame();
		Assert.False(s.cont.START);
		Assert.Equal(4, Player.gold);
		EngineHost.Run(() => s.buyEnergy.Buy(0));
		Assert.Equal(cash - 1000, Player.cash);
		Assert.Equal(200, s.energy.startEnergy);
		Assert.Equal(200, s.energy.difEnergy);
		Input.keysDown.Add(KeyCode.Space);
		EngineHost.Frame();
		Assert.True(s.cont.START);

		// With the energy spent, a trick or a spin is refused and the low energy shows.
		s.Ride(() => s.cont.currentFrame >= 101, 200);
		s.energy.difEnergy = 5;
		s.Hold(KeyCode.G, 2);
		s.Hold(KeyCode.Alpha4, 2);
		Assert.Equal(0, s.cont.num_spin);
		Assert.Equal(0, s.trick.trick);
		Assert.True(s.energy.low);
		Assert.True(s.energy.imageRed.gameObject.activeSelf);
	}

	[Fact]
	public void Pause_OnlyWhileRiding_ContestPanel_EscapeOnDesktopReloads()
	{
		FromMenu();
		RideScene s = RideScene.Build(2);
		EngineHost.Frames(6);
		EngineHost.Run(s.pause.OnApplicationPause);
		Assert.False(s.cont.pause);
		PlayerPrefs.SetInt("ContestID", 1);
		s.StartRide();
		EngineHost.Run(s.pause.OnApplicationPause);
		EngineHost.Frame();
		Assert.True(s.uiPause.contests.activeSelf);
		Assert.False(s.uiPause.training.activeSelf);
		PlayerPrefs.DeleteKey("ContestID");
		EngineHost.Run(s.cont.SwitchPause);
		s.Hold(KeyCode.Escape, 1);
		EngineHost.Frame();
		Assert.Equal("City", Application.loadedLevelName);
		Assert.True(s.cont == null);
	}

	[Fact]
	public void LandingInTrick_Crashes_ChanceTimesOut_WorseRideKeepsRecord()
	{
		FromMenu();
		PlayerPrefs.SetInt("BestResults_0", 50);
		int crashes = Stats.crash;
		RideScene s = RideScene.Build(2).StartRide();
		s.Ride(() => s.results.parent.activeSelf, 400);
		Assert.Equal(50, PlayerPrefs.GetInt("BestResults_0"));
		Assert.False(s.score.newRecord.activeSelf);
		Assert.Equal("0$", s.results.addMoney.text);

		// A tailwhip still held on landing is a crash, and its line is not landed.
		s = RideScene.Build(2).StartRide();
		s.Ride(() => s.cont.currentFrame >= 101, 200);
		Input.keys.Add(KeyCode.Alpha5);
		s.Ride(() => s.cont.RGround, 120);
		Input.keys.Remove(KeyCode.Alpha5);
		EngineHost.Frame();
		Assert.True(s.dead.death);
		Assert.Equal(crashes + 1, Stats.crash);
		Assert.Null(s.score.line);
		Assert.Equal(0, s.score.bestScore);
		// The second chance not taken within its ten seconds gives way to the crash results.
		Assert.True(s.cont.deathRect.activeSelf);
		Assert.True(s.Ride(() => s.results.crashRect.activeSelf, 520));
		Assert.False(s.cont.deathRect.GetComponent<UISecondChanseTrain>());

		// The crash panel's label counts up to its total in about a second, a small total too.
		Text count = Game.Add<Text>("CrashCount", s.results.crashRect.transform);
		count.text = "20";
		count.gameObject.AddComponent<UICrash>().scr = count;
		EngineHost.Frames(60);
		Assert.Equal("20", count.text);
	}
}
