/*
 * Records the bike and camera state for each frame of a run, saves those recordings as text files
 * under StreamingAssets/LevelsData, and loads them back for replay. The parse component fills
 * content and contentCam from ControllerStates once per frame while free riding, and writes them
 * out while Y or T is held. After each write, rewrite tags every line with a " !" record marker.
 * During replay (cont.Wrap), or when handSet is on, Start launches read and readCamData, which
 * split the files on that marker and fill result and resultCam by index. For its first five replay
 * frames Update places the bike and camera from result at the current frame, then enables the
 * camera once.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// One frame of bike state, stored at its frame number in parse's arrays. Ground flags hold 1 or 0,
/// and bikeRot holds Euler angles in degrees as Unity reports them, in the 0 to 360 range.
/// </summary>
[Serializable]
public class Data
{
    public int trigger;
    public int WheelFGround;
    public int WheelRGround;
    public float WheelFrpm;
    public float WheelRrpm;
    public Vector3 velocity;
    public int ride;
    public float forkRotZ;
    public Vector3 bikePos;
    public Vector3 bikeRot;
}

/// <summary>
/// One frame of camera pose: world position and Euler rotation in degrees. It is recorded into
/// parse.contentCam and replayed from parse.resultCam.
/// </summary>
[Serializable]
public class DataCam
{
    public Vector3 pos;
    public Vector3 rot;
}

/// <summary>
/// The four arrays are never allocated here, so they must already be sized and filled with objects.
/// cont.currentFrame indexes all of them directly, so each must be longer than the highest frame
/// reached.
/// </summary>
[Serializable]
public class parse : MonoBehaviour
{
    public ControllerStates cont;

    /// <summary>
    /// Frame number of the latest saved frame; only the recording branch of Update sets it.
    /// </summary>
    public int lastFrame;

    /// <summary>
    /// File names without extension under StreamingAssets/LevelsData. rewrite always works on
    /// whichever file NameBase names at the moment it is called.
    /// </summary>
    public string NameBase, NameCam;

    /// <summary>
    /// handSet makes Start load the recordings even outside replay and stops per-frame recording.
    /// It also makes write and writeCam dump the loaded result arrays instead of the recorded ones.
    /// </summary>
    public bool handSet, camSet;

    /// <summary>
    /// Frames captured live by save.
    /// </summary>
    public Data[] content;
    /// <summary>
    /// Frames parsed from the bike file by read.
    /// </summary>
    public Data[] result;

    public DataCam[] contentCam;
    public DataCam[] resultCam;

    public virtual void Awake()
    {
        // The loop bound is fixed, so contentCam must hold at least 3000 non-null entries or this
        // throws.
        for (var i = 0; i < 3000; i++)
        {
            contentCam[i].pos.x = 0;
            contentCam[i].pos.y = 0;
            contentCam[i].pos.z = 0;
            contentCam[i].rot.x = 0;
            contentCam[i].rot.y = 0;
            contentCam[i].rot.z = 0;
        }
    }

    /// <summary>
    /// Counts startup replay frames: values 0 to 4 place the bike, 5 enables the camera, and 6
    /// stays for the rest of the run.
    /// </summary>
    private int firstUpdate;

    public virtual void Start()
    {
        // CheckLevel runs first so currentLevel is up to date. For level 0, ChooseFileName is
        // skipped and both names keep their serialized values.
        cont.CheckLevel();
        if (cont.currentLevel != 0)
            ChooseFileName();

		// Both files load as coroutines. The WWW requests finish on later frames, so result and
		// resultCam fill in only after Start has returned.
		if (cont.Wrap || handSet) {
			StartCoroutine_Auto(read ());
			StartCoroutine_Auto(readCamData ());
		}
	}

    public virtual void Update()
    {
        // Example with Wrap set: frames one to five see firstUpdate 0 to 4 and reposition. The
        // sixth sees 5, enables the camera and moves the counter to 6, after which neither branch
        // runs. Without Wrap, firstUpdate stays 0, so the camera branch never fires here.
        if (firstUpdate < 5 && cont.Wrap)
        {
            StartPositionSet();
            firstUpdate += 1;
        }
        else if (firstUpdate == 5)
        {
            cont.EnableCamera();
            firstUpdate += 1;
        }
        // Y writes the file and then rewrite appends the " !" markers. T does the same for the
        // camera file, then points NameBase back at the bike file for a later Y.
        if (Input.GetKey(KeyCode.Y))
        {
            // GetKey is true on every frame the key is held, so this repeats. Each write replaces
            // the file, so the markers added by rewrite do not pile up.
            write();
            rewrite();
            Debug.Log("Write" + cont.currentFrame);
        }
        else if(Input.GetKey(KeyCode.T) && !cont.Wrap){
			writeCam ();
			string bikeName = NameBase;
			NameBase = NameCam;
			rewrite ();
			NameBase = bikeName;
			Debug.Log ("WriteCam");
		}
        else if (cont.Wrap == false && handSet == false && cont.ScreenShots == false)
        { 
            // A frame is recorded only when neither Y nor T is held, there is no replay, handSet
            // is off and ScreenShots is off.
            save();
            lastFrame = cont.currentFrame;
        }
    }

    public virtual void StartPositionSet()
    {
        // Puts the bike and camera at the recorded pose for the current frame, rebuilding
        // rotations from the stored Euler angles with Quaternion.Euler. Both result and resultCam
        // need an entry at cont.currentFrame.
        cont.rbody.transform.position = result[cont.currentFrame].bikePos;
        cont.rbody.transform.rotation = Quaternion.Euler(result[cont.currentFrame].bikeRot.x, result[cont.currentFrame].bikeRot.y, result[cont.currentFrame].bikeRot.z);
		cont.camView.gameObject.transform.position = resultCam [cont.currentFrame].pos;
		cont.camView.gameObject.transform.rotation = Quaternion.Euler (resultCam [cont.currentFrame].rot.x, resultCam [cont.currentFrame].rot.y, resultCam [cont.currentFrame].rot.z);
		// The second argument is inversely proportional to frame time: at 0.02 seconds per frame
		// it is 500, and at 0.01 it is 1000.
		cont.tr.def.play(true, 10 / Time.deltaTime, 2); 
    }

    public virtual void save()
    {
        // Writes into slot currentFrame of both arrays, so a repeated frame number overwrites the
        // earlier sample rather than adding one.
        content[cont.currentFrame].trigger = cont.trigger;
        // Ground contact is stored as 1 or 0 so the file holds only numbers.
        if (cont.WheelF.isGrounded == true)
            content[cont.currentFrame].WheelFGround = 1;
        else
            content[cont.currentFrame].WheelFGround = 0;
        if (cont.WheelR.isGrounded == true)
            content[cont.currentFrame].WheelRGround = 1;
        else
            content[cont.currentFrame].WheelRGround = 0;
        content[cont.currentFrame].WheelFrpm = cont.WheelF.rpm;
        content[cont.currentFrame].WheelRrpm = cont.WheelR.rpm;
        content[cont.currentFrame].velocity = cont.rbody.GetComponent<Rigidbody>().velocity;
        content[cont.currentFrame].ride = cont.ride;
        content[cont.currentFrame].forkRotZ = cont.tr.fork.transform.localRotation.eulerAngles.z;
        content[cont.currentFrame].bikePos = cont.rbody.transform.position;
        // Rotation is kept as Euler angles in degrees, the form StartPositionSet passes back into
        // Quaternion.Euler.
        content[cont.currentFrame].bikeRot.x = cont.rbody.transform.rotation.eulerAngles.x;
        content[cont.currentFrame].bikeRot.y = cont.rbody.transform.rotation.eulerAngles.y;
        content[cont.currentFrame].bikeRot.z = cont.rbody.transform.rotation.eulerAngles.z;
		contentCam [cont.currentFrame].pos.x = cont.camView.position.x;
		contentCam [cont.currentFrame].pos.y = cont.camView.position.y;
		contentCam [cont.currentFrame].pos.z = cont.camView.position.z;
		contentCam [cont.currentFrame].rot.x = cont.camView.rotation.eulerAngles.x;
		contentCam [cont.currentFrame].rot.y = cont.camView.rotation.eulerAngles.y;
		contentCam [cont.currentFrame].rot.z = cont.camView.rotation.eulerAngles.z;
    }

    public virtual void ChooseFileName()
    {
        // A scene not listed here keeps the current NameBase but still gets both suffixes.
        // Example: "City" gives NameCam "NY_cityCam" and NameBase "NY_city_MTB".
        if (Application.loadedLevelName == "ViennaAirKing")
            NameBase = "Vienna";
        else if (Application.loadedLevelName == "UN3")
            NameBase = "Factory";
        else if (Application.loadedLevelName == "City")
            NameBase = "NY_city";
        else if (Application.loadedLevelName == "Crane")
            NameBase = "Crane";
        else if (Application.loadedLevelName == "Port")
            NameBase = "Port";
        else if (Application.loadedLevelName == "Port_2")
            NameBase = "Port2";
        // NameCam is built before the bike suffix is added, so it never contains "_MTB".
        NameCam = NameBase + "Cam";
        NameBase = NameBase + "_MTB";
    }

	public virtual void rewrite(){
		// Appends the " !" marker that read and readCamData split records on. For example, a line
		// "0 1 1 12.5 ..." becomes "0 1 1 12.5 ... !". It must follow a fresh write, because
		// running it twice on the same file adds a second marker to every line.
		string filePath = Application.streamingAssetsPath + "/LevelsData/" + NameBase + ".data";
		var lineOfText = System.IO.File.ReadAllLines(filePath);
		for(var i = 0; i < lineOfText.Length; i++)
			lineOfText[i] = lineOfText[i] + " !";
		System.IO.File.WriteAllLines(filePath, lineOfText);
	}

    public virtual IEnumerator read()
    {
		string loadLevelData = null;
		if(Application.isMobilePlatform == true)
        	loadLevelData = Application.streamingAssetsPath + "/LevelsData/" + NameBase + ".data";
		else
			loadLevelData = "file://" + Application.streamingAssetsPath + "/LevelsData/" + NameBase + ".data";
        var www = new WWW(loadLevelData);

		// Suspends the coroutine until the request finishes; result is not touched before then.
		yield return www;

        // Records are split on the " !" marker, not on newlines, so every piece after the first
        // begins with the line break that followed the previous marker. int.Parse and float.Parse
        // accept that leading whitespace.
        string[] textResult = www.text.Split(new string[] { " !" }, StringSplitOptions.None);
        for (var i = 0; i < textResult.Length; i++)
        {
            // Fields are single-space separated in the order write emits them: 0 trigger, 1 and 2
            // ground flags, 3 and 4 wheel rpm, 5 fork angle, 6 ride, 7 to 9 velocity, 10 to 12
            // position, 13 to 15 rotation. This order differs from the field order in Data.
            var numbers = textResult[i].Split(new string[] { " " }, StringSplitOptions.None); 
            // Record i goes to result[i], so result needs at least as many entries as the file has
            // records.
            result[i].trigger = int.Parse(numbers[0]);
            result[i].WheelFGround = int.Parse(numbers[1]);
            result[i].WheelRGround = int.Parse(numbers[2]);
            // Numbers are read, and written, in the invariant culture, so a recording made on one
            // machine reads the same on a device whose culture uses a decimal comma.
            result[i].WheelFrpm = float.Parse(numbers[3], CultureInfo.InvariantCulture);
            result[i].WheelRrpm = float.Parse(numbers[4], CultureInfo.InvariantCulture);
            result[i].forkRotZ = float.Parse(numbers[5], CultureInfo.InvariantCulture);
            result[i].ride = int.Parse(numbers[6]);
            result[i].velocity.x = float.Parse(numbers[7], CultureInfo.InvariantCulture);
            result[i].velocity.y = float.Parse(numbers[8], CultureInfo.InvariantCulture);
            result[i].velocity.z = float.Parse(numbers[9], CultureInfo.InvariantCulture); 
            result[i].bikePos.x = float.Parse(numbers[10], CultureInfo.InvariantCulture);
            result[i].bikePos.y = float.Parse(numbers[11], CultureInfo.InvariantCulture);
            result[i].bikePos.z = float.Parse(numbers[12], CultureInfo.InvariantCulture);
            result[i].bikeRot.x = float.Parse(numbers[13], CultureInfo.InvariantCulture);
            result[i].bikeRot.y = float.Parse(numbers[14], CultureInfo.InvariantCulture);
            result[i].bikeRot.z = float.Parse(numbers[15], CultureInfo.InvariantCulture);
        }
    }
	public virtual IEnumerator readCamData()
	{
		string loadLevelData = null;
		if(Application.isMobilePlatform == true)
			loadLevelData = Application.streamingAssetsPath + "/LevelsData/" + NameCam + ".data";
		else
			loadLevelData = "file://" + Application.streamingAssetsPath + "/LevelsData/" + NameCam + ".data";
		WWW www = new WWW(loadLevelData);

		yield return www;

		string[] textResult = www.text.Split(new string[] { " !" }, StringSplitOptions.None);
		for (var i = 0; i < textResult.Length; i++)
		{
			var numbers = textResult[i].Split(new string[] { " " }, StringSplitOptions.None); 
			// Six fields per record: position x, y, z, then rotation x, y, z, matching writeCam.
			resultCam[i].pos.x = float.Parse(numbers[0], CultureInfo.InvariantCulture);
			resultCam[i].pos.y = float.Parse(numbers[1], CultureInfo.InvariantCulture);
			resultCam[i].pos.z = float.Parse(numbers[2], CultureInfo.InvariantCulture);
			resultCam[i].rot.x = float.Parse(numbers[3], CultureInfo.InvariantCulture);
			resultCam[i].rot.y = float.Parse(numbers[4], CultureInfo.InvariantCulture);
			resultCam[i].rot.z = float.Parse(numbers[5], CultureInfo.InvariantCulture);
		}
	} 
	public virtual void write()
    {
        string filePath = Application.streamingAssetsPath + "/LevelsData/" + NameBase + ".data";
        // One line is built for every slot of content, whether or not save ever reached it.
        string[] contentResult = new string[content.Length];

		// File.Create returns an open stream. Disposing it at once releases the file so
		// WriteAllLines can open it.
		if(!System.IO.File.Exists(filePath))
			System.IO.File.Create(filePath).Dispose();
        for (var i = 0; i < content.Length; i++)
        { 
			// Without handSet, the live recording is written. With it, the loaded result is
			// written back, still bounded by content.Length, so result must be at least that long.
			if (handSet == false) { 
				// The field order here fixes the column indices that read parses, so the two must
				// change together.
				contentResult [i] = string.Empty + content [i].trigger;
				contentResult [i] = contentResult [i] + " " + content [i].WheelFGround;
				contentResult [i] = contentResult [i] + " " + content [i].WheelRGround;
				contentResult [i] = contentResult [i] + " " + content [i].WheelFrpm.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + content [i].WheelRrpm.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + content [i].forkRotZ.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + content [i].ride;
				contentResult [i] = contentResult [i] + " " + content [i].velocity.x.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + content [i].velocity.y.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + content [i].velocity.z.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + content [i].bikePos.x.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + content [i].bikePos.y.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + content [i].bikePos.z.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + content [i].bikeRot.x.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + content [i].bikeRot.y.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + content [i].bikeRot.z.ToString(CultureInfo.InvariantCulture);
			} else {
				contentResult [i] = string.Empty + result [i].trigger;
				contentResult [i] = contentResult [i] + " " + result [i].WheelFGround;
				contentResult [i] = contentResult [i] + " " + result [i].WheelRGround;
				contentResult [i] = contentResult [i] + " " + result [i].WheelFrpm.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + result [i].WheelRrpm.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + result [i].forkRotZ.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + result [i].ride;
				contentResult [i] = contentResult [i] + " " + result [i].velocity.x.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + result [i].velocity.y.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + result [i].velocity.z.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + result [i].bikePos.x.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + result [i].bikePos.y.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + result [i].bikePos.z.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + result [i].bikeRot.x.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + result [i].bikeRot.y.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + result [i].bikeRot.z.ToString(CultureInfo.InvariantCulture);
			}
        }
        // WriteAllLines ends each line with the platform newline and overwrites any earlier
        // contents; rewrite adds the record markers afterwards.
        System.IO.File.WriteAllLines(filePath, contentResult);
	} 

	public virtual void writeCam()
	{
		// Same scheme as write, for the camera file: six values per line in the order readCamData
		// parses. It writes the live contentCam without handSet and the loaded resultCam with it,
		// bounded by contentCam.Length.
		string filePath = Application.streamingAssetsPath + "/LevelsData/" + NameCam + ".data";
		string[] contentResult = new string[contentCam.Length];

		if(!System.IO.File.Exists(filePath))
			System.IO.File.Create(filePath).Dispose();
		for (var i = 0; i < contentCam.Length; i++)
		{  
			if (handSet == false) { 
				contentResult [i] = string.Empty + contentCam [i].pos.x.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + contentCam [i].pos.y.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + contentCam [i].pos.z.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + contentCam [i].rot.x.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + contentCam [i].rot.y.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + contentCam [i].rot.z.ToString(CultureInfo.InvariantCulture);
			} else {
				contentResult [i] = string.Empty + resultCam [i].pos.x.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + resultCam [i].pos.y.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + resultCam [i].pos.z.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + resultCam [i].rot.x.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + resultCam [i].rot.y.ToString(CultureInfo.InvariantCulture);
				contentResult [i] = contentResult [i] + " " + resultCam [i].rot.z.ToString(CultureInfo.InvariantCulture);
			}
		}
		System.IO.File.WriteAllLines(filePath, contentResult);
	}
}
