/*
 * Ends a ride in a crash: Update reacts to the death flag that OnTriggerEnter sets, or to the
 * trigger/manual-state test, and calls dead(). dead() hands the rider and bike over to replacement
 * physics bodies by copying the current velocity and then the live bones' poses onto them, runs
 * sound, analytics and stats when Tutor is 0, shows the continue or the end panel, and destroys
 * this object. Replace needs ReplacementMan to hold 24 entries, man 23, bike 5 and ReplacementBike
 * 6.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class Dead : MonoBehaviour {
	
	public bool death;
	public ControllerStates cont;
	public Transform[] bike;
	public Transform[] man;
	public Transform[] ReplacementMan;
	public Transform[] ReplacementBike;
	private float speed;
	public bool dontCrash;
		
	public void Start () {
		cont=(ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
		
	public void Update () {
		if(death)dead();
		// Trigger state 1 with either manual state nonzero counts as a crash, one crash a
		// frame however many hold.
		else if(cont.trigger==1 && cont.manualState != 0 || cont.trigger==1 && cont.noseManualState != 0)dead();
		speed=cont.velocity.magnitude;
		}
		
	public void OnTriggerEnter(Collider col) {
		// Contacts with other trigger colliders are ignored, and dontCrash suppresses crashing;
		// the crash itself runs from the next Update.
		if(!col.isTrigger && !dontCrash){
			death=true;
			Debug.Log("collision"+dontCrash);
		}
	}
		
	public virtual void dead (){
		death=true;
		SaveVelocity();
		Replace();
		// GetInt returns 0 for a missing key, so an unset Tutor pref also takes this branch.
		if(PlayerPrefs.GetInt("Tutor")==0){
			cont.audiocont.PauseBikeSound();
			AudioDead audioDead = (AudioDead)cont.audiocont.gameObject.GetComponent("AudioDead");
			audioDead.PlayDeadSound();
			var dicEx = new Dictionary<string, System.Object> ();
			dicEx.Add ("Dead", 1);
			if(Application.isMobilePlatform)UnityEngine.Analytics.Analytics.CustomEvent("Death", dicEx);
			if(PlayerPrefs.HasKey("ContestID")) ContestData.Result (PlayerPrefs.GetInt("ContestID"),0);
			Stats.crash++;
			Stats.updateConfig();
			}
		// The int overload of Random.Range excludes its maximum, so the status is 5, 6 or 7.
		Player.changeBikeStatus(Random.Range(5,8));
		if(!cont.GOB && PlayerPrefs.GetInt("ResetDeath")==0 && !PlayerPrefs.HasKey("ContestID") && PlayerPrefs.GetInt("SCcurTrain") < 10 && Server.isConnect)cont.deathRect.SetActive(true); 
		else cont.endLevelRect.SetActive(true);
		// The panel choice above reads ResetDeath before this reset, so a crash with it at 1
		// always gets the end panel.
		PlayerPrefs.SetInt("ResetDeath",0);
		cont.camView.gameObject.SetActive(true);
		Destroy(this.gameObject);
	}
	
	public virtual void SaveVelocity(){
		ReplacementMan[0].GetComponent<Rigidbody>().velocity = cont.velocity;
		ReplacementMan[3].GetComponent<Rigidbody>().velocity = cont.velocity;
		ReplacementMan[4].GetComponent<Rigidbody>().velocity = cont.velocity;
		ReplacementMan[6].GetComponent<Rigidbody>().velocity = cont.velocity;
		ReplacementMan[7].GetComponent<Rigidbody>().velocity = cont.velocity;
		ReplacementMan[10].GetComponent<Rigidbody>().velocity = cont.velocity;
		ReplacementMan[13].GetComponent<Rigidbody>().velocity = cont.velocity;
		ReplacementMan[15].GetComponent<Rigidbody>().velocity = cont.velocity;
		ReplacementMan[16].GetComponent<Rigidbody>().velocity = cont.velocity;
		ReplacementMan[19].GetComponent<Rigidbody>().velocity = cont.velocity;
		ReplacementMan[20].GetComponent<Rigidbody>().velocity = cont.velocity;
		var i=0;
		for(i=0;i<5;i++){
			ReplacementBike[i].GetComponent<Rigidbody>().velocity = cont.velocity;
			}
	}
	
	public virtual void Replace(){
		var i=0;
		ReplacementMan[22].gameObject.SetActive(true);
		ReplacementMan[23].gameObject.SetActive(true);
		ReplacementBike[5].gameObject.SetActive(true);
		for(i=0;i<23;i++){
		ReplacementMan[i].transform.position=man[i].transform.position;
		ReplacementMan[i].transform.rotation=man[i].transform.rotation;
		}
		for(i=0;i<5;i++){
		ReplacementBike[i].transform.position=bike[i].transform.position;
		if(cont.currentBike !=3)
			ReplacementBike[i].transform.rotation=bike[i].transform.rotation;
		}
	}
}
