using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UICompletedMission : MonoBehaviour{
private bool active;
private int frm;
public AnimManager open;
public AnimManager close;

/// <summary>
/// Counts fixed steps while active; at 70 steps the window closes and the counter resets.
/// </summary>
public virtual void FixedUpdate () {
if(active)frm++;
//for out missoin
if(frm == 70)
 {
 close.Enable();
 active = false;
 frm = 0;
 }//end if

}//end update
//open win

public virtual void Visual () {
// The window stays hidden while Tutor is set to anything other than zero.
if(PlayerPrefs.GetInt("Tutor") == 0)
 { 
  active = true;
  open.Enable();
  frm = 0;
 }//end if

}//end

}//end uicopmpletedmission
