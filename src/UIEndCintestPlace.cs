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
private Text t;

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
  t = (Text)imagePlace[curPlace-1].transform.GetChild(1).GetComponent(typeof(Text));
  t.text = playerScore+"";
 }//end if else

textPrize.text = "0";
GetPrize();
}//end start

//count prize
public virtual void Update () {
if(slides.curObject == 1)
 textPrize.text = Mathf.RoundToInt(Mathf.MoveTowards(int.Parse(textPrize.text),prize,Time.deltaTime*playerScore))+"";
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
  botLogins[i].text = parse.getValue(botPath);
  botScore[i].text = parse.getAttributes(botPath,"score");

  if(i > 0)
  {
   // The player takes slot i-1 when they sit between bot i-1 and bot i. At i == 1 they also take
   // first place when they are at or above the top bot. The prize is that slot's prize plus a
   // random 0 to 99.
   if(int.Parse(botScore[i].text) < playerScore && int.Parse(botScore[i-1].text) >= playerScore || i == 1 && int.Parse(botScore[i-1].text) <= playerScore)
   {
    botScore[i-1].text = playerScore+"";
    botLogins[i-1].text = Player.login;
    string placePath = "/data/contest[@id=\""+contestID+"\"]/BotList/login[@num=\""+(i-1)+"\"]";
    prize = int.Parse(parse.getAttributes(placePath,"prize"))+Random.Range(0,100);
    curPlace = i;
    Debug.Log("Place "+i);
   }else if(curPlace == -1 && i == botCount-1)
   {
    botScore[i].text = playerScore+"";
    botLogins[i].text = Player.login;
    prize = int.Parse(parse.getAttributes(botPath,"prize"))+Random.Range(0,100);
    curPlace = i+1;
    Debug.Log("Place "+curPlace);
   }//end if else
  }//end if

 }//end for

}//end load contest info

}//end uiendcintestplace
