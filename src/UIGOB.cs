/*
 * Keeps a set of game rooms, each a roomsData record, saved as XML in gob.kod and mirrored into
 * PlayerPrefs for the room that is open. Start makes one prefab instance per allowed room under
 * mask, loads the file, then opens a room through ChangeObject. ChangeObject copies PlayerPrefs
 * back into the room being left, enables the GOB component of the chosen instance only (and its
 * GOBot component where EnableBot is 1), then loads that room's values into PlayerPrefs.
 * WriteCurPrefs saves the file after each copy, so PlayerPrefs and gob.kod change together.
 * Invites arrive through invite and are answered with InviteAgree or IviteDontAgree.
 */
using UnityEngine;
using UnityEngine.UI;

using System.IO;

using System;

using System.Text;

using SmartLocalization;

/// <summary>
/// One room's saved state. Every field but getUpdate has a PlayerPrefs key that LoadCurPrefs and
/// WriteCurPrefs copy it to and from; getUpdate only moves between this record and gob.kod.
/// </summary>
[System.Serializable]
public class roomsData  { 
	public string ID;

	public int level;
	public string TrickForGOB;

	public int lastRun;
	public int GOBRun;

	public string NameTrickForGOB;

	public int EnableBot;
	public int PlayPlayer;

	public string BotTrick;
	public int BotSendResult;

	public int getUpdate;
}

[System.Serializable]
public class UIGOB : MonoBehaviour {

	public Swype swype;
	public UISlides slides;

	public Scrollbar scrollbar;
	
	public GameObject prefab;
	public GameObject mask;

	/// <summary>
	/// Rooms in use; ChangeObject only touches the first countRoom children of mask and spaces the
	/// scrollbar by this number.
	/// </summary>
	public int countRoom;

	/// <summary>
	/// Index of the open room, both in data and among mask's children.
	/// </summary>
	public int curObject;
	public roomsData[] data;

	public Sprite[] locationTexture;
	public Image locationRect;

	/// <summary>
	/// Number of room instances made, and the count at which CreateNewRoom hides its button.
	/// </summary>
	public int limitRoom = 1;

	public GameObject disActive;
	public GameObject notificationRect;
	/// <summary>
	/// Holds words[1] of the last invite until the player answers it.
	/// </summary>
	string dataGCM;

	/// <summary>
	/// Set when a different room is chosen; ChangeLocation fades the location image out, swaps its
	/// sprite and clears this flag.
	/// </summary>
	public bool change;
	
	public void Start() {
 
		if(!Server.isConnect) disActive.SetActive(true);

		if(!PlayerPrefs.HasKey("countRoom")) PlayerPrefs.SetInt("countRoom", 0);

    	// InstanceRooms runs while countRoom still has its serialized value, so the scrollbar's
    	// step count comes from that; LastRoomOpen reads countRoom from PlayerPrefs afterwards.
    	InstanceRooms();
 
   		loadData();
		LastRoomOpen();

		// With a game under way, the values now in PlayerPrefs are stored into the open room and
		// saved.
		if(PlayerPrefs.GetInt("GOBPlay") == 1) WriteCurPrefs(curObject);
	}

	public void LoadCurPrefs(int num){
		PlayerPrefs.SetString("RoomID", data[num].ID);
		PlayerPrefs.SetInt("GOBLocation", data[num].level);
		PlayerPrefs.SetString("TrickForGOB", data[num].TrickForGOB);
		PlayerPrefs.SetInt("lastRun", data[num].lastRun);
		PlayerPrefs.SetInt("GOBRun", data[num].GOBRun);
		PlayerPrefs.SetString("NameTrickForGOB", data[num].NameTrickForGOB);
		PlayerPrefs.SetInt("LocationGOB", data[num].level);
		PlayerPrefs.SetInt("EnableBot", data[num].EnableBot);
		PlayerPrefs.SetInt("PlayPlayer", data[num].PlayPlayer);
		PlayerPrefs.SetString("BotTrick", data[num].BotTrick);
		PlayerPrefs.SetInt("BotSendResult", data[num].BotSendResult); 
	}
 

	public void WriteCurPrefs(int num){
		data[num].ID = PlayerPrefs.GetString("RoomID");
		data[num].level = PlayerPrefs.GetInt("GOBLocation");
		data[num].TrickForGOB = PlayerPrefs.GetString("TrickForGOB");
		data[num].lastRun = PlayerPrefs.GetInt("lastRun");
		data[num].GOBRun = PlayerPrefs.GetInt("GOBRun");
		data[num].NameTrickForGOB = PlayerPrefs.GetString("NameTrickForGOB");
		// This overwrites the GOBLocation value read above, so LocationGOB decides the room's
		// level.
		data[num].level = PlayerPrefs.GetInt("LocationGOB");
		data[num].EnableBot = PlayerPrefs.GetInt("EnableBot");
		data[num].PlayPlayer = PlayerPrefs.GetInt("PlayPlayer");
		data[num].BotTrick = PlayerPrefs.GetString("BotTrick");
		data[num].BotSendResult = PlayerPrefs.GetInt("BotSendResult");

		// Each call rewrites gob.kod, so every room change saves all rooms.
		SaveData();
	}

	public void CreateNewRoom(){
		PlayerPrefs.SetInt("GOBPlay", 0);

		LoadCurPrefs(0);

		// The button is found by its object name and hidden once the room count reaches the limit.
		if(countRoom == limitRoom) GameObject.Find("CreateNewRoom").SetActive(false);
	}

	public void invite(string dat){
		// The invite string is split on its first two "_": part 1 is kept as the room data and
		// part 2, the rest, is the inviter's login, which replaces "*" in the text.
		string[] words = dat.Split(new string[]{"_"}, 3, StringSplitOptions.None);

		dataGCM = words[1];
		string inviterLogin = words[2];
		Text textInvite = (Text)notificationRect.transform.GetChild(0).GetComponent(typeof(Text));

		textInvite.text = textInvite.text.Replace("*", inviterLogin);
		notificationRect.SetActive(true);
	}

	public void InviteAgree() { 
		// RoomID is set before ChangeObject, whose first step copies PlayerPrefs into the open
		// room, so the room takes dataGCM as its ID and is then fetched with it.
		PlayerPrefs.SetString("RoomID", dataGCM); 
		Text textInvite = (Text)notificationRect.transform.GetChild(0).GetComponent(typeof(Text));

		textInvite.text = PlayerPrefs.GetString("RoomID"); 

		Server.GOBApi.setAgree(1); 
		PlayerPrefs.SetInt("GOBPlay", 1);
		ChangeObject(curObject);
	}

	public void IviteDontAgree() { 
		// dataGCM holds the room id alone (invite split the message), so it is not split again.
		PlayerPrefs.SetString("RoomID", dataGCM); 
		// setAgree(0) is sent while RoomID holds dataGCM; the LoadCurPrefs call below replaces it.
		Server.GOBApi.setAgree(0);

		// The open room's state comes back; countRoom is one past the last room.
		LoadCurPrefs(curObject);
	}
	
	public void UpdateRoom(string numRoom){
		// Updates for any room other than the open one are ignored.
		if(data[curObject].ID == numRoom) ChangeObject(curObject);
	}

	public void LastRoomOpen(){
		int num = 0;

		for(int i=0; i<data.Length; i++)
			if(PlayerPrefs.GetString("RoomID") == data[i].ID) num = i;
		
		// ChangeObject loops over countRoom children and spaces the scrollbar by it, so it is read
		// before that call.
		countRoom = PlayerPrefs.GetInt("countRoom");
		num = 0;

		ChangeObject(num);
	}

	public void Update() {
		
		// Only while slide 2 is shown. Room i sits at y 145 - 145i inside mask, so moving mask's y
		// toward 145 * curObject brings the open room to 145; for example, curObject 2 moves mask
		// to 290 and room 2 from -145 to 145. Each frame closes 3 * deltaTime of the gap, about 5%
		// at 60 fps.
		if(slides.curObject == 2) {
			mask.GetComponent<RectTransform>().anchoredPosition = new Vector2(
				mask.GetComponent<RectTransform>().anchoredPosition.x,
				Mathf.Lerp(mask.GetComponent<RectTransform>().anchoredPosition.y, 145 * curObject, 3 * Time.deltaTime)
			);

			ChangeLocation();

		}
	}
	//-----
	public void loadData() {
		
		// A missing file means a first run: the current data is written out and countRoom starts
		// at 1.
		if(File.Exists(Application.persistentDataPath + "/gob.kod")){
			Debug.Log("Load gob config");
			XMLParse xmlparse = new XMLParse();
				xmlparse.loadXml("file:///" + Application.persistentDataPath + "/gob.kod");

			// SaveData writes count as data.Length, so data must hold at least that many entries.
			int roomCount = int.Parse(  xmlparse.getAttributes("/data", "count")  );

			for(int i=0; i<roomCount; i++){

				// Rooms are numbered from 1 in the file and from 0 in data.
				data[i].ID = xmlparse.getValue("/data/room[@num=\"" + (i+1) + "\"]/ID");

				data[i].level = int.Parse(xmlparse.getValue("/data/room[@num=\"" + (i+1) + "\"]/level"));
				data[i].TrickForGOB = xmlparse.getValue("/data/room[@num=\"" + (i+1) + "\"]/tfg");
				
				data[i].lastRun = int.Parse(xmlparse.getValue("/data/room[@num=\"" + (i+1) + "\"]/lastRun"));
				data[i].GOBRun = int.Parse(xmlparse.getValue("/data/room[@num=\"" + (i+1) + "\"]/GOBRun"));
				data[i].NameTrickForGOB = xmlparse.getValue("/data/room[@num=\"" + (i+1) + "\"]/NameTrickForGOB");

				data[i].EnableBot = int.Parse(xmlparse.getValue("/data/room[@num=\"" + (i+1) + "\"]/EnableBot"));
				data[i].PlayPlayer = int.Parse(xmlparse.getValue("/data/room[@num=\"" + (i+1) + "\"]/PlayPlayer"));
				data[i].BotTrick = xmlparse.getValue("/data/room[@num=\"" + (i+1) + "\"]/BotTrick");
				data[i].BotSendResult = int.Parse(xmlparse.getValue("/data/room[@num=\"" + (i+1) + "\"]/BotSendResult"));
				data[i].getUpdate = int.Parse(xmlparse.getValue("/data/room[@num=\"" + (i+1) + "\"]/getUpdate"));
			}

		} else {
			Debug.Log("New gob config");

		    SaveData();
			PlayerPrefs.SetInt("countRoom", 1);
		}
	}

	//-----
	public void SaveData() {
		
		XMLParse xmlparse = new XMLParse();

		// Values are joined into the text as they are. count equals data.Length and each room's
		// num is its index plus one, matching loadData's queries.
		string str = "<?xml version=\"1.0\"?>" + "<data count=\"" + data.Length + "\">";

		for(int i=0; i<data.Length; i++) {
			
			str += "<room num=\"" + (i+1) + "\">"; 
				str += "<ID>" + data[i].ID + "</ID>" +
					   "<level>" + data[i].level + "</level>" +
					   "<tfg>" + data[i].TrickForGOB + "</tfg>" +
					   "<lastRun>" + data[i].lastRun + "</lastRun>" +
					   "<GOBRun>" + data[i].GOBRun + "</GOBRun>" +
					   "<NameTrickForGOB>" + data[i].NameTrickForGOB + "</NameTrickForGOB>" +
					   "<EnableBot>" + data[i].EnableBot + "</EnableBot>" +
					   "<PlayPlayer>" + data[i].PlayPlayer + "</PlayPlayer>" +
					   "<BotTrick>" + data[i].BotTrick + "</BotTrick>" +
					   "<BotSendResult>" + data[i].BotSendResult + "</BotSendResult>" +
					   "<getUpdate>" + data[i].getUpdate + "</getUpdate>";
			str += "</room>";
		}

		str += "</data>";

		xmlparse.setXml(str);
		xmlparse.Save(Application.persistentDataPath + "/gob.kod");

		Debug.Log("Save gob data");
	}

	//------
	public void InstanceRooms() {
		
		for(int i=0; i<limitRoom; i++){
			// ChangeObject finds room i as mask child i, so creation order is room order.
			var instance =  Instantiate(prefab);
			instance.transform.SetParent(mask.transform, true);
			
			// Room i is placed at y 145 - 145i, giving 145, 0 and -145 for rooms 0 to 2. The scale
			// is reset because SetParent with worldPositionStays true keeps the world scale.
			instance.GetComponent<RectTransform>().anchoredPosition = new Vector2(40, i * -145 + 145);
			instance.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		}

		scrollbar.numberOfSteps = countRoom;
	}

	//-----
	public void ChangeObject(int num) {
		// The room being left takes PlayerPrefs' current values before curObject moves on.
		WriteCurPrefs(curObject);

		if(curObject != num) change = true;

		curObject = num;
	
		for(int i=0; i<countRoom; i++) { 

			GOB gob = (GOB)mask.transform.GetChild(i).GetComponent("GOB");
			GOBot gobot = (GOBot)mask.transform.GetChild(i).GetComponent("GOBot");

			if(i == num) {
				gob.enabled = true;
				
				// A room with a server id is fetched with that id. Otherwise, with GOBPlay 0 the
				// room is started fresh, and with GOBPlay 1 its current state is fetched.
				if(data[i].ID != string.Empty && data[i].ID != "-1") { PlayerPrefs.SetString("RoomID", data[i].ID); gob.getInfo(); }
				else if(PlayerPrefs.GetInt("GOBPlay") == 0)gob.StartRoom();
				else gob.getInfo();

				// The bot runs only in rooms marked EnableBot 1.
				if(data[i].EnableBot == 1) gobot.enabled = true; else gobot.enabled = false;

			} else { 
				gob.enabled = false;  
				gobot.enabled = false;
			}
		}

		// The chosen room's values replace the left room's in PlayerPrefs, after GOB.getInfo or
		// StartRoom has already been called.
		LoadCurPrefs(curObject);

		// Room 0 maps to 1, and each later room is 1/countRoom lower; with 4 rooms, room 1 gives
		// 0.75.
		scrollbar.value = 1 - num * (1/(float)countRoom);
		if(countRoom == 1) scrollbar.gameObject.SetActive(false); else scrollbar.gameObject.SetActive(true);
		swype.swype = 0;
	}

	//-----
	public void Scroll() {
		// This turns the scrollbar value back into the index ChangeObject set it from. For example,
		// value 0.5 with 4 rooms gives 0.5 / 0.25 = 2, room 2; value 0 stays at the last room. The
		// room goes to ChangeObject, which writes back curObject, the room being left.
		int num;
		if(Mathf.RoundToInt((1 - scrollbar.value) / (1/(float)countRoom)) < countRoom) {
			num = Mathf.RoundToInt((1 - scrollbar.value) / (1/(float)countRoom));
		} else num = countRoom - 1;

		ChangeObject(num); 
	}

	//----
	public void ChangeLocation() {
		// The first else belongs to the inner if. While change is set, alpha drops by deltaTime
		// each frame, so the fade takes at most one second; at zero, the sprite becomes the room's
		// location and change clears. Otherwise alpha climbs back toward 1 the same way.
		if(change)
			if(locationRect.color.a > 0) locationRect.color = new Color(locationRect.color.r, locationRect.color.g, locationRect.color.b, Mathf.MoveTowards(locationRect.color.a, 0, Time.deltaTime));
			else { 
				change = false; 
				// level indexes locationTexture, so it must be below that array's length.
				locationRect.sprite = locationTexture[data[curObject].level];
			}
		else
			locationRect.color = new Color(locationRect.color.r, locationRect.color.g, locationRect.color.b, Mathf.MoveTowards(locationRect.color.a, 1, Time.deltaTime));
	}

	public void DeleteRoom(){
	    
		// Nothing is sent when no room id is set or the id is "0".
		if(PlayerPrefs.GetString("RoomID") != string.Empty && PlayerPrefs.GetString("RoomID") != "0") Server.GOBApi.deleteRoom(); 
	}
}
