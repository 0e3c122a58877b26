using UnityEngine;
using UnityEngine.UI;

//create player
[System.Serializable]
public class player{
public Text login;
public string deviceID;
public GameObject go;

}

[System.Serializable]
public class UICreateRoomGOB : MonoBehaviour{
public player[] players;
public int lastNum;

public virtual void Start () {
players[0].login.text = Player.login;
lastNum = 0;
}//end


public virtual void open () {
 players[0].login.text = Player.login;
 gameObject.active = true;
    clearPlayerList();
}//end 

//очистка списка игроков
private void clearPlayerList(){

// Slot 0 is the local player and is never cleared.
for(int i = 1; i < players.Length; i++){

  players[i].login.text = "";
  players[i].deviceID = "";
  players[i].go.active = false;

}//end for
lastNum = 0;
}//end clear player list

//add player
public virtual void add (string login ,string deviceID ) {

// Five guests at most, in slots 1 to 5, so players needs at least six entries.
if(lastNum < 5){
players[lastNum+1].login.text = login;
players[lastNum+1].deviceID = deviceID;
players[lastNum+1].go.active = true;
lastNum++;
}//end if

}//end add
//check copy login player
public virtual bool checkLogin (string login) {

// The check also covers slot 0, so a login that matches the local player counts as a duplicate.
for( int i = 0; i < players.Length; i++)
 if(players[i].login.text == login)return true;
 return false;
  
}//end check copy login

public virtual void Update () {

}//end

}//end
