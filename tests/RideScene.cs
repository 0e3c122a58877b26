// A level scene (2 City, 3 Crane, 4 Port, 5 Port_2) as the host builds it, for the riding tests:
// `RideScene.Build(level)` loads the scene by its index, then creates what the scene holds with its
// Inspector fields: "Level" with Restart, its child "GUI" (tag GUI) with ControllerStates, Score,
// Damage, SkillOnGame, MissionOnLevel, Energy, parse (3000-entry arrays), ManualBalance and the panels
// (DoubleEnergy, pause, results `UIResults`, death, Tutor); the seven bikes (the one PlayerPrefs "Bike"
// chooses is whole: wheels, Dead, RigidbodyBike, Trick with its BipedIK and Target_trick blocks and
// targets; the others are bare, as ChangeBike destroys them before they are switched on); the
// camera, the audio, "Ads"; and the prefabs under an inactive "Prefabs": the level's triggers
// (TriggerJump, TriggerEnd, TriggerDeath) that Restart instantiates, and the loading overlay.
// Ride() runs frames and delivers the trigger messages where the recording shows its colliders.
using System;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.UI;

public class RideScene
{
	public ControllerStates cont;
	public Score score;
	public Damage damage;
	public parse parse;
	public Energy energy;
	public MissionOnLevel mission;
	public Restart restart;
	public Trick trick;
	public Dead dead;
	public DoubleEnergy buyEnergy;
	public PauseGame pause;
	public UIPause uiPause;
	public Tutor tutor;
	public UIResults results;
	public UnityAds ads;
	public Collider bikeBody;
	public GameObject prefabs;

	static T Add<T>(string name, Transform parent, bool active = true) where T : Component
	{
		return Game.Object(name, parent, active).AddComponent<T>();
	}

	static Transform[] Points(string name, Transform parent, int n)
	{
		var t = new Transform[n];
		for (int i = 0; i < n; i++) t[i] = Game.Object(name + i, parent).transform;
		return t;
	}

	static Target_trick Target(string name, Transform parent, float speed = 100)
	{
		Transform[] p = Points(name + ".", parent, 15);
		return new Target_trick { speed = speed, energy = 10, R_hand = p[0], L_hand = p[1], R_leg = p[2], L_leg = p[3], head = p[4], spine = p[5], pelvis = p[6], ad = p[7..] };
	}

	static Bike WholeBike(GameObject root, RideScene s)
	{
		Transform t = root.transform;
		root.AddComponent<Rigidbody>();
		s.bikeBody = root.AddComponent<BoxCollider>();
		Add<TriggerDamage>("FrameCollider", t);
		var b = new Bike { rbody = t, steer = 0, WheelF = Add<WheelCollider>("WheelF", t), WheelR = Add<WheelCollider>("WheelR", t), camObj = Game.Object("FirstViewCamera", t, false) };
		Transform rider = Game.Object("Rider", t).transform;
		Trick tr = b.tr = s.trick = rider.gameObject.AddComponent<Trick>();
		tr.IK2 = rider.gameObject.AddComponent<BipedIK>();
		tr.trick_model = Game.Object("TrickModel", t).transform;
		tr.motowhip = Game.Object("Motowhip", tr.trick_model).transform;
		tr.twaxis = Game.Object("TwAxis", tr.trick_model).transform;
		tr.fork = Game.Object("Fork", tr.twaxis).transform;
		tr.crank = Points("Crank", tr.trick_model, 3);
		tr.axisRR = Points("AxisRR", tr.trick_model, 3);
		foreach (var f in typeof(Trick).GetFields())
			if (f.FieldType == typeof(Target_trick))
				f.SetValue(tr, Target(f.Name, rider));
		tr.tailwhip.speed = tr.tailwhipSpeed / 3;	// the values NullB sets back after each trick
		tr.opotailwhip.speed = tr.opotailwhipSpeed / 3;
		var rb = root.AddComponent<RigidbodyBike>();
		rb.WFmesh = Game.Object("WheelFMesh", t).transform;
		rb.WRmesh = Game.Object("WheelRMesh", t).transform;
		rb.fork = tr.fork;
		Dead d = b.dead = s.dead = root.AddComponent<Dead>();
		d.bike = Points("BikePart", t, 5);
		d.man = Points("ManPart", rider, 23);
		Transform ragdoll = Game.Object("Ragdoll").transform;
		d.ReplacementMan = Points("RagdollMan", ragdoll, 24);
		d.ReplacementBike = Points("RagdollBike", ragdoll, 6);
		foreach (Transform r in ragdoll) { r.gameObject.AddComponent<Rigidbody>(); r.gameObject.SetActive(false); }
		return b;
	}

	public static RideScene Build(int level)
	{
		Application.LoadLevel(level);
		PlayerPrefs.SetInt("CurrentLevel", level - 2);	// as the menu left it when it loaded the level
		var s = new RideScene();
		Transform prefabs = (s.prefabs = Game.Object("Prefabs", null, false)).transform;
		Transform triggers = Game.Object("Triggers", prefabs).transform;
		Add<TriggerJump>("Jump", triggers).lookAt = new Transform[0];
		Add<TriggerEnd>("End", triggers);
		Add<TriggerDeath>("Death", triggers);

		Transform lvl = Game.Object("Level").transform;
		GameObject gui = Game.Object("GUI", lvl);
		gui.tag = "GUI";
		Transform g = gui.transform;
		var cont = s.cont = gui.AddComponent<ControllerStates>();
		cont.Wrap = true;
		cont.typeControl = 1;
		cont.lookAt = new Transform[3];
		cont.GOBTrickData = new int[3000];
		cont.GOBJPosData = new int[3000];
		cont.GOBText = Add<Text>("GOBText", g);
		cont.R = Add<JoystickJAVA>("R", g);
		cont.R.transform.position = new Vector3(800, 100, 0);
		cont.L = Add<JoystickJAVA>("L", g);
		cont.L.transform.position = new Vector3(150, 100, 0);
		cont.loadRect = Game.Object("Loading", g);
		cont.camView = Game.Object("Camera", null, false).transform;
		var audio = Game.Object("Audio");
		cont.audiocont = audio.AddComponent<AudioControl>();
		cont.audiocont.backgroundSource = Add<AudioSource>("Background", audio.transform);
		cont.audiocont.bikeSource = Add<AudioSource>("BikeSound", audio.transform);
		cont.audiocont.bgClips = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
		cont.audiocont.bikeClips = cont.audiocont.bgClips;
		var audioDead = audio.AddComponent<AudioDead>();
		audioDead.source = cont.audiocont.bikeSource;
		audioDead.tracks = new[] { new AudioClip() };

		cont.bike = new Bike[7];
		int chosen = PlayerPrefs.GetInt("Bike");
		for (int i = 0; i < 7; i++)
		{
			GameObject root = Game.Object("Bike" + (i + 1), null, false);
			cont.bike[i] = i + 1 == chosen ? WholeBike(root, s) : new Bike { rbody = root.transform };
		}

		var parse = s.parse = gui.AddComponent<parse>();
		parse.cont = cont;
		parse.content = new Data[3000]; parse.result = new Data[3000];
		parse.contentCam = new DataCam[3000]; parse.resultCam = new DataCam[3000];
		for (int i = 0; i < 3000; i++)
		{
			parse.content[i] = new Data(); parse.result[i] = new Data();
			parse.contentCam[i] = new DataCam(); parse.resultCam[i] = new DataCam();
		}
		cont.Parse = parse;

		var score = s.score = gui.AddComponent<Score>();
		score.cont = cont;
		score.text = Add<Text>("TrickName", g);
		score.scre = Add<Text>("Score", g);
		score.comboText = Add<Text>("Combo", g);
		score.trick = new int[20];
		score.countScore = new float[23];
		for (int i = 0; i < 23; i++) score.countScore[i] = 1;
		score.newRecord = Game.Object("NewRecord", g, false);
		score.GOBChance = Game.Object("GOBChance", g, false);
		var gobChance = score.GOBChance.AddComponent<UISeconChanseGOB>();
		gobChance.img = Add<Image>("Timer", score.GOBChance.transform);
		gobChance.cont = cont;
		score.ui = Add<UICompletedMission>("CompletedMission", g);
		score.ui.open = Add<AnimManager>("Open", g);
		score.ui.close = Add<AnimManager>("Close", g);
		score.ui.open.anim = score.ui.close.anim = new AnimUI[0];

		var mission = s.mission = score.mission = gui.AddComponent<MissionOnLevel>();
		mission.text = new Text[4];
		mission.completedMission = new bool[4];
		mission.curMission = new trickOnMission[4];
		for (int i = 0; i < 4; i++)
		{
			mission.text[i] = Add<Text>("Mission" + i, g);
			mission.curMission[i] = new trickOnMission { trick = new int[10], additionalTrick = "" };
		}

		s.damage = gui.AddComponent<Damage>();
		s.damage.collisionsVelocity = new float[4];
		cont.skill = gui.AddComponent<SkillOnGame>();
		cont.skill.sc = score;
		gui.AddComponent<ManualBalance>().cont = cont;

		var e = s.energy = cont.E = gui.AddComponent<Energy>();
		e.cont = cont;
		e.image = Add<Image>("Energy", g);
		e.imageRed = Add<Image>("EnergyRed", g, false);

		var buy = s.buyEnergy = Add<DoubleEnergy>("BuyEnergy", g);
		buy.cont = cont;
		buy.curCash = Add<Text>("Cash", buy.transform);
		buy.curGold = Add<Text>("Gold", buy.transform);
		buy.close = buy.gameObject.AddComponent<AnimUI>();
		buy.close.objectAnimation = new GameObject("BuyEnergyRect", typeof(RectTransform)).transform as RectTransform;
		buy.close.objectAnimation.SetParent(buy.transform);
		buy.close.endPosition = new Vector2(0, 500);
		buy.close.speed = 100;
		buy.energytics = new[] { new obj { value = 100, typeBuy = 0, cost = 1000 }, new obj { value = 200, typeBuy = 1, cost = 5 } };

		cont.endLevelRect = Game.Object("EndLevel", g, false);
		var res = s.results = cont.endLevelRect.AddComponent<UIResults>();
		Transform end = res.transform;
		res.crashRect = Game.Object("Crash", end, false);
		res.crashRectNoRepair = Game.Object("CrashNoRepair", end, false);
		res.scrDeath = Add<Text>("CrashScore", end);
		res.scrDeathNoRepair = Add<Text>("CrashScoreNoRepair", end);
		res.parent = Game.Object("Results", end, false);
		res.newLevel = new[] { Game.Object("NewRank", end, false), Game.Object("Rank", end) };
		res.scoreText = Add<Text>("ScoreText", end);
		res.bestScore = Add<Text>("BestScore", end);
		res.addMoney = Add<Text>("AddMoney", end);
		res.reklamaDouble = Game.Object("AdDouble", end, false);
		res.reklamaDoubleAddCash = Add<Text>("AdDoubleCash", end);
		res.reklamaAddCash = Game.Object("AdAddCash", end, false);
		cont.endContestRect = Game.Object("EndContest", g, false);
		cont.deathRect = Game.Object("SecondChance", g, false);
		var chance = cont.deathRect.AddComponent<UISecondChanseTrain>();
		chance.img = Add<Image>("Timer", cont.deathRect.transform);
		chance.cont = cont;

		var ads = Game.Object("Ads");
		s.ads = ads.AddComponent<UnityAds>();
		s.ads.manager = ads.AddComponent<AdsManager>();
		var restart = s.restart = lvl.gameObject.AddComponent<Restart>();
		restart.cont = cont;
		restart.dmg = s.damage;
		restart.ad = s.ads;
		restart.prefabLoad = Game.Object("Load", prefabs);
		GameObject trig = triggers.gameObject;
		restart.prefabTrigger = new[] { trig, trig, trig, trig, trig, trig };

		var pauseRect = Game.Object("Pause", g, false);
		s.pause = Add<PauseGame>("PauseButton", g);
		s.pause.cont = cont;
		s.pause.pauseObjects = new[] { pauseRect, Game.Object("Dark", g, false), Game.Object("PauseButtonImage", g) };
		var ui = s.uiPause = pauseRect.AddComponent<UIPause>();
		ui.contests = Game.Object("ContestPause", pauseRect.transform, false);
		ui.training = Game.Object("TrainingPause", pauseRect.transform, false);
		ui.script = mission;
		ui.procent = Add<Text>("Procent", pauseRect.transform);
		ui.progress = Add<Image>("Progress", pauseRect.transform);
		ui.countCompletedMission = Add<Text>("CountMission", pauseRect.transform);

		var tutor = s.tutor = Add<Tutor>("Tutor", g);
		tutor.deleteObject = new[] { Game.Object("HUD", g) };
		tutor.rectTutor = new GameObject[16];
		for (int i = 0; i < 16; i++) tutor.rectTutor[i] = Game.Object("TutorRect" + i, tutor.transform, false);
		tutor.energy = e.image.gameObject;
		tutor.buyEnergy = buy.gameObject;
		tutor.restart = restart;
		tutor.typeJoy = Game.Object("TypeJoy", g);
		return s;
	}

	// The first frames (the recording's start pose, the camera), the energy offer declined
	// (DoubleEnergy.NotBuy) and a key: the ride is on.
	public RideScene StartRide()
	{
		EngineHost.Frames(6);
		EngineHost.Run(buyEnergy.NotBuy);
		Input.keysDown.Add(KeyCode.Space);
		EngineHost.Frame();
		return this;
	}

	// Holds a key for some frames of the ride.
	public void Hold(KeyCode key, int frames)
	{
		Input.keys.Add(key);
		Ride(() => false, frames);
		Input.keys.Remove(key);
	}

	// The live copy of the level's triggers that Restart instantiated.
	public GameObject Trigger(string name)
	{
		return GameObject.Find("Triggers(Clone)").transform.Find(name).gameObject;
	}

	// The bike enters the trigger: the physics message a collider sends.
	public void Enter(string trigger)
	{
		EngineHost.Run(() => Trigger(trigger).SendMessage("OnTriggerEnter", bikeBody));
	}

	// Runs frames until the condition holds, delivering TriggerJump where the recording enters a
	// jump's trigger zone (its trigger column turns 1) and TriggerEnd where it enters the end (3).
	public bool Ride(Func<bool> until, int maxFrames)
	{
		int last = parse.result[cont.currentFrame].trigger;
		return EngineHost.RunUntil(() =>
		{
			int now = parse.result[cont.currentFrame].trigger;
			if (now != last && now == 1) Enter("Jump");
			if (now != last && now == 3) Enter("End");
			last = now;
			return until();
		}, maxFrames);
	}
}
