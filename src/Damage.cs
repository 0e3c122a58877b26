/*
 * Sums the stored collision velocities into curDamage, resetting it first so repeated calls don't
 * accumulate, and on mobile reports one fifth of the total to Analytics; e.g. {10, 5} gives 15,
 * reported as 3.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class Damage : MonoBehaviour {
	
	private ControllerStates cont;
	public float[] collisionsVelocity;
	public float curDamage;
	
	public void Start () {
		cont=(ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
	}
	
	void CountDamage () {
		curDamage=0;
		for (var i=0;i<collisionsVelocity.Length;i++) curDamage+=collisionsVelocity[i];
		var dicEx = new Dictionary<string, System.Object> ();
		dicEx.Add ("Damage bike", curDamage/5);
		if(Application.isMobilePlatform)UnityEngine.Analytics.Analytics.CustomEvent("Damage", dicEx);
		}
		
	// The name the panels call CountDamage() by.
	public virtual void UpdateDamage () {
		CountDamage();
	}
		
}
