/*
 * Plays a rider along a prerecorded path and layers player tricks on top of it. A fractional frame
 * counter advances with time. Each frame's entries in Parse.result and Parse.resultCam supply the
 * bike position, rotation, wheel contact, fork angle, velocity and camera pose, which are blended
 * in by interpolation. Update fixes the order of work each frame: start gate, frame advance,
 * ground contact, then tricks and spins in the air, or manuals, steering and landing checks on the
 * ground. The chosen trick and stick pose are stored per frame in GOBTrickData and GOBJPosData; in
 * repeat mode FixedUpdate and spin read them back instead of input.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Object = System.Object;
using Array = System.Array;

[System.Serializable]
public class ControllerStates    : MonoBehaviour 
{	
	/// <summary>
	/// Gates frame advance in FixUpd. It is set by the first key press once ContinueRide has run,
	/// by Start on a reset, or by unpausing, and cleared by pausing or by EndLevel.
	/// </summary>
	public bool START;
	public bool pause;
	public bool ScreenShots;
	/// <summary>
	/// When true, EnableData places the bike from the recorded path instead of Update reading the
	/// wheel colliders; it also changes how EndLevel and Ride behave.
	/// </summary>
	public bool Wrap;
	private bool _firstView;
	/// <summary>
	/// Index into Parse.result, Parse.resultCam and both GOB arrays; FixUpd keeps it at the rounded
	/// value of FixedFrame.
	/// </summary>
	public int currentFrame;
	/// <summary>
	/// Fractional frame accumulator: 50 units per second while playing, plus delayAir per second
	/// while both wheels are off the ground.
	/// </summary>
	public float FixedFrame;
	/// <summary>
	/// FixUpd stops advancing frames here; CheckLevel in Start replaces the 1000 before play.
	/// </summary>
	private int _limitFrame = 1000;
	public int currentLevel;
	public int currentLine;
	/// <summary>
	/// One-based index into bike: the value 1 selects bike[0].
	/// </summary>
	public int currentBike;
	/// <summary>
	/// Only the value 1 enables the horizontal spin checks in spin.
	/// </summary>
	public int standLeg;
	public Bike[] bike;
	public Transform camView;
	public GameObject camObj;
	public WheelCollider WheelF; 	//This is yours wheel. Wheel front
	public WheelCollider WheelR; 	//This is yours wheel. Wheel rear
	public Transform rbody; 		//Bike
	public Dead dead;
	public Trick tr;
	public parse Parse;
	public SkillOnGame skill;
	public Energy E;
	public GameObject endLevelRect;
	public GameObject endContestRect;
	public GameObject deathRect;
	[HideInInspector]
	public float steer;				//Steer angle default 
	public float speed_trace;
	public JoystickJAVA R ;
	public JoystickJAVA L ;
	/// <summary>
	/// Chooses which of two single-stick trick mappings tricks accepts when GameControllers is 1.
	/// </summary>
	public int typeControl = 1 ;

	[HideInInspector]
	public Vector3 velocity;
	public int ride;
	[Space(10)]
	[Header("States")]
	public float amplitude;
	/// <summary>
	/// Extra frames per second of playback while airborne; spin scales spin speeds by the matching
	/// ratio (50 + delayAir) / 50.
	/// </summary>
	public float delayAir;
	public bool FGround;
	public bool RGround;
	/// <summary>
	/// Set to 1 by CheckManual; while nonzero, EnableData reports the front wheel off the ground
	/// and stops blending the bike rotation.
	/// </summary>
	public int manualState;
	/// <summary>
	/// Set to 1 by CheckManual; while nonzero, EnableData reports the rear wheel off the ground and
	/// stops blending the bike rotation.
	/// </summary>
	public int noseManualState;
	public int triggerRail;
	public int jPositionTrick;
	/// <summary>
	/// Code of the held air trick, 0 for none; Update sets dead.death if a wheel touches down while
	/// it is nonzero.
	/// </summary>
	public int num_trick;
	public int num_spin;
	/// <summary>
	/// Event code as this class reads it: 1 opens the spin window, 2 turns on speed control in
	/// Ride, 3 ends the level, and above 9 selects normal steering under Wrap.
	/// </summary>
	public int trigger;
	public float speed;
	
	[Space(10)]
	[Header("Jump parametrs")]
	public float transfer_angle;
	public float distance_jump;
	public float angle_landing;
	public Transform[] lookAt;
	public int angle_front;
	public int angle_back;
	public float angle_spin_h;
	public float speed_spin_h;
	public float angle_spin_v;
	public float speed_spin_v;
	public float speedLookJump = 0.3f;
	private bool firstFrameManual;
	/// <summary>
	/// Time of the last air frame with no trick input; tricks grants a trick only once Time.time
	/// exceeds it by more than _delay.
	/// </summary>
	private float _difTime ;
	private int _delay;
	
	[Header("Game Of Bike")]
	[Space(10)]
	public bool GOB;
	public bool GOBRepeat;
	public Text GOBText;
	/// <summary>
	/// Per-frame trick or spin codes indexed by currentFrame, so its length must cover every frame
	/// played; GOBJPosData is indexed the same way.
	/// </summary>
	public int[] GOBTrickData;
	public int[] GOBJPosData;
	private int _GOBLeg = 1;
	public int GOBStartFrame;
	public bool spinDeath;
	public AudioControl audiocont;
	public GameObject loadRect;
	/// <summary>
	/// Stays false until ContinueRide runs; until then no key press can start the ride.
	/// </summary>
	private bool _buyEnergyEnd;

	/// <summary>
	/// Set by CheckAmplitude and read by Amplitude to place the current frame within the air span.
	/// </summary>
	private int _startAirFrame;
	private int _countAirFrame;
	private int _lastFrame;
	private float _delta;

	public void Start()
	{
		// After a reset, resumes at the saved frame with START already on, and restores the
		// recorded trick and pose arrays and both energy values.
		if (PlayerPrefs.GetInt("ResetDeath") == 1)
		{
			currentFrame = PlayerPrefs.GetInt("PrevioseFrame");
			FixedFrame = currentFrame;
			START = true;
			// Both strings are split on '|' and parsed in step. The pose string needs at least as
			// many parts as the trick string, and both arrays must hold every part.
			String[] trData = PlayerPrefs.GetString("RepeatTrick").Split(new string[]
				{
					"|"
				}, System.StringSplitOptions.None);
			String[] jposData = PlayerPrefs.GetString("RepeatJoyPos").Split(new string[]
				{
					"|"
				}, System.StringSplitOptions.None);
			for(int i=0;i<trData.Length;i++)
			{
				GOBTrickData[i] = int.Parse(trData[i]);
				GOBJPosData[i] = int.Parse(jposData[i]);
			}
			E.difEnergy = PlayerPrefs.GetInt("PrevioseEnergy");
			E.startEnergy = PlayerPrefs.GetInt("PrevioseStartEnergy");
		}
		currentBike = PlayerPrefs.GetInt("Bike");
		standLeg = PlayerPrefs.GetInt("Leg");
		// Either flag turns on GOB mode. The trick name label is set only when not creating a
		// trick, and repeat mode forces standLeg to _GOBLeg, so the horizontal spin checks apply.
		if (PlayerPrefs.GetInt("GOBPlay") == 1 || PlayerPrefs.GetInt("CreateTrickGOB") == 1)
		{
			GOB = true;
			if (PlayerPrefs.GetInt("GOBRepeat") == 1)
				GOBRepeat = true ;
			if (PlayerPrefs.GetInt("CreateTrickGOB") == 0)
				GOBText.text = "Trick: " + PlayerPrefs.GetString("NameTrickForGOB");
			if (GOBRepeat)
				standLeg = _GOBLeg;
		}
		// CheckLevel sets _limitFrame and currentLevel, and ChangeBike needs currentBike, loaded
		// above, to pick the model.
		CheckLevel();
		ChangeBike(); 
		if (PlayerPrefs.GetInt("FirstView") == 1)
		{
			_firstView = true;
			camView.gameObject.active = false;
			camObj.active = true;
			audiocont.bikeSource.volume = 0.4f;
		}
		// Runs after ChangeBike, so the model at index 5 stays active; only later reads of
		// currentBike see 1.
		if (currentBike == 6)
			currentBike = 1;
		// Moves the bike and camera toward the starting frame's path entry and sets the ground
		// flags before the first Update.
		EnableData();
	} 

	/// <summary>
	/// Copies the wheels, steer, dead, rbody, tr and camera of bike[currentBike-1] into this
	/// component, activates that body and destroys the bodies of every other entry. currentBike
	/// must be from 1 to bike.Length; for example, 2 keeps bike[1] and destroys bike[0], bike[2]
	/// and the rest.
	/// </summary>
	public void ChangeBike()
	{
		WheelF = bike[currentBike-1].WheelF;
		WheelR = bike[currentBike-1].WheelR;
		steer = bike[currentBike-1].steer;
		dead = bike[currentBike-1].dead;
		rbody = bike[currentBike-1].rbody;
		tr = bike[currentBike-1].tr;
		rbody.gameObject.SetActive(true);
		camObj = bike[currentBike - 1].camObj;
		for (int i=0;i<bike.Length;i++)
			if (i!= currentBike-1)
				Destroy(bike[i].rbody.gameObject);
	} 
	 
	/// <summary>
	/// The order matters: frame advance and ground flags are settled before the air and ground
	/// branches below read them in the same frame.
	/// </summary>
	public void  Update()
	{
		// Escape reloads the current scene on desktop and returns to the menu on mobile.
		if (Input.GetKey(KeyCode.Escape))
			if (!Application.isMobilePlatform)
				Application.LoadLevel(Application.loadedLevelName);
			else
				BackInMenu();
		// The ride starts on any key only when unpaused, not at the level end, and after
		// ContinueRide; the bike sound plays except on ViennaAirKing or when BGMusic is off.
		if (!pause && !START && Input.anyKey && trigger!=3 && _buyEnergyEnd)
		{
			START = true;
			tr.ChangeSpeedTW();
			if (Application.loadedLevelName != "ViennaAirKing" && PlayerPrefs.GetInt("BGMusic") == 1)
				audiocont.bikeSource.PlayOneShot(audiocont.bikeSource.clip, 1);
		}
		// ScreenShots freezes the frame counter while the rest of Update still runs.
		if (!ScreenShots)
			FixUpd();
		// The height offset from Amplitude applies only in the air and never in repeat mode.
		if (!FGround && !RGround && !GOBRepeat)
			Amplitude(); 
		// With physics in charge the wheel colliders decide contact; otherwise EnableData follows
		// the path. && binds tighter than ||, so EnableData runs when rbody exists and START is
		// on, or before tr.firstJump outside level 1.
		if (!Wrap && !Parse.handSet)
		{
			FGround = WheelF.isGrounded;
			RGround = WheelR.isGrounded;
		} 
		else if (rbody != null && START || (!tr.firstJump && rbody != null && currentLevel != 1)) 
			EnableData ();
		if (WheelF != null && !GOBRepeat)
		{
			// Tricks are read only in the air after tr.firstJump with tr.defPoseForTrick set;
			// EndLevel is checked only when that case does not hold.
			if (!FGround && !RGround && tr.firstJump && tr.defPoseForTrick)
				tricks();
			else if (trigger == 3)
				EndLevel();
			// Rerun every frame while trigger is 1, so the air span is always measured forward
			// from the current frame.
			if (trigger == 1)
				CheckAmplitude();
			// Spins are read while trigger is 1, or in the air past frame 50 when the path had the
			// front wheel down ten frames earlier. Otherwise, with a wheel down, the landing is
			// judged.
			if (trigger == 1 || (!FGround && !RGround && currentFrame>50 && Parse.result[currentFrame-10].WheelFGround == 1))
				spin();
			else if (FGround || RGround)
			{
				// Landing with a trick still held, or after a spin was capped, kills the rider;
				// num_trick is then cleared.
				if (num_trick != 0 || spinDeath)
					dead.death = true;
				num_trick = 0;
				CheckManual();	// the manual keys and stick are read on the ground
				if (!Wrap)
					Ride();
			}
		}
	}

	/// <summary>
	/// While airborne and not replaying, records the current trick and pose for this frame; while
	/// replaying, reads them back into num_trick and jPositionTrick.
	/// </summary>
	public void FixedUpdate()
	{
		if (!GOBRepeat && !FGround && !RGround)
		{
			GOBTrickData[currentFrame] = num_trick;
			GOBJPosData[currentFrame] = jPositionTrick;
		}
		else if (!FGround && !RGround && GOBRepeat)
		{
			num_trick = GOBTrickData[currentFrame];
			jPositionTrick = GOBJPosData[currentFrame];
			// Replayed air frames clear trigger. On the ground the branch below handles triggers 1
			// and 3 itself, because Update skips them in repeat mode.
			trigger = 0;
		}
		else if (GOBRepeat)
			if (trigger == 1)
				spin();
			else if (trigger == 3)
				EndLevel();
	}

	/// <summary>
	/// Command for manual.
	/// </summary>
	public void CheckManual() // manual script
	{
		// firstFrameManual latches on the first frame of a press, so holding the input applies the
		// state once. Releasing both inputs unlatches it, and this method never clears the states
		// it sets.
		if (Input.GetKey(KeyCode.Z) || L.JoystickPosition.y > 0.9f)
		{
			if (!firstFrameManual)
			{
				noseManualState = 1;
				tr.IK2.solvers.pelvis.positionWeight = 0 ;
				manualState = 0 ;
				firstFrameManual = true ;
			}
		}
		else if (Input.GetKey(KeyCode.X) || L.JoystickPosition.y < -0.9f)
		{
			if (!firstFrameManual)
			{ 
				manualState = 1 ;
				tr.IK2.solvers.pelvis.positionWeight = 0 ;
				firstFrameManual = true ;
			}
		}
		else
		{
			firstFrameManual = false ;
		}
	}
	
	/// <summary>
	/// Advances the frame only while started, below _limitFrame and with a bike body present.
	/// </summary>
	public void FixUpd()
	{
		if (START && currentFrame < _limitFrame && rbody != null) 
		{
			// All three alternatives require !Parse.handSet, so the test reduces to that; Wrap
			// does not change it.
			if ((!Parse.handSet && !Wrap) || (!Parse.handSet && Wrap) || currentFrame < 100 && !Parse.handSet && Wrap)
				FixedFrame += (Time.deltaTime * 50);
			if (!FGround && !RGround)
				FixedFrame += (Time.deltaTime * delayAir);
			currentFrame = Mathf.RoundToInt(FixedFrame); 
		}
	} 

	/// <summary>
	/// Sets the wheel contact from the path and blends the bike, fork and camera toward this
	/// frame's recorded pose.
	/// </summary>
	public void EnableData()
	{
		// A manual overrides the path: manualState lifts the front wheel and noseManualState lifts
		// the rear, whatever the recording says.
		if (Parse.result[currentFrame].WheelFGround == 1 && manualState == 0)
			FGround = true;
		else
			FGround = false;
		if (Parse.result[currentFrame].WheelRGround == 1 && noseManualState == 0)
			RGround = true;
		else
			RGround = false;
		// Lerp by Time.deltaTime*10: at 0.02 s per frame the bike covers 20% of the gap to the
		// recorded position each call.
		rbody.transform.transform.position = Vector3.Lerp(rbody.transform.transform.position ,Parse.result[currentFrame].bikePos , Time.deltaTime*10);
		// Rotation follows the path only with no manual active and either no spin or both wheels
		// down, so spins and manuals keep their own rotation.
		if ((num_spin == 0 && noseManualState == 0 && manualState == 0) || (FGround && RGround  && noseManualState == 0 && manualState == 0))
			rbody.transform.transform.rotation = Quaternion.Lerp(rbody.transform.transform.rotation ,Quaternion.Euler(Parse.result[currentFrame].bikeRot.x, Parse.result[currentFrame].bikeRot.y, Parse.result[currentFrame].bikeRot.z) , Time.deltaTime*10);
		// The fork keeps its x and y local angles and takes only z from the path, and only while
		// the front wheel is down.
		if (FGround)
		{
			Quaternion forkRotation = tr.fork.localRotation;
			Vector3 forkEuler = forkRotation.eulerAngles;
			forkEuler.z = Parse.result[currentFrame].forkRotZ;
			forkRotation.eulerAngles = forkEuler; 
			tr.fork.localRotation = forkRotation; 
		}
		velocity = Parse.result[currentFrame].velocity;
		// The camera position blends at the bike's rate, the rotation at half that rate
		// (Time.deltaTime*5).
		camView.position = Vector3.Lerp(camView.position, Parse.resultCam[currentFrame].pos , Time.deltaTime*10);
		camView.rotation = Quaternion.Lerp(camView.rotation, Quaternion.Euler(Parse.resultCam[currentFrame].rot.x,Parse.resultCam[currentFrame].rot.y,Parse.resultCam[currentFrame].rot.z), Time.deltaTime*5);
	}

	/// <summary>
	/// Scans forward for the first frame with the rear wheel off the ground, then counts the frames
	/// it stays off. Example: rear down on frames 100 to 103 and up on 104 to 123 gives
	/// _startAirFrame 104 and _countAirFrame 20.
	/// </summary>
	public void CheckAmplitude()
	{
		_startAirFrame = 0;
		_countAirFrame = 0;
		while (Parse.result[currentFrame + _startAirFrame].WheelRGround == 1)
			_startAirFrame++;
		_startAirFrame = _startAirFrame + currentFrame;
		while (Parse.result[_startAirFrame + _countAirFrame].WheelRGround == 0)
			_countAirFrame++;
	}

	/// <summary>
	/// Builds a triangle from 0 up to 1 at mid-air and back to 0, and lifts the stored path height
	/// by _delta * amplitude. Example: _countAirFrame 20 gives half 10; airFrame 5 gives 0.5, and
	/// airFrame 15 gives 1.5, folded to 0.5.
	/// </summary>
	public void Amplitude()
	{ 
		// Integer division happens before the float conversion: a count of 21 gives 10.
		float half = _countAirFrame / 2;
		float airFrame = currentFrame - _startAirFrame;
		_delta = airFrame / half;
		if (airFrame > half)
			_delta = 1 - _delta + 1;
		// _lastFrame makes the lift apply once per frame; it writes into Parse.result, so the
		// offset stays in the path data.
		if (_lastFrame != currentFrame && amplitude != 0)
			Parse.result[currentFrame].bikePos.y = Parse.result[currentFrame].bikePos.y + _delta * amplitude; 
		_lastFrame = currentFrame;	
	}

	/// <summary>
	/// Under physics, brakes both wheels and cuts rear drive. Under Wrap, the first call stops the
	/// ride unless a ContestID key exists, and shows endLevelRect only in repeat mode.
	/// </summary>
	public void EndLevel()
	{
		if (!Wrap)
		{
			WheelR.brakeTorque = 700;
			WheelF.brakeTorque = 700;
			WheelR.motorTorque = 0; 
		}
		else if(START && !PlayerPrefs.HasKey("ContestID"))
		{
			START = false;
			if (GOBRepeat)
				endLevelRect.SetActive(true);
		}
	}

	/// <summary>
	/// With trigger 2 under physics, rescales the body velocity toward magnitude speed while
	/// keeping its direction, blending 10% per call. Example: magnitude 10 and speed 15 target 15,
	/// so one call gives 10.5.
	/// </summary>
	public void Ride()
	{
		if (trigger == 2 && !Wrap && !Parse.handSet)
			rbody.GetComponent<Rigidbody>().velocity =Vector3.Lerp(rbody.GetComponent<Rigidbody>().velocity ,rbody.GetComponent<Rigidbody>().velocity *(speed / rbody.GetComponent<Rigidbody>().velocity.magnitude), 0.1f); 
		// Steering moves at most 2 degrees per call: around steer plus 2 × axis normally, or 15 ×
		// axis under Wrap when trigger is 9 or below.
		if (trigger>9 || !Wrap)
			WheelF.steerAngle = Mathf.MoveTowards(WheelF.steerAngle ,steer + 2*Input.GetAxis("Horizontal"), 2) ;
		else
			WheelF.steerAngle = Mathf.MoveTowards(WheelF.steerAngle ,15*Input.GetAxis("Horizontal"), 2) ;
	}
 
	/// <summary>
	/// Reads the spin inputs, or the recorded codes in repeat mode, and sets num_spin with a target
	/// angle and speed. The first matching vertical branch wins; the horizontal checks follow only
	/// when standLeg is 1.
	/// </summary>
	public void spin()
	{
		if ((PlayerPrefs.GetInt("GameControllers") == 1 && R.JoystickPosition.y < -0.92f && Mathf.Abs(R.JoystickPosition.x) < 0.5f) || (L.JoystickPosition.y < -0.92f && R.JoystickPosition.y < -0.92f && Mathf.Abs(L.JoystickPosition.x) < 0.5f && Mathf.Abs(R.JoystickPosition.x) < 0.5f && skill.flip > 0 && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.G) || (GOBTrickData[currentFrame] == 10 && GOBRepeat))
		{
			// A single spin needs tr.flip.energy at most E.difEnergy and a double needs 1.5 times
			// that, otherwise E.Low() is called. For instance, energy 20 with difEnergy 25 allows
			// the single but not the double, which needs 30. The angle and speed are set either
			// way.
			if (tr.flip.energy <= E.difEnergy)
				num_spin = 10;
			else
				E.Low();
			angle_spin_v = 360 + angle_back;
			// Speed is turns times (10 - distance_jump). With angle_back 0 and distance_jump 4
			// this gives 1 × 6 = 6.
			speed_spin_v = angle_spin_v / 360 * (10 - distance_jump);
		}
		else if ((PlayerPrefs.GetInt("GameControllers") == 1 && R.JoystickPosition.x < -0.4f && R.JoystickPosition.y < -0.4f && skill.flip > 0) || (L.JoystickPosition.x < -0.4f && L.JoystickPosition.y > 0.4f && R.JoystickPosition.x < -0.4f && R.JoystickPosition.y > 0.4f && skill.flip > 0 && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.Q) || (GOBTrickData[currentFrame] == 100 && GOBRepeat))
		{
			if (tr.flip.energy*1.5f <= E.difEnergy)
				num_spin = 100;
			else
				E.Low();
			angle_spin_v = 720 + angle_back;
			speed_spin_v = angle_spin_v / 360 * (10 - distance_jump);
			// Speeds above the flip skill's cap are clamped and spinDeath is set, so the landing
			// kills the rider. With distance_jump 2 the double gives 2 × 8 = 16, clamped to 5.5
			// when skill.flip is below 5.
			if (speed_spin_v > 5.5 && skill.flip < 5)
			{
				speed_spin_v = 5.5f;
				spinDeath = true;
			}
			else if (speed_spin_v > 6.5 && skill.flip == 5)
			{
				speed_spin_v = 6.5f;
				spinDeath = true;
			}
			else if (speed_spin_v > 7.5 && skill.flip == 6)
			{
				speed_spin_v = 7.5f;
				spinDeath = true;
			}
		}
		else if ((PlayerPrefs.GetInt("GameControllers") == 1 && R.JoystickPosition.y > 0.92f && Mathf.Abs(R.JoystickPosition.x) < 0.5f) || (L.JoystickPosition.y > 0.92f && R.JoystickPosition.y > 0.92f && Mathf.Abs(L.JoystickPosition.x) < 0.5f && Mathf.Abs(R.JoystickPosition.x) < 0.5f && skill.flip > 0 && PlayerPrefs.GetInt("GameControllers") == 0) || (Input.GetKey(KeyCode.E) && skill.flip > 3) || (GOBTrickData[currentFrame] == 11 && GOBRepeat))
		{
			if (tr.frontflip.energy <= E.difEnergy)
				num_spin = 11;
			else
				E.Low();
			angle_spin_v = 360 + angle_front;
			// Front spins take a negative speed, so their caps below are checked against negative
			// limits.
			speed_spin_v = -(angle_spin_v / 360) * (10 - distance_jump);
		} 
		else if ((PlayerPrefs.GetInt("GameControllers") == 1 && R.JoystickPosition.x > 0.4f && R.JoystickPosition.y > 0.4f && skill.flip > 0) || (L.JoystickPosition.x > 0.4f && L.JoystickPosition.y > 0.4f && R.JoystickPosition.x > 0.4f && R.JoystickPosition.y > 0.4f && skill.flip > 0 && PlayerPrefs.GetInt("GameControllers") == 0) || (Input.GetKey(KeyCode.E) && skill.flip > 3) || (GOBTrickData[currentFrame] == 110 && GOBRepeat))
		{
			if (tr.frontflip.energy*1.5f <= E.difEnergy)
				num_spin = 110;
			else
				E.Low();
			angle_spin_v = 720 + angle_front;
			speed_spin_v = -(angle_spin_v / 360) * (10 - distance_jump);
			if (speed_spin_v < -5.5 && skill.flip < 5)
			{
				speed_spin_v = -5.5f;
				spinDeath = true;
			}
			else if (speed_spin_v < -6.5 && skill.flip == 5)
			{
				speed_spin_v = -6.5f;
				spinDeath = true;
			}
			else if (speed_spin_v < -7.5 && skill.flip == 6)
			{
				speed_spin_v = -7.5f;
				spinDeath = true;
			}
		}
		if (standLeg == 1)
		{
			if ((PlayerPrefs.GetInt("GameControllers") == 1 && R.JoystickPosition.x < -0.92f && Mathf.Abs(R.JoystickPosition.y) < 0.5f) || (Input.GetKey(KeyCode.B) && skill.threesixty > 0) || (L.JoystickPosition.x < -0.92f && R.JoystickPosition.x < -0.92f && Mathf.Abs(L.JoystickPosition.y) < 0.5f && Mathf.Abs(R.JoystickPosition.y) < 0.5f && skill.threesixty > 0 && PlayerPrefs.GetInt("GameControllers") == 0) || (GOBTrickData[currentFrame] == 13 && GOBRepeat))
			{
				angle_spin_h = 360 - transfer_angle;
				speed_spin_h = -(angle_spin_h / 360) * (10 - distance_jump);
				if (tr.spin.energy <= E.difEnergy)
					num_spin = 13;
				else
					E.Low();
			}
			else if ((PlayerPrefs.GetInt("GameControllers") == 1 && R.JoystickPosition.x > 0.92f && Mathf.Abs(R.JoystickPosition.y) < 0.5f) || (Input.GetKey(KeyCode.F) && skill.threesixty > 0) || (L.JoystickPosition.x > 0.92f && R.JoystickPosition.x > 0.92f && Mathf.Abs(L.JoystickPosition.y) < 0.5f && Mathf.Abs(R.JoystickPosition.y) < 0.5f && skill.threesixty > 0 && PlayerPrefs.GetInt("GameControllers") == 0) || (GOBTrickData[currentFrame] == 12 && GOBRepeat))
			{
				if (tr.spin.energy <= E.difEnergy)
					num_spin = 12;
				else
					E.Low();
				// When angle_landing is exactly 180.1f, the spin angle is reduced by 100 degrees.
				if (angle_landing != 180.1f)
					angle_spin_h = 360 + transfer_angle;
				else
					angle_spin_h = 360 + transfer_angle - 100;
				speed_spin_h = angle_spin_h / 360 * (10 - distance_jump);
			}   
			else if ((PlayerPrefs.GetInt("GameControllers") == 1 && R.JoystickPosition.x > 0.4f && R.JoystickPosition.y < -0.4f && skill.threesixty > 0) || (Input.GetKey(KeyCode.F) && skill.threesixty > 0) || (L.JoystickPosition.x > 0.4f && R.JoystickPosition.x > 0.4f && L.JoystickPosition.y < -0.4f && R.JoystickPosition.y < -0.4f && skill.threesixty > 0 && PlayerPrefs.GetInt("GameControllers") == 0) || (GOBTrickData[currentFrame] == 120 && GOBRepeat))
			{
				if ((tr.spin.energy*1.5f) <= E.difEnergy)
					num_spin = 120;
				else
					E.Low();
				if (angle_landing != 180.1f)
					angle_spin_h = 720 + transfer_angle;
				else
					angle_spin_h = 720 + transfer_angle - 100;
				speed_spin_h = angle_spin_h / 360 * (10 - distance_jump);
				if (speed_spin_h > 6.5 && skill.threesixty == 4)
				{
					speed_spin_h = 6.5f;
					spinDeath = true;
				}
				else if (speed_spin_h > 7.5 && skill.threesixty > 4)
				{
					speed_spin_h = 7.5f;
					spinDeath = true;
				}
			}
			// A separate if rather than part of the chain above, so when it matches it overwrites
			// num_spin, angle_spin_h and speed_spin_h set there.
			if ((PlayerPrefs.GetInt("GameControllers") == 1 && R.JoystickPosition.x < -0.4f && R.JoystickPosition.y > 0.4f && skill.threesixty > 0) || (Input.GetKey(KeyCode.B) && skill.threesixty > 0) || (L.JoystickPosition.x < -0.4f && R.JoystickPosition.x < -0.4f && L.JoystickPosition.y < -0.4f && R.JoystickPosition.y < -0.4f && skill.threesixty > 0 && PlayerPrefs.GetInt("GameControllers") == 0) || (GOBTrickData[currentFrame] == 130 && GOBRepeat))
			{
				angle_spin_h = 720 - transfer_angle;
				speed_spin_h = -(angle_spin_h / 360) * (10 - distance_jump);
				if ((tr.spin.energy*1.5f) <= E.difEnergy)
					num_spin = 130;
				else
					E.Low();
				if (speed_spin_h < -6.5 && skill.threesixty < 4)
				{
					speed_spin_h = -5.5f;
					spinDeath = true;
				}
				else if (speed_spin_h < -6.5 && skill.threesixty == 4)
				{
					speed_spin_h = -6.5f;
					spinDeath = true;
				}
				else if (speed_spin_h < -7.5 && skill.threesixty > 4)
				{
					speed_spin_h = -7.5f;
					spinDeath = true;
				}
			}
		}

		// Scales spin speed by the airborne frame rate ratio: delayAir 10 gives 60 / 50 = 1.2, so
		// a speed of 6 becomes 7.2.
		float delay = (50 + delayAir) / 50;
		speed_spin_h = speed_spin_h * delay;
		speed_spin_v = speed_spin_v * delay;
		// The spin code overwrites this frame's trick code in the record.
		if (!GOBRepeat)
			GOBTrickData[currentFrame] = num_spin;
	}

	/// <summary>
	/// Clears trigger, then takes the first matching input. A trick is granted only when tr.trick
	/// is 0, the skill is unlocked, the energy suffices and the delay since the last idle frame has
	/// passed. Missing energy calls E.Low(), and jPositionTrick records the pose even when no trick
	/// is granted.
	/// </summary>
	public void tricks()
	{
		trigger = 0;
		if ((typeControl == 1 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.x < -0.4f && L.JoystickPosition.y > 0.4f) || (L.JoystickPosition.y < -0.92f && R.JoystickPosition.y > 0.92f && Mathf.Abs(L.JoystickPosition.x) < 0.5f && Mathf.Abs(R.JoystickPosition.x) < 0.5f && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.Keypad1) || Input.GetKey(KeyCode.Alpha1))
		{
			if (tr.trick == 0 && skill.xup != 0 && tr.xup.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 1;
			else if (tr.xup.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 1;
		}
		else if ((typeControl == 1 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.x > 0.92f && Mathf.Abs(L.JoystickPosition.y) < 0.5f) || (L.JoystickPosition.x > 0.4f && L.JoystickPosition.y > 0.4f && R.JoystickPosition.x < -0.92f && Mathf.Abs(R.JoystickPosition.y) < 0.5f && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.Keypad4) || Input.GetKey(KeyCode.Alpha4))
		{
			if (tr.trick == 0 && skill.barspin != 0 && tr.barspin.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 2;
			else if (tr.barspin.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 2;
		}
		else if ((typeControl == 2 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.x > 0.92f && Mathf.Abs(L.JoystickPosition.y) < 0.5f) || (R.JoystickPosition.x < -0.4f && R.JoystickPosition.y > 0.4f && L.JoystickPosition.x > 0.92f && Mathf.Abs(L.JoystickPosition.y) < 0.5f && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.O))
		{
			if (tr.trick == 0 && skill.barspin > 0 && tr.barspin.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 21;
			else if (tr.barspin.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 21;
		}   
		else if ((typeControl == 2 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.x > 0.4f && L.JoystickPosition.y < -0.4f) || (L.JoystickPosition.x < -0.4f && R.JoystickPosition.x > 0.4f && L.JoystickPosition.y < -0.4f && R.JoystickPosition.y < -0.4f && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.Keypad3) || Input.GetKey(KeyCode.Alpha3))
		{
			if (tr.trick == 0 && skill.nohand != 0 && tr.no_hand.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 3;
			else if (tr.no_hand.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 3;
		} 
		else if ((typeControl == 1 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.x < -0.92f && Mathf.Abs(L.JoystickPosition.y) < 0.5f) || (L.JoystickPosition.x > 0.4f && L.JoystickPosition.y < -0.4f && R.JoystickPosition.x < -0.92f && Mathf.Abs(R.JoystickPosition.y) < 0.5f && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.Keypad5) || Input.GetKey(KeyCode.Alpha5))
		{
			if (tr.trick == 0 && skill.tailwhip != 0 && tr.tailwhip.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 4;
			else if (tr.tailwhip.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 4;
		}   
		else if ((typeControl == 2 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.x < -0.92f && Mathf.Abs(L.JoystickPosition.y) < 0.5f) || (R.JoystickPosition.x < -0.4f && R.JoystickPosition.y < -0.4f && L.JoystickPosition.x > 0.92f && Mathf.Abs(L.JoystickPosition.y) < 0.5f && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.P))
		{
			if (tr.trick == 0 && skill.tailwhip > 0 && tr.tailwhip.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 41;
			else if (tr.tailwhip.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 41;
		}   
		else if ((typeControl == 1 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.x < -0.4f && L.JoystickPosition.y < -0.4f) || (L.JoystickPosition.x < -0.4f && L.JoystickPosition.y < -0.4f && R.JoystickPosition.y < -0.92f && Mathf.Abs(R.JoystickPosition.x) < 0.5f && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.Keypad6) || Input.GetKey(KeyCode.Alpha6))
		{
			if (tr.trick == 0 && skill.superman != 0 && tr.superman.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 5;
			else if (tr.superman.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 5;
		}   
		else if ((typeControl == 1 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.y > 0.92f && Mathf.Abs(L.JoystickPosition.x) < 0.5f) || (Mathf.Abs(L.JoystickPosition.y) < 0.5f && L.JoystickPosition.x < -0.92f && R.JoystickPosition.y < -0.92f && Mathf.Abs(R.JoystickPosition.x) < 0.5f && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.Keypad2) || Input.GetKey(KeyCode.Alpha2))
		{
			if (tr.trick == 0 && skill.tobogann != 0 && tr.tobogann.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 6;
			else if (tr.tobogann.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 6;
		}   
		else if ((typeControl == 1 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.x > 0.4f && L.JoystickPosition.y < -0.4f) || (L.JoystickPosition.x < -0.4f && R.JoystickPosition.x > 0.4f && L.JoystickPosition.y > 0.4f && R.JoystickPosition.y > 0.4f && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.Keypad7) || Input.GetKey(KeyCode.Alpha7))
		{
			if (tr.trick == 0 && skill.tuck_no_hand != 0 && tr.tuck_no_hand.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 7;
			else if (tr.tuck_no_hand.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 7;
		}   
		else if ((typeControl == 1 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.y < -0.92f && Mathf.Abs(L.JoystickPosition.x) < 0.5f) || (L.JoystickPosition.x > 0.4f && L.JoystickPosition.y < -0.4f && Mathf.Abs(R.JoystickPosition.x) < 0.5f && R.JoystickPosition.y > 0.92f && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.Keypad9))
		{
			if (tr.trick == 0 && skill.tabletop != 0 && tr.tabletop.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 10;
			else if (tr.tabletop.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 10;
		}   
		else if ((typeControl == 2 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.y < -0.92f && Mathf.Abs(L.JoystickPosition.x) < 0.5f) || Input.GetKey(KeyCode.KeypadPlus) || (L.JoystickPosition.x < -0.4f && R.JoystickPosition.x > 0.4f && L.JoystickPosition.y < -0.4f && PlayerPrefs.GetInt("GameControllers") == 0 && R.JoystickPosition.y > 0.4f))
		{
			if (tr.trick == 0 && skill.unturn != 0 && tr.unturn.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 11;
			else if (tr.unturn.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 11;
		}   
		else if ((typeControl == 2 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.y > 0.92f && Mathf.Abs(L.JoystickPosition.x) < 0.5f) || (Mathf.Abs(L.JoystickPosition.y) < 0.5f && R.JoystickPosition.y > 0.5f && L.JoystickPosition.x > 0.92f && R.JoystickPosition.x > 0.5f && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.KeypadMinus))
		{
			if (tr.trick == 0 && skill.nothing != 0 && tr.nothing.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 12;
			else if (tr.nothing.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 12;
		}   
		else if ((typeControl == 2 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.x < -0.4f && L.JoystickPosition.y < -0.4f) || Input.GetKey(KeyCode.Keypad8) || (L.JoystickPosition.x < -0.4f && L.JoystickPosition.y < -0.4f && Mathf.Abs(R.JoystickPosition.y) < 0.5f && PlayerPrefs.GetInt("GameControllers") == 0 && R.JoystickPosition.x < -0.85f))
		{  
			if (tr.trick == 0 && skill.decade != 0 && tr.decade.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 13;
			else if (tr.decade.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 13;                                                                                               
		}
		else if ((typeControl == 2 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.x > 0.4f && L.JoystickPosition.y > 0.4f) || (L.JoystickPosition.x > 0.4f && R.JoystickPosition.x < -0.4f && L.JoystickPosition.y < -0.4f && R.JoystickPosition.y > 0.4f && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.Keypad0))
		{
			if (tr.trick == 0 && skill.nfcancan != 0 && tr.nfcancan.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 14;
			else if (tr.nfcancan.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 14;
		}   
		else if ((typeControl == 2 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.x < -0.4f && L.JoystickPosition.y > 0.4f) || (L.JoystickPosition.x < -0.4f && R.JoystickPosition.x > 0.4f && L.JoystickPosition.y > 0.4f && R.JoystickPosition.y < -0.4f && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.K))
		{  
			if (tr.trick == 0 && skill.turndown != 0 && tr.turndown.energy <= E.difEnergy && Time.time - _difTime > _delay) 
				num_trick = 15;
			else if (tr.turndown.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 15;                                                                                               
		}
		else if ((typeControl == 1 && PlayerPrefs.GetInt("GameControllers") == 1 && L.JoystickPosition.x > 0.4f && L.JoystickPosition.y > 0.4f) || (L.JoystickPosition.x > 0.4f && R.JoystickPosition.x < -0.4f && L.JoystickPosition.y > 0.4f && R.JoystickPosition.y < -0.4f && PlayerPrefs.GetInt("GameControllers") == 0) || Input.GetKey(KeyCode.I))
		{
			if (tr.trick == 0 && skill.cancan != 0 && tr.cancan.energy <= E.difEnergy && Time.time - _difTime > _delay)
				num_trick = 16;
			else if (tr.cancan.energy > E.difEnergy)
				E.Low();
			jPositionTrick = 16;
		}  
		else if (!ScreenShots)
		{	
			num_trick = 0;
			_difTime = Time.time ;
			jPositionTrick = 0;   
		}
		// Records this frame's trick and pose so repeat mode can replay them.
		if (!GOBRepeat)
		{
			GOBTrickData[currentFrame] = num_trick;
			GOBJPosData[currentFrame] = jPositionTrick;
		}
	}

	/// <summary>
	/// Lets the next key press in Update start the ride.
	/// </summary>
	public void ContinueRide()
	{
		_buyEnergyEnd = true;
	}

	/// <summary>
	/// Toggles between camObj and camView, saves the choice under FirstView for Start, and sets
	/// bike volume to 0.4 in first view or 0.2 otherwise.
	/// </summary>
	public void ChangeView()
	{
		if (rbody != null)		// Чтоб не работала камера до того, как загрузится мотоцикл.
		{ 
			if (_firstView)
			{
				_firstView = false;
				camView.gameObject.active = true;
				camObj.active = false;
				PlayerPrefs.SetInt("FirstView", 0);
				audiocont.bikeSource.volume = 0.2f;
			}
			else
			{
				_firstView = true;
				camView.gameObject.active = false;
				camObj.active = true;
				PlayerPrefs.SetInt("FirstView", 1);
				audiocont.bikeSource.volume = 0.4f;
			}
		}
	}

	/// <summary>
	/// Turns on whichever camera matches the saved view and hides loadRect.
	/// </summary>
	public void EnableCamera()
	{
		if (_firstView)
			camObj.active = true;
		else
			camView.gameObject.active = true;
		loadRect.SetActive(false);
	}

	/// <summary>
	/// Pause and START always flip together, so FixUpd stops advancing frames while paused.
	/// </summary>
	public void SwitchPause()
	{
		if (pause)
		{
			pause = false;
			START = true;
		}
		else
		{
			pause = true; 
			START = false;
		}
		audiocont.PauseBikeSound();
	}
	
	/// <summary>
	/// Sets menu flags in PlayerPrefs, stops this component's coroutines and loads the splash
	/// scene.
	/// </summary>
	public void BackInMenu()
	{
		PlayerPrefs.SetInt("LevelForLoad", 1);
		PlayerPrefs.SetInt("MainMenu", 1);
		StopAllCoroutines();
		Application.LoadLevel("splash");
	}

	/// <summary>
	/// Maps the loaded scene name to currentLevel and its frame limit; any other scene gets level 0
	/// and 3000 frames.
	/// </summary>
	public void CheckLevel()
	{
		_limitFrame = 3000;
		if (Application.loadedLevelName == "ViennaAirKing")
		{
			currentLevel = 1;
			_limitFrame = 800;
		}
		else if (Application.loadedLevelName == "UN3")
		{
			currentLevel = 2;
			_limitFrame = 2080;
		}
		else if (Application.loadedLevelName == "City")
		{
			currentLevel = 3;
			_limitFrame = 1155;
		}
		else if (Application.loadedLevelName == "Crane")
		{
			currentLevel = 4;
			_limitFrame = 2344;
		}
		else if (Application.loadedLevelName == "Port")
		{
			currentLevel = 5;
			_limitFrame = 3275;
		}
		else if (Application.loadedLevelName == "Port_2")
		{
			currentLevel = 6;
			_limitFrame = 2275;
		} 
		else
		{
			currentLevel = 0;
		}
	}

	/// <summary>
	/// Makes the next grounded frame outside a spin kill the rider, as a capped spin does.
	/// </summary>
	public void SetSpinDeath()
	{
		spinDeath = true;
	}
}
