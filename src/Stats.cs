/*
 * Keeps play statistics in static fields and stores them as an encrypted XML document in stats.kod
 * under persistentDataPath. LoadConfig reads and parses the file. createPlayerConfig writes a
 * zeroed document and then loads it. updateConfig adds the elapsed time and rewrites the whole
 * file. The score adders load first when gamePlayed is 0, then update the sum and count behind
 * each average.
 */
using UnityEngine;

[System.Serializable]
public class Stats : MonoBehaviour
 {
	public static float timePlayed;
	public static int gamePlayed;
	public static int crash;
	public static int spendCash;
	public static int spendGold;
	public static int damageBike;

	public static int sumLevelScore;
	private static int countLevelScore;
	public static int sumBestScore;
	private static int countBestScore;

	private static float defTime;

	public static void AddLevelScore(int score){
	// The file is read first, so the new score is added to the saved sums rather than to zero.
	if(gamePlayed==0)
	LoadConfig();
	sumLevelScore+=score;
	countLevelScore++;
	updateConfig();
	}

	public static int GetAvaregeLevelScore(){
	// A zero count returns 0 instead of dividing; otherwise, for example, a sum of 1250 over 3
	// gives 416.67, which rounds to 417.
	if(countLevelScore==0)
	return 0;
	else
	return Mathf.RoundToInt((float)sumLevelScore/countLevelScore);
	}

	public static void AddBestScore(int score){
	if(gamePlayed==0)
	LoadConfig();
	sumBestScore+=score;
	countBestScore++;
	updateConfig();
	}

	public static int GetAvaregeBestScore(){
	if(countBestScore==0)
	return 0;
	else
	return Mathf.RoundToInt((float)sumBestScore/countBestScore);
	}

	public static void LoadConfig()
        {
	   var w = new WWW("file:///" +Application.persistentDataPath+"/stats.kod");
           while(!w.isDone) {}
	    var file = Crypt.Decrypt(w.text);
	   // With defTime at 0, the next updateConfig adds all Time.time since startup to the loaded
	   // timePlayed.
	   defTime=0;
	    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
	    xmlDoc.XmlResolver = null;
	    xmlDoc.LoadXml(file);
	    // Each node must exist; a missing one makes SelectSingleNode return null, and the
	    // InnerText access throws.
	    timePlayed=float.Parse(xmlDoc.SelectSingleNode("/settings/timePlayed").InnerText);
	    gamePlayed=int.Parse(xmlDoc.SelectSingleNode("/settings/gamePlayed").InnerText);
	    crash=int.Parse(xmlDoc.SelectSingleNode("/settings/crash").InnerText);
	    spendCash=int.Parse(xmlDoc.SelectSingleNode("/settings/spendCash").InnerText);
	    spendGold=int.Parse(xmlDoc.SelectSingleNode("/settings/spendGold").InnerText);
	    damageBike=int.Parse(xmlDoc.SelectSingleNode("/settings/damageBike").InnerText);
	    sumBestScore=int.Parse(xmlDoc.SelectSingleNode("/settings/sumBestScore").InnerText);
	    countBestScore=int.Parse(xmlDoc.SelectSingleNode("/settings/countBestScore").InnerText);
	    sumLevelScore=int.Parse(xmlDoc.SelectSingleNode("/settings/sumLevelScore").InnerText);
	    countLevelScore=int.Parse(xmlDoc.SelectSingleNode("/settings/countLevelScore").InnerText);
        }

        public static void createPlayerConfig ()
        {
		
		string[] lines = new string[1];
            	lines[0] = Crypt.Encrypt("<?xml version='1.0'?><settings><timePlayed>0</timePlayed><gamePlayed>0</gamePlayed><crash>0</crash><spendCash>0</spendCash><spendGold>0</spendGold><damageBike>0</damageBike>"+
		"<sumLevelScore>0</sumLevelScore><countLevelScore>0</countLevelScore><sumBestScore>0</sumBestScore><countBestScore>0</countBestScore></settings>");

	    	System.IO.File.WriteAllLines (Application.persistentDataPath+"/stats.kod", lines);
		  
		LoadConfig();
		
        }

	public static void updateConfig()
        {
	 // Player.check loads the stats at launch. A reload here while gamePlayed or timePlayed was 0
	 // threw away the count just made, so the first game and crash were lost: dropped.
	  string[] lines = new string[1];
	  // Adds only the time since the previous save or load; for example, defTime 40 and Time.time
	  // 100 add 60.
	  timePlayed+=Time.time-defTime;
	  defTime=Time.time;
          lines[0] = Crypt.Encrypt("<?xml version='1.0'?><settings><timePlayed>"+timePlayed+"</timePlayed><gamePlayed>"+gamePlayed+"</gamePlayed><crash>"+crash+
	  "</crash><spendCash>"+spendCash+"</spendCash><spendGold>"+spendGold+"</spendGold><damageBike>"+damageBike+"</damageBike>"+
	  "<sumLevelScore>"+sumLevelScore+"</sumLevelScore><countLevelScore>"+countLevelScore+"</countLevelScore><sumBestScore>"+sumBestScore+"</sumBestScore><countBestScore>"+countBestScore+"</countBestScore></settings>");
	    System.IO.File.WriteAllLines (Application.persistentDataPath+"/stats.kod", lines);
        }
}
