/*
 * Runs a turn-based trick room of up to four seats held in dataRoom, with seat 0 belonging to the
 * room's creator. getInfo fills the seats from the server's XML room description, or from the
 * static BOT fields when the bot is enabled. VisableValue then draws the seats and decides whether
 * the local player may create or play the trick. PlayerPrefs such as RoomID, GOBPlay, TrickForGOB
 * and lastRun carry this state between scenes. FixedUpdate shows the result once all but one
 * player are out.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

[System.Serializable]
public class PlayersData
{
	
	
	public string login;
	
	public string ID;
	
	/// <summary>
	/// Letters earned, from 0 to 4; a score above 3 puts the player out.
	/// </summary>
	public int score;
	
	public int agree;
}

[System.Serializable]
public class GOB : MonoBehaviour
{
	
	
	public GameObject[] checkBox;
	
	public GameObject[] delButton;
	
	public Text[] loginText;
	
	public Text[] scoreText;
	
	public int playersInRoom;
	
	public GameObject waitRect;
	
	public PlayersData[] resultSearch;
	
	/// <summary>
	/// Code reads seats 0 to 3, so the array needs at least four entries.
	/// </summary>
	public PlayersData[] dataRoom;
	
	public int run;
	
	public int count;
	
	/// <summary>
	/// VisibleTrick reads the first ten entries, so the array needs at least ten.
	/// </summary>
	public int[] trick;
	
	public Text trickText;
	
	public GameObject playButton;
	
	public Text playButtonText;
	
	public GameObject rectResult;
	
	public Text resultText;
	
	private bool isBot;
	
	private bool enabledBot;
	
	public GOBot bot;
	
	public UIGOB UI;
	
	private int fUpdate;
	
	public bool allAgree;
	
	private string namedTricks;
	
	public GOB()
	{
		playersInRoom = 2;
		allAgree = true;
		namedTricks = string.Empty;
	}
	
	// UI is found here, as UIGOB.ChangeObject may call getInfo before Start.
	public virtual void Awake()
	{
		UI = (UIGOB)GameObject.Find("GOB").GetComponent("UIGOB");
	}
	
	public virtual void Start()
	{
		// Any start other than a running online game resets lastRun to -1, which no turn equals,
		// so a past turn cannot hide PLAY.
		if (PlayerPrefs.GetInt("GOBPlay") == 1 && PlayerPrefs.GetInt("EnableBot") == 0)
		{
		}
		else
		{
			PlayerPrefs.SetInt("lastRun", -1);
		}
		if(!CheckEndGame())
		rectResult.active = false;
		VisibleDelButton();
		if (PlayerPrefs.GetInt("EnableBot") == 1)
		{
			enabledBot = true;
			getInfo();
			bot.enabled = false;
		}
		else
		{
			enabledBot = false;
			if (PlayerPrefs.GetInt("GOBPlay") == 0)
			{
				StartRoom();
			}
		}
		// Play sets PlayPlayer in bot mode. On return, a nonzero BOT.run sends the trick to the
		// bot; otherwise the result for BOT.players[1] is sent. Clearing the flag makes this
		// happen only once.
		if (PlayerPrefs.GetInt("PlayPlayer") == 1)
		{
			if (BOT.run != 0)
			{
				StartCoroutine(bot.setTrick(PlayerPrefs.GetString("BotTrick")));
			}
			else
			{
				StartCoroutine(bot.sendResult((string)BOT.players[1], PlayerPrefs.GetInt("BotSendResult")));
			}
			Debug.Log("PlayPlayer" + PlayerPrefs.GetInt("PlayPlayer"));
			PlayerPrefs.SetInt("PlayPlayer", 0);
			getInfo();
		}
	}
	
	public virtual void FixedUpdate()
	{
		fUpdate++;
		if (CheckEndGame() && !rectResult.active)
		{	
			OutResult();
		}
	}
	
	public virtual void CreateRoom(string IDenemy, string location)
	{
		string roomId = Server.GOBApi.createRoom(IDenemy, location);
		// The new room id is stored before the invite, which names the room by RoomID.
		PlayerPrefs.SetString("RoomID",roomId);
		Server.GOBApi.addPlayer(IDenemy);
		Debug.Log("Add player in room" + IDenemy);
		dataRoom[0].login = Player.login;
		dataRoom[0].agree = 1;
		// GOBManager lists Rooms.IDRooms as room buttons.
		Rooms.IDRooms[Rooms.countRoom]=roomId;
		Rooms.countRoom++;
		Debug.Log("Room id  " + roomId);
		PlayerPrefs.SetInt("lastRun",-1);
		getInfo();
		
		Dictionary<string, object> customParams = new Dictionary<string, object>(); 
		customParams.Add ("Create Room", 1);
		if(Application.isMobilePlatform)
			Analytics.CustomEvent("Game Of B.I.K.E.", customParams);
	}
	
	public virtual void AddEnemy(string IDenemy, string location)
	{
		if (IDenemy != string.Empty)
		{
			// An empty seat 1 means no room exists yet, so the first opponent creates one.
			if (dataRoom[1].login == string.Empty)
			{
				CreateRoom(IDenemy, location);
			}
			else
			{
				Server.GOBApi.addPlayer(IDenemy);
			}
			Debug.Log("Add player " + IDenemy);
			getInfo();
			VisibleDelButton();
		}
	}
	
	public virtual void getInfo()
	{
		// Data comes from the server when a room id is set and the bot is off, from the BOT fields
		// when the bot is on, and otherwise from an empty room holding only the local player.
		if (PlayerPrefs.GetString("RoomID") != "-1" && !enabledBot)
		{
			// Expected XML has /data/count, run, location and currentTrick, plus
			// /data/players/login elements keyed by num, each with deviceID, score and agree
			// attributes.
			string info = Server.GOBApi.getInfo();
			XmlDocument xml = new XmlDocument();
			Debug.Log(info);
			xml.LoadXml(info);
			count = int.Parse(xml.SelectSingleNode("/data/count").InnerText);
			Debug.Log(info);
			if (xml.SelectSingleNode("/data/run").InnerText != "NULL")
			{
				run = int.Parse(xml.SelectSingleNode("/data/run").InnerText);
			}
			// Seats 1 to 3 are cleared so removed players vanish; the loop rewrites seat 0
			// whenever count is at least 1.
			for (int i = 1; i < 4; i++)
			{
				dataRoom[i].login = string.Empty;
				dataRoom[i].agree = 0;
				dataRoom[i].score = 0;
			}
			for (int j = 0; j <= count - 1; j++)
			{
				dataRoom[j].login = xml.SelectSingleNode("/data/players/login[@num=\"" + j + "\"]").InnerText;
				dataRoom[j].ID = xml.SelectSingleNode("/data/players/login[@num=\"" + j + "\"]").Attributes["deviceID"].Value;
				dataRoom[j].score = int.Parse(xml.SelectSingleNode("/data/players/login[@num=\"" + j + "\"]").Attributes["score"].Value);
				dataRoom[j].agree = int.Parse(xml.SelectSingleNode("/data/players/login[@num=\"" + j + "\"]").Attributes["agree"].Value);
				// This is parsed inside the player loop, so with count 0 the location and trick
				// keep their old values.
				PlayerPrefs.SetInt("LocationGOB", int.Parse(xml.SelectSingleNode("/data/location").InnerText));
				// Example: "3|7|12" gives trick 3, 7, 12 followed by zeros; "NULL" leaves every
				// entry 0.
				string[] trickParts = xml.SelectSingleNode("/data/currentTrick").InnerText.Split("|"[0]);
				PlayerPrefs.SetString("TrickForGOB", xml.SelectSingleNode("/data/currentTrick").InnerText);
				for (int k = 0; k < trick.Length; k++)
				{
					trick[k] = 0;
				}
				if (PlayerPrefs.GetString("TrickForGOB") != "NULL")
				{
					for (int l = 0; l < trickParts.Length; l++)
					{
						trick[l] = int.Parse(trickParts[l]);
					}
				}
				VisibleTrick();
			}
		}
		else if (enabledBot)
		{
			int seat = 1;
			while (seat < 4)
			{
				dataRoom[seat].login = string.Empty;
				dataRoom[seat].agree = 0;
				dataRoom[seat].score = 0;
				seat++;
			}
			// BOT.players, scores and agree are read at the same seat index, so each needs at
			// least logins.length entries.
			count = BOT.logins.length;
			Debug.Log("CountBOT: " + count);
			for (int m = 0; m < count; m++)
			{
				dataRoom[m].login = (string)BOT.logins[m];
				dataRoom[m].ID = (string)BOT.players[m];
				dataRoom[m].score = (int)BOT.scores[m];
				dataRoom[m].agree = (int)BOT.agree[m];
			}
			run = BOT.run;
			PlayerPrefs.SetString("TrickForGOB",BOT.currentTrick);
			Debug.Log("Trick: " + BOT.currentTrick);
			string[] trickParts = BOT.currentTrick.Split("|"[0]);
			// RoomID "-1" keeps later calls off the server branch and keys GOBPaid by "-1".
			PlayerPrefs.SetString("RoomID","-1");
			for (int n = 0; n < trick.Length; n++)
			{
				trick[n] = 0;
			}
			if (PlayerPrefs.GetString("TrickForGOB") != "NULL")
			{
				for (int y = 0; y < trickParts.Length; y++)
				{
					trick[y] = int.Parse(trickParts[y]);
				}
			}
			VisibleTrick();
		}
		else
		{
			for (int i = 0; i < 4; i++)
			{
				dataRoom[i].login = string.Empty;
				dataRoom[i].agree = 0;
				dataRoom[i].score = 0;
			}
			StartRoom();
		}
		VisableValue();
		// This marks a game as in progress, so a later Start keeps lastRun.
		if (!enabledBot)
		{
			PlayerPrefs.SetInt("GOBPlay", 1);
		}
		UI.WriteCurPrefs(UI.curObject);
		UI.SaveData();
		Debug.Log("getInfo last run:"+PlayerPrefs.GetInt("lastRun"));
	}
	
	public virtual void VisableValue()
	{
		// Only occupied seats can clear allAgree.
		allAgree = true;
		for (int i = 0; i < loginText.Length; i++)
		{
			if (dataRoom[i].login != string.Empty)
			{
				loginText[i].text = (i + 1) + ". " + dataRoom[i].login;
				checkBox[i].transform.parent.gameObject.SetActive(true);
				if (dataRoom[i].agree == 0)
				{
					checkBox[i].SetActive(false);
					allAgree = false;
				}
				else
				{
					checkBox[i].SetActive(true);
				}
				scoreText[i].text = VisibleScore(dataRoom[i].score);
				if (run == i)
				{
					loginText[i].color = new Color(0, 0.89f, 0.89f);
				}
				else
				{
					loginText[i].color = Color.white;
				}
			}
			else
			{
				loginText[i].text = string.Empty;
				checkBox[i].SetActive(false);
				checkBox[i].transform.parent.gameObject.SetActive(false);
				scoreText[i].text = string.Empty;
			}
		}
		// && binds before ||, giving two cases. CREATE shows when it is the local player's turn,
		// all have agreed, no trick exists and seat 1 is filled. PLAY shows when a trick exists,
		// it is another player's turn, and lastRun differs from run. Example: with the local
		// player in seat 1 and run 0, Play stores lastRun 0, and the button stays hidden until run
		// changes.
		if (Player.login == dataRoom[run].login && allAgree && PlayerPrefs.GetString("TrickForGOB") == "NULL" && dataRoom[1].login != string.Empty ||
		    PlayerPrefs.GetString("TrickForGOB") != "NULL" && Player.login != dataRoom[run].login && PlayerPrefs.GetInt("lastRun") != run)
		{
			playButton.SetActive(true);
			if (PlayerPrefs.GetString("TrickForGOB") == "NULL")
			{
				playButtonText.text = "CREATE trick";
			}
			else
			{
				playButtonText.text = "PLAY";
			}
			waitRect.SetActive(false);
		}
		else
		{
			waitRect.SetActive(true);
			playButton.SetActive(false);
		}
		// Once the local player has more than 3 letters, or the game has ended, neither the button
		// nor the wait panel shows; FindNum falls back to seat 0.
		if (dataRoom[FindNum()].score > 3 || CheckEndGame())
		{
			waitRect.SetActive(false);
			playButton.SetActive(false);
		}
		VisibleDelButton();
	}
	
	public virtual int FindNum()
	{
		for (int i = 0; i < 4; i++)
		{
			if (Player.login == dataRoom[i].login)
			{
				return i;
			}
		}
		return 0;
	}
	
	public virtual string VisibleScore(int score)
	{
		// Each point shows two characters: score 2 gives "B.I." and score 4 gives all eight. A
		// score outside 0 to 4 makes Substring throw.
		string value = "B.I.K.E.";
		return value.Substring(0, score * 2);
	}
	
	public virtual void Play(int level)
	{
		PlayerPrefs.SetInt("LevelForLoad", PlayerPrefs.GetInt("LocationGOB") + 2);
		PlayerPrefs.SetInt("GOBPlay", 1);
		PlayerPrefs.SetInt("GOBRun", run);
		PlayerPrefs.SetInt("CreateTrickGOB", 0);
		// Setting lastRun to run hides PLAY on return until the turn moves on.
		PlayerPrefs.SetInt("lastRun", run);
		PlayerPrefs.SetInt("GOBSecondChance", 0);
		if (Player.login == dataRoom[run].login && PlayerPrefs.GetString("TrickForGOB") == "NULL")
		{
			PlayerPrefs.SetInt("CreateTrickGOB", 1);
		}
		// This makes Start report to the bot when this scene loads again.
		if (enabledBot)
		{
			PlayerPrefs.SetInt("PlayPlayer", 1);
		}
		Application.LoadLevelAsync("splash");
	}
	
	public virtual void VisibleTrick()
	{
		for (int i = 0; i < 10; i++)
		{
			NameTrick.trick[i] = trick[i];
		}
		NameTrick.NamedTrick();
		if (PlayerPrefs.GetString("TrickForGOB") != "NULL")
		{
			trickText.text = NameTrick.namedTricks;
			Debug.Log("VisibleTrick " );
		}
		else
		{
			trickText.text = string.Empty;
		}
		PlayerPrefs.SetString("NameTrickForGOB", NameTrick.NamedTrick());
	}
	
	public virtual bool CheckEndGame()
	{
		// Example: count 3 with scores 4, 4, 1 gives outCount 2, so the game ends; a single seat
		// never ends it.
		int outCount = 0;
		for (int i = 0; i < count; i++)
		{
			if (dataRoom[i].score > 3)
			{
				outCount++;
			}
		}
		return outCount == count - 1 && count > 1;
	}
	
	public virtual int CheckWinNum()
	{
		// Returns the first seat with fewer than four letters, or 0 if there is none.
		int seat = 0;
		while (seat < count)
		{
			if (dataRoom[seat].score < 4)
			{
				return seat;
			}
			seat++;
		}
		return 0;
	}
	
	public virtual void OutResult()
	{
		// Activating the panel stops FixedUpdate from calling this again.
		rectResult.SetActive(true);
		int win = CheckWinNum();
		if (dataRoom[win].login != Player.login)
		{
			resultText.text = "You lose!";
		}
		else
		{
			resultText.text = "You win! " + "\n" + " + 70 coins";
			// The win is paid once: GOBPaid keeps the room paid for, so opening it again pays nothing.
			if (PlayerPrefs.GetString("GOBPaid") != PlayerPrefs.GetString("RoomID"))
			{
				Player.buyItemByCash(-70);
				Player.changeCompletedMission(1);
			}
			PlayerPrefs.SetString("GOBPaid", PlayerPrefs.GetString("RoomID"));
		}
		Dictionary<string, object> customParams = new Dictionary<string, object>(); 
		customParams.Add ("End game", 1);
		// Only the client seated at 1 sends the end-game event.
		if(dataRoom[1].login == Player.login)
			Analytics.CustomEvent("Game Of B.I.K.E.", customParams);
	}
	
	public virtual void Exit()
	{
		// Only the creator deletes the room on the server.
		if (Player.login == dataRoom[0].login)
		{
			delRoom();
		}
		PlayerPrefs.SetInt("CreateTrickGOB", 0);
		PlayerPrefs.SetInt("GOBPlay", 0);
		PlayerPrefs.SetInt("RoomID", 0);
		PlayerPrefs.SetInt("EnableBot", 0);
		// The next game in a room of the same id (the bot's "-1") is paid again.
		PlayerPrefs.DeleteKey("GOBPaid");
		for (int i = 0; i < 4; i++)
		{
			dataRoom[i].login = string.Empty;
			dataRoom[i].agree = 0;
			dataRoom[i].score = 0;
		}
		Application.LoadLevel(1);
	}
	
	public virtual void delRoom()
	{
		Server.GOBApi.deleteRoom();
		Debug.Log("Delete room");
	}
	
	public virtual void StartRoom()
	{
		dataRoom[0].login = Player.login;
		dataRoom[0].agree = 1;
		VisableValue();
	}
	
	public virtual void VisibleDelButton()
	{
		// The creator gets one delete button for each other player.
		for (int g = 0; g < delButton.Length; g++)
		{
			delButton[g].SetActive(false);
		}
		if (Player.login == dataRoom[0].login)
		{
			for (int i = 0; i < count - 1; i++)
			{
				delButton[i].SetActive(true);
			}
		}
	}
	
	public virtual void DeletePlayer(int seat)
	{
		// Removes the player by device ID, then reloads the seats.
		Server.GOBApi.deletePlayer(dataRoom[seat].ID);
		Debug.Log(dataRoom[seat].ID);
		getInfo();
		VisibleDelButton();
	}
}
