/*
 * Asks the server for the current international contest when connected and reads its contestID
 * from the returned XML. It then fetches that contest's data and passes each of its count entries
 * to the IContest component on go. Reload shows when either server answer is "default".
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UIInternationalContest : MonoBehaviour{
public GameObject go;
public GameObject reload;
public GameObject loading;



// Use this for initialization
public virtual void Start () {
if(Server.isConnect)checkContest();

}//end


public virtual void checkContest () {
string current = Server.InternationalContest.getCurrentContest();
 reload.SetActive(false);
 loading.SetActive(true); 
if(current != "default")
{
   XMLParse parse = new XMLParse();
   parse.setXml(current);

   string strID =parse.getValue("/data/contestID");
   string contestInfo = Server.InternationalContest.checkContest(strID);
   if(contestInfo != "default")
   {
   createContest(contestInfo);
    reload.SetActive(false);
    loading.SetActive(false);
   }else
   { 
    reload.SetActive(true);
    loading.SetActive(false);
   }

}else
{

   reload.SetActive(true);
   loading.SetActive(false);
}//end if else

}//end check contest

public virtual void createContest (string data) {
XMLParse parse = new XMLParse();
parse.setXml(data);

  // For example, a count of 3 calls createContest with indexes 0, 1 and 2.
  int count= int.Parse(parse.getAttributes("/data","count"));

 for(int i = 0; i < count; i++)
 {
  if(Server.isConnect)((IContest)go.GetComponent(typeof(IContest))).createContest(data, i);

 }//end for

}//end


// Update is called once per frame
public virtual void Update () {

}

}//end
