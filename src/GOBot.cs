using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;


using SmartLocalization;

[System.Serializable]
public class GOBot : MonoBehaviour {

 	public float chance;
 	
	private int round = 1;
	private int countAd;//Reklama
	private int deltaWR = 4;
	public int chanceBOTWin = 0;

	private int maxSkilPlayer = 0;
	public float QmaxSP = 0;	
	private int maxSkill = 0;
 
 	public MissionOnLevel trick;
	 
	private bool isSet = false;

	public void Start() { setValues(); }

	public void createRoom(){ 
		// Slot 0 always holds the bot, under id "1", and slot 1 holds this device. Results sent
		// with "1" therefore score slot 0.
		BOT.players.Add("1");
		BOT.players.Add(SystemInfo.deviceUniqueIdentifier);

		BOT.logins.Add(getBotName());
		BOT.logins.Add(Player.login);

		BOT.agree[0] = 1;
		BOT.scores[0] = 0;
		BOT.scores[1] = 0;
		// The room is the bot's from now on (GOB.Start, UIGOB.ChangeObject read EnableBot).
		PlayerPrefs.SetInt("EnableBot", 1);

		Debug.Log("Create room bot");
		this.setAgree(1);
	}

	public void setValues(){
		string xml = Server.GOBApi.getBotSettings();
	      
		XMLParse xmlparse = new XMLParse();

		xmlparse.setXml(xml);

		deltaWR = int.Parse(xmlparse.getValue("/root/deltaWR"));
		chanceBOTWin = int.Parse(xmlparse.getValue("/root/chanceBOTWin"));
		maxSkill = (int)(Player.raiting + int.Parse(xmlparse.getValue("/root/maxSkill")));

		QmaxSP = float.Parse(xmlparse.getValue("/root/QmaxSP"));

		// Player skill cap example: raiting 10 with QmaxSP 2.5 gives (10 + 1) * 2.5 = 27.
		maxSkilPlayer = (int)((Player.raiting + 1) * QmaxSP);

		// Only values above 50 are cut down to 40. Values from 41 to 50 stay as they are.
		if(maxSkilPlayer > 50) maxSkilPlayer = 40;

		isSet = true;
	}
		 
	private string getBotName() {
      	// The integer Random.Range excludes its upper bound, so num runs from 1 to 2331, matching
      	// the num attributes in the name file.
      	int num = UnityEngine.Random.Range(1, 2332);		

		XmlDocument doc = new XmlDocument();

		// The name base is the server's (Server.downloadBaseOfBotName), kept here once downloaded.
		if (!System.IO.File.Exists(Application.persistentDataPath + "/bot_name_base_local.xml"))
			System.IO.File.WriteAllText(Application.persistentDataPath + "/bot_name_base_local.xml", Server.downloadBaseOfBotName());
	    doc.Load (Application.persistentDataPath + "/bot_name_base_local.xml");
		
		string str = doc.SelectSingleNode ("/data/login/name[@num=\""+num+"\"]").InnerText;

		return str;
	}

	public  void invite() { }

	private void selectTrick() { 
 
		setChance();

		BOT.currentTrick = trick.getGenTrick((int)chance);

		Debug.Log("BOT raiting: "+chance);
		BOT.countResult = 1;
	}

	public void setChance(){ 

		// The first round and every deltaWR-th round use chance 1. Otherwise about chanceBOTWin
		// percent of rolls take a skill below maxSkilPlayer, and the rest fall between
		// maxSkilPlayer and maxSkill. For example, with chanceBOTWin 30, the rolls 70..99 hit the
		// low band.
		if(round == 1 || round % deltaWR == 0) chance = 1;
		else {
			int chancePlayer = UnityEngine.Random.Range(0, 100);

			if(chancePlayer >= (100 - chanceBOTWin)) chance = UnityEngine.Random.Range(0, maxSkilPlayer);
			else chance = UnityEngine.Random.Range(maxSkilPlayer, maxSkill);
		}
	}

	//-----
	public void setAgree(int agree) {

		if(agree == 1){
			BOT.agree.Add(agree);

			this.selectTrick();
		}
	}

	private void setScore(string deviceID){
		
		int numPlayer = getPlayerNum(deviceID);

		BOT.scores[numPlayer] = int.Parse(string.Empty + BOT.scores[numPlayer]) + 1;
	}

	private int getPlayerNum(string deviceID){
		
		for(int i=0; i<BOT.players.length; i++)
			if(object.Equals(BOT.players[i], deviceID)) return i;

		// An unknown device id falls back to slot 0, the bot.
		return 0;
	}

	private object runTrick(string trick){
		
		int chanceResult = 0;

		string[] words = trick.Split(new string[]{"|"}, StringSplitOptions.None);

		// A line of no jump and one air trick is always landed; words[0] is compared as the text it is.
		if(words[0] == "0" && words.Length < 3){
			StartCoroutine(sendResult("1", 0));
		} 

		else {

			chanceResult = UnityEngine.Random.Range(1, 100);

			// Random.Range(1, 100) yields 1..99, so the bot scores when the roll is at or below
			// chanceBOTWin. For example, 30 gives 30 winning rolls out of 99.
			if(chanceResult <= chanceBOTWin) StartCoroutine(sendResult("1", 1));
			else if(chanceResult >= chanceBOTWin) StartCoroutine(sendResult("1", 0));
		}
	 
		return null;
	}

	public int nextRun(int RunNow){
		int step = 1;
		int found = 0;
		int countPlayers = BOT.players.length;

		while(found == 0){					
			// Seats with four letters are out and skipped (scores, not the players' ids, hold the
			// letters), and the index wraps around the player count.
			if(object.Equals(BOT.scores[(RunNow + step) % countPlayers], 4)) step++;

			else found = 1;
		}

		return (RunNow + step) % countPlayers;
	}

	//-----
	public IEnumerator sendResult(string deviceID, int result) {
	 
		if(result == 1) setScore(deviceID);

		// A round ends once every player except the reporter has a result. The turn then moves on,
		// and the bot picks a new trick only when the turn comes back to slot 0, after a 5 to 9
		// second wait.
		if(BOT.countResult + 1 == BOT.players.length) {		
		    BOT.run = nextRun(BOT.run);

			BOT.countResult = 0;
			BOT.currentTrick = "NULL";

			round += 1;

			if(BOT.run == 0) {
				yield return new WaitForSeconds(UnityEngine.Random.Range(5, 10));
				this.selectTrick();
			}
		}
		else BOT.countResult += 1;
	}

	public IEnumerator setTrick(string trick){
		// "0": the player set no trick. The turn passes on (nextRun's result was dropped), to the
		// bot, which sets one, as at the end of a round.
		if(trick == "0") {
			BOT.run = nextRun(BOT.run);
			if(BOT.run == 0) this.selectTrick();
		}
		else {
			BOT.currentTrick = trick;
			BOT.countResult = 1; 

			yield return new WaitForSeconds(UnityEngine.Random.Range(5, 10));

			runTrick(trick);
		}
	}
}
