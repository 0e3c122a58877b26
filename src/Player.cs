/*
 * Keeps the current player's profile in static fields and keeps three stores in step: the game
 * server, an encrypted XML file player.kod in the persistent data path, and PlayerPrefs, where
 * each bike's strength is stored encrypted under keys BIKE_1 to BIKE_7. check is the entry point:
 * when online it pulls settings and purchase identifiers from the server, then builds a new
 * profile, returns early for an unregistered device, or loads the local file. LoadConfig reads the
 * file into the fields and updateConfig writes them back, so the methods that spend or change a
 * value call updateConfig on success, some also calling Server.updateValue. The update flag
 * decides whether gold and skills come from the server or from the file.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Text;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine.Advertisements;

[Serializable]
public class Player : MonoBehaviour
{
	[NonSerialized]
	public static string login;
	[NonSerialized]
	public static float actutalVersion;
	[NonSerialized]
	public static string DeviceID;
	[NonSerialized]
	public static float raiting;
	[NonSerialized]
	public static int completedMission;
	[NonSerialized]
	public static int cash;
	[NonSerialized]
	public static Texture2D avatar;
	[NonSerialized]
	public static UnityScript.Lang.Array bArticle  = new UnityScript.Lang.Array();
	[NonSerialized]
	public static int gold;
	[NonSerialized]
	public static string BikeStatus ;
	[NonSerialized]
	public static int scoreUpdate ;
	[NonSerialized]
	public static int deltaGoldAds;
	[NonSerialized]
	public static int powerEnergy ;
	[NonSerialized]
	public static string playersBike ;
	[NonSerialized]
	public static bool isBan ;
	[NonSerialized]
	public static bool isSet ;
	[NonSerialized]
	public static bool isReg;
	[NonSerialized]
	public static string errMsg;
	[NonSerialized]
	public static int deltaAds ;
	[NonSerialized]
	public static string gpLink;
	[NonSerialized]
	public static string gcm_id;
	[NonSerialized]
	public static string iap_cash_tent;
	[NonSerialized]
	public static string iap_cash_oht;
	[NonSerialized]
	public static string iap_gold_ohat;
	[NonSerialized]
	public static string iap_gold_otath ; 
	[NonSerialized]
	public static string iap_cash_ft;
	[NonSerialized]
	public static string iap_gold_f;
	[NonSerialized]
	public static string iap_cash_fht;
	[NonSerialized]
	public static string iap_gold_fh;
	[NonSerialized]
	public static string iap_noads;
	[NonSerialized]
	public static string iap_doublecash;
	[NonSerialized]
	public static string iap_norepair;
	[NonSerialized]
	public static string iap_openallmaps;
	[NonSerialized]
	public static string iap_bmxtwentyfour;

	/// <summary>
	/// Stays -1 until a server reply sets it; 1 means gold and skills come from the server, 0 means
	/// the file's values win and LoadConfig pushes them up, then sets it to 1.
	/// </summary>
	[NonSerialized]
	private static   int update=-1;

	public static object check()
	{
		string xml = null;
		XMLParse xmlParse = null;
		// Online only; every reply that parses refreshes ad deltas, version, purchase identifiers
		// and mission scores, whichever branch follows.
		if (Server.isConnect) {
						xml = Server.checkLoginByDeviceID ();
						xmlParse = new XMLParse ();
						if (xmlParse.setXml (xml)) {
								deltaGoldAds = UnityBuiltins.parseInt (xmlParse.getValue ("/data/deltaGoldAds"));
								actutalVersion = UnityBuiltins.parseFloat (xmlParse.getValue ("/data/currentVersion"));
								gcm_id = xmlParse.getValue ("/data/gcm_id");
								update = UnityBuiltins.parseInt (xmlParse.getValue ("/data/update"));
								
								// Skills arrive pipe-separated, so "3|0|5" sets
								// Skills.skills[0..2] to 3, 0 and 5; that array needs at least as
								// many slots as there are pieces.
								if (update == 1) {
										gold = UnityBuiltins.parseInt (xmlParse.getValue ("/data/gold"));
										var skills = xmlParse.getValue ("/data/skills").Split (new string[] { "|" }, StringSplitOptions.None);
										for (int j=0; j<skills.Length; j ++) {
												Skills.skills [j] = UnityBuiltins.parseInt (skills [j]);
										}
								}
								
								
								gpLink = xmlParse.getValue ("/data/gpLink");
								deltaAds = UnityBuiltins.parseInt (xmlParse.getValue ("/data/regularAdsDelta"));
								iap_cash_tent = xmlParse.getValue ("/data/iap_cash_tent");
								iap_cash_oht = xmlParse.getValue ("/data/iap_cash_oht");
								iap_gold_ohat= xmlParse.getValue ("/data/iap_gold_ohat");
								iap_gold_otath= xmlParse.getValue ("/data/iap_gold_otath");
								iap_cash_ft = xmlParse.getValue ("/data/iap_cash_ft");
								iap_gold_f = xmlParse.getValue ("/data/iap_gold_f");
								iap_cash_fht = xmlParse.getValue ("/data/iap_cash_fht");
								iap_gold_fh = xmlParse.getValue ("/data/iap_gold_fh");
								iap_noads = xmlParse.getValue ("/data/iap_noads");
								iap_doublecash = xmlParse.getValue ("/data/iap_doublecash");
								iap_norepair = xmlParse.getValue ("/data/iap_norepair");
								iap_openallmaps = xmlParse.getValue ("/data/iap_openallmaps");
								iap_bmxtwentyfour = xmlParse.getValue ("/data/iap_bmxtwentyfour");
				
								PlayerPrefs.SetInt ("bestScoreMission", UnityBuiltins.parseInt (xmlParse.getValue ("/data/bestScoreMission")));
								PlayerPrefs.SetInt ("levelScoreMission", UnityBuiltins.parseInt (xmlParse.getValue ("/data/scoreOnLevelMission")));
						}

						//если игрок не найден, то нужно сделать регистрацию (если есть сеть)			
						PlayerPrefs.SetInt ("Tutor", 0);
				}
				
				// No local file and no connection leaves nothing to load, so it returns before
				// Stats.LoadConfig.
				if ((!checkPlayerConfig()) && (!Server.isConnect)) return null;
				if ((!checkPlayerConfig()) && (Server.isConnect)) {
						Stats.createPlayerConfig();
						// xml stays null offline, and this reply comes back for an unregistered
						// device; registration follows through regPlayer, which calls check again.
						// A reply that does not parse builds no profile either.
						if (xml == "ERR_NO_FOUND_USER") {
								isReg = true;
								UnityEngine.Debug.Log ("REG");
								PlayerPrefs.DeleteKey ("Tutor");
								
								// Launguage 0 sends "ru" to the server; any other value sends
								// "en".
								if (PlayerPrefs.GetInt ("Launguage") == 0)
										Server.updateValue ("language", "ru");
								else
										Server.updateValue ("language", "en");
								
								return null;
						} else if (xmlParse.setXml (xml)) {
								// New profile: identity, balances and owned articles come from the
								// server, the outfit keys get black defaults and every bike starts
								// at strength "100".
								login = xmlParse.getValue ("/data/LOGIN");
								gold = UnityBuiltins.parseInt (xmlParse.getValue ("/data/gold"));
								cash = UnityBuiltins.parseInt (xmlParse.getValue ("/data/cash"));
								completedMission = UnityBuiltins.parseInt (xmlParse.getValue ("/data/countMission"));
								setStringBArticle (xmlParse.getValue ("/data/articles"));
								
								PlayerPrefs.SetString ("helmet", Crypt.Encrypt ("helmet_black"));
								PlayerPrefs.SetString ("tshirt", Crypt.Encrypt ("tshirt_black"));
				
								PlayerPrefs.SetInt ("bestScoreMission", UnityBuiltins.parseInt (xmlParse.getValue ("/data/bestScoreMission")));
								PlayerPrefs.SetInt ("levelScoreMission", UnityBuiltins.parseInt (xmlParse.getValue ("/data/scoreOnLevelMission")));
			
						// i runs 1 to 7, covering BIKE_1 to BIKE_7.
						for (int i=1; i<8; i++) {
				
						
								PlayerPrefs.SetString ("BIKE_" + i, Crypt.Encrypt ("100"));
						}
						scoreUpdate = 0;
						playersBike = string.Empty;
						// An empty string changes nothing here, because setStringBArticle skips
						// empty pieces, so the server's articles set above stay in bArticle.
						setStringBArticle(string.Empty);
								var skills = xmlParse.getValue ("/data/skills").Split (new string[] { "|" }, StringSplitOptions.None);
								for (int i=0; i<skills.Length; i ++) {
                    						Skills.skills[i] = UnityBuiltins.parseInt(skills[i]);
                				}
						// Writes player.kod now; login is already set, so updateConfig does not
						// fall back to LoadConfig.
						updateConfig ();
								isSet = true;
				
			
						} else return null;
			
						// Game-setting defaults are applied after the file write, followed by a
						// second Stats.createPlayerConfig.
						PlayerPrefs.SetInt ("Bike", 2);
						PlayerPrefs.SetInt ("Leg", 1);
						PlayerPrefs.SetInt ("CurrentLevel", 0);
						PlayerPrefs.SetInt ("BGMusic", 1);
						PlayerPrefs.SetInt ("Music", 1);
						PlayerPrefs.SetInt ("DayBonus", 1);
						PlayerPrefs.SetInt ("DayilyLastDay", -2);
						Stats.createPlayerConfig ();

				} else {
						// A local file exists; LoadConfig runs once more below, after
						// Stats.LoadConfig.
						LoadConfig ();

				}
		Stats.LoadConfig ();
		LoadConfig();
		return null;
	}

	/// <summary>
	/// Blocks the calling frame by busy-waiting on a WWW file request, then decrypts and parses the
	/// XML into the static fields.
	/// </summary>
	private static void LoadConfig()
	{
		WWW loadFile = new WWW("file:///" + Application.persistentDataPath + "/player.kod");

		while(!loadFile.isDone)
		{

		}

		String decryptString = Crypt.Decrypt(loadFile.text);
		var xmlParse = new XMLParse();
		xmlParse.setXml(decryptString);
		login = xmlParse.getValue("/data/LOGIN");
		raiting = UnityBuiltins.parseFloat(xmlParse.getValue("/data/RAITING"));

		// Gold is read from the file only offline or when update is 0; otherwise the server value
		// from check is kept.
		if (!Server.isConnect) gold = UnityBuiltins.parseInt(xmlParse.getValue("/data/countGolden"));
		if (update == 0) gold = UnityBuiltins.parseInt(xmlParse.getValue("/data/countGolden"));
		cash = UnityBuiltins.parseInt(xmlParse.getValue("/data/countMoney"));
		completedMission = (int)UnityBuiltins.parseFloat(xmlParse.getValue("/data/completedMission"));
		BikeStatus = xmlParse.getValue("/data/BikeStatus");
		string[] strengths = BikeStatus.Split(new string[] {"|"}, StringSplitOptions.None);
		// A BikeStatus of "100|80|100" becomes BIKE_1=100, BIKE_2=80, BIKE_3=100, each encrypted
		// again.
		for (int i=0; i<strengths.Length; i++) PlayerPrefs.SetString("BIKE_" + (i+1), Crypt.Encrypt(strengths[i]));

		scoreUpdate = UnityBuiltins.parseInt(xmlParse.getValue("/data/scoreUpdate"));
		powerEnergy = UnityBuiltins.parseInt(xmlParse.getValue("/data/powerEnergy"));
		Debug.Log("Load articles" + xmlParse.getValue("/data/barticle"));
		setStringBArticle(xmlParse.getValue("/data/barticle"));

		// This pushes cash, gold and the pipe-joined skills, then sets update to 1 on both sides
		// so later loads skip this step.
		if (update == 0 && Server.isConnect) {
				Server.updateValue ("cash", cash + string.Empty);
				Server.updateValue ("gold", gold + string.Empty);
				var skill = Skills.skills [0] + string.Empty;
				for (int i=1; i<Skills.skills.length; i ++) {
						skill+="|" + Skills.skills[i] + string.Empty;
				}
				Server.updateValue ("skills", skill);
						PlayerPrefs.SetInt ("Tutor", 2);
				Server.updateValue ("update", "1");
				update = 1;
		}
		if (!PlayerPrefs.HasKey("BIKE_7")) PlayerPrefs.SetString("BIKE_7", Crypt.Encrypt("100"));
		isSet = true;
	}

	private static bool checkPlayerConfig()
	{
		return File.Exists(Application.persistentDataPath +"/player.kod");
	}

	/// <summary>
	/// Maps the server's two known error codes to messages; any other reply counts as success and
	/// check reruns to build the profile. Tutor is set to 1 after check, replacing the 0 that check
	/// sets online, and the string "true" is returned.
	/// </summary>
	public static string  regPlayer(string login, string gcm)
	{
		var result = Server.regPlayer(login, gcm);
		if (result == "ERR_LOGIN_NO_CORR") return "Please use A-z,0-9,_";
		if (result == "ERR_USER_IS_BE") return "Login used";
		
		
		check ();
		PlayerPrefs.SetInt ("Tutor", 1);
		return "true";
	}

	/// <summary>
	/// Writes the fields as one encrypted XML line to player.kod, using the tags LoadConfig reads,
	/// then saves stats. An empty login first reloads the file so the rewrite keeps the stored
	/// login.
	/// </summary>
	private static void updateConfig()
	{
		if (login == string.Empty) LoadConfig ();

		string[] writeStr = new string[1];
		// A missing BIKE_2 is taken to mean there are no bike keys at all, so all seven reset to
		// "100".
		if (!PlayerPrefs.HasKey("BIKE_2"))
		{
			for (int i = 1; i < 8; i++) PlayerPrefs.SetString("BIKE_" + i, Crypt.Encrypt("100"));
		}
		if (!PlayerPrefs.HasKey("BIKE_7")) PlayerPrefs.SetString("BIKE_7", Crypt.Encrypt("100"));
		// The BIKE_ keys hold the strengths; BikeStatus is rebuilt from them, decrypted, as seven
		// pipe-separated values.
		string strengths = Crypt.Decrypt(PlayerPrefs.GetString("BIKE_1")) + string.Empty;
				for (int i=2; i<8; i++) {
						strengths = strengths + "|" + Crypt.Decrypt (PlayerPrefs.GetString ("BIKE_" + i));
				}
		BikeStatus = strengths;

		writeStr[0] = Crypt.Encrypt("<?xml version='1.0'?><data><LOGIN>" + login + "</LOGIN><RAITING>" + raiting + "</RAITING><completedMission>" + completedMission + "</completedMission><countMoney>" + cash + "</countMoney><countGolden>" + gold + "</countGolden><BikeStatus>" + strengths + "</BikeStatus><scoreUpdate>" + scoreUpdate + "</scoreUpdate><powerEnergy>" + powerEnergy + "</powerEnergy><playersBike>" + playersBike + "</playersBike><barticle>" + getStringBArticle() + "</barticle></data>");

		File.WriteAllLines(Application.persistentDataPath + "/player.kod" , writeStr);
		Stats.updateConfig();
	}

	/// <summary>
	/// Refuses if cash would drop below zero. A positive price is spending and adds to
	/// Stats.spendCash. A zero or negative price is a credit, applied twice when DoubleCash
	/// decrypts to "yes": price -50 with cash 100 gives 200. The file is written before the server
	/// is updated.
	/// </summary>
	public static bool buyItemByCash(int price)
	{
		if ((cash - price) >= 0)
		{
			cash -= price;
			if (price > 0) Stats.spendCash += price;
			else {
				if ((PlayerPrefs.HasKey("DoubleCash")) && (Crypt.Decrypt(PlayerPrefs.GetString("DoubleCash")) == "yes"))
				cash -= price; 
			}
			updateConfig();
			Server.updateValue("cash", cash + string.Empty);
			return true;
		} else return false;
	}

	/// <summary>
	/// The first entry is kept even when empty and later empty entries are dropped, so ["a","","b"]
	/// gives "a|b".
	/// </summary>
	public static string getStringBArticle()
	{
		string result = string.Empty;
		if (bArticle.length > 0) 
		{
			result = bArticle[0] + string.Empty;
			for (int i = 1; i < bArticle.length; i++) if (!object.Equals(bArticle[i], string.Empty)) result += "|" + bArticle[i];
		}
		return result;
	}

	/// <summary>
	/// Writes pieces into bArticle by position without clearing it. Empty pieces leave their slot
	/// unchanged, and slots past the last piece keep their old values, so "a||c" sets only slots 0
	/// and 2.
	/// </summary>
	public static void setStringBArticle(string articles)
	{
		var arts = articles.Split(new string[] {"|"}, StringSplitOptions.None);
				for (int i = 0; i < arts.Length; i ++) if (arts[i] != string.Empty) bArticle[i] = arts[i];
	}

	public static bool checkBArticle(string article)
	{
		for (int i=0; i<bArticle.length; i++) if (object.Equals(bArticle[i], article)) return true;
		return false;
	}

	/// <summary>
	/// Uses the same rule as buyItemByCash but has no DoubleCash credit, and here the server is
	/// updated before the file.
	/// </summary>
	public static bool buyItemByGold(int price)
	{
		if ((gold - price) >= 0) 
		{
			gold -= price;
			if (price > 0) Stats.spendGold += price;
			Server.updateValue("gold", gold + string.Empty);
			updateConfig();

			return true;
		} else return false;
	}

	/// <summary>
	/// Lowers the strength of the bike selected in PlayerPrefs Bike, clamped at 0: strength 30
	/// minus 50 stores "0", and 30 minus 10 stores "20". A negative value raises strength, and only
	/// positive values add to Stats.damageBike; updateConfig then rebuilds BikeStatus from the
	/// keys.
	/// </summary>
	public static void changeBikeStatus(int value)
	{
		int number = PlayerPrefs.GetInt("Bike");
		if (UnityBuiltins.parseInt(Crypt.Decrypt(PlayerPrefs.GetString("BIKE_" + number))) - value <= 0) PlayerPrefs.SetString("BIKE_" + number, Crypt.Encrypt("0"));
		else PlayerPrefs.SetString("BIKE_" + number, Crypt.Encrypt(UnityBuiltins.parseInt(Crypt.Decrypt(PlayerPrefs.GetString("BIKE_" + number))) - value + string.Empty));
		string strengths = PlayerPrefs.GetString("BIKE_1") + string.Empty;
		for (int i=2; i<7; i ++) strengths = strengths + "|" + PlayerPrefs.GetString("BIKE_" + i);
		BikeStatus = strengths;
		if (value > 0) Stats.damageBike += value;
		updateConfig();
	}

	/// <summary>
	/// Returns the decrypted strength of the bike selected in PlayerPrefs Bike.
	/// </summary>
	public static int GetCurrentStrength()
	{
		return UnityBuiltins.parseInt(Crypt.Decrypt(PlayerPrefs.GetString("BIKE_" + PlayerPrefs.GetInt("Bike"))));
	}

	/// <summary>
	/// Refuses a change that would go below zero; a negative value adds to scoreUpdate.
	/// </summary>
	public static bool changeScoreUpdate(int value)
	{
		if ((scoreUpdate - value) < 0) return false;
		else
		{
			scoreUpdate -= value;
			updateConfig();
			return true;
		}
	}

	/// <summary>
	/// Pushes the new count to the server before writing the file; UpdatePlayerRaiting derives the
	/// rating from this count.
	/// </summary>
	public static void changeCompletedMission (int value)
	{
		completedMission += value;
		Server.updateValue ("countMission", completedMission + string.Empty);
		updateConfig ();
	}

	/// <summary>
	/// Uses the same rule as changeScoreUpdate: it refuses to go below zero, and a negative value
	/// adds energy.
	/// </summary>
	public static bool changePowerEnergy(int value)
	{
		if ((powerEnergy - value) < 0) return false;
		else
		{
			powerEnergy -= value;
			updateConfig();
			return true;
		}
	}

	/// <summary>
	/// The rating is the largest i+1, for i from 0 to 50, whose threshold (i+2)*i fits within
	/// completedMission: 10 missions pass 0, 3 and 8 but not 15, giving 3. A rise from 1 to 3 calls
	/// changeScoreUpdate(-2), adding 2 to scoreUpdate, and returns true. A drop or no change still
	/// stores the rating and returns false.
	/// </summary>
	public static bool UpdatePlayerRaiting()
	{
		int newRaiting = 1;
		for (int i = 0; i < 51; i++) if (0 <= completedMission - (3 + (i - 1)) * i) newRaiting = i + 1;
		if (newRaiting > raiting) 
		{
			if (newRaiting > 1) changeScoreUpdate((int)Mathf.Max(raiting, 1) - newRaiting);
			raiting = newRaiting;
			updateConfig();
			return true;
		}
		raiting = newRaiting;
		updateConfig();
		return false;
	}
}
