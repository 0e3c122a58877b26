using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIEndCintestPlace : MonoBehaviour{
public UIEndContest slides;
public int curPlace;
public int playerScore;
public int prize;
public GameObject[] imagePlace;
public Text textPrize;
public Text[] botLogins;
public Text[] botScore;
public Score scr;
private Text scoreText;

public UIEndCintestPlace() {
curPlace = -1;
prize = 1000;
}//end

public virtual void Start () {
curPlace = -1;
playerScore = (int)scr.curScore;
loadContestInfo();
ContestData.Result(PlayerPrefs.GetInt("ContestID"),(int)scr.curScore);

// Places after 3 share the generic slot; places 1 to 3 have their own images.
if(curPlace > 3)
 {
  imagePlace[3].SetActive(true);
  Text placeText = (Text)imagePlace[3].transform.GetChild(0).GetComponent(typeof(Text));
  placeText.text = curPlace+"";
  Text infoText = (Text)imagePlace[3].transform.GetChild(1).GetComponent(typeof(Text));
  infoText.text = infoText.text.Replace("*",curPlace+"");
 }else
 {
  // curPlace must be at least 1 here; it stays -1 only if loadContestInfo found no place.
  imagePlace[curPlace-1].SetActive(true);
  scoreText = (Text)imagePlace[curPlace-1].transform.GetChild(1).GetComponent(typeof(Text));
  scoreText.text = playerScore+"";
 }//end if else

textPrize.text = "0";
GetPrize();
}//end start

//count prize
public virtual void Update () {
if(slides.curObject == 1)
 textPrize.text = Mathf.RoundToInt(Mathf.MoveTowards(int.Parse(textPrize.text),prize,Mathf.Max(1,Time.deltaTime*playerScore)))+"";
}//end update

public virtual void GetPrize () {
// Awards the prize by spending a negative amount of cash.
Player.buyItemByCash(-prize);
Player.changeCompletedMission(5);
}//end get prize

//load bots of contest and find player place
public virtual void loadContestInfo () {
XMLParse parse = new XMLParse();
parse.loadXml("file:///"+Application.persistentDataPath+"/contest.kod");
int contestID = PlayerPrefs.GetInt("ContestID");
Debug.Log("Id ContestID :"+contestID);
// botLogins and botScore need 11 entries each.
int botCount = 11;

for(int i = 0; i < botCount; i++)
 {
  string botPath = "/data/contest[@id=\""+contestID+"\"]/BotList/login[@num=\""+i+"\"]";
  int score = int.Parse(parse.getAttributes(botPath,"score"));
  bool beaten = score < playerScore || i == 0 && score <= playerScore;

  // The player takes the row of the first bot scoring less (or no more, at the top), so place i+1,
  // with that slot's prize plus a random 0 to 99; that bot and those below move one row down and
  // the last leaves the list. Below every bot the player takes the last row, place 12. (The player
  // was written over bot i-1 instead: one place too high, and that bot left the list.)
  if(curPlace == -1 && (beaten || i == botCount-1))
  {
   botScore[i].text = playerScore+"";
   botLogins[i].text = Player.login;
   prize = int.Parse(parse.getAttributes(botPath,"prize"))+Random.Range(0,100);
   curPlace = beaten ? i+1 : i+2;
   Debug.Log("Place "+curPlace);
  }//end if

  int row = curPlace == -1 ? i : i+1;
  if(row < botCount)
  {
   botLogins[row].text = parse.getValue(botPath);
   botScore[row].text = score+"";
  }//end if
 }//end for

}//end load contest info

}//end uiendcintestplace
