/*
 * Records the first impact speed for each collider slot in Damage.collisionsVelocity; a slot that
 * is already nonzero is not overwritten.
 */
using UnityEngine;

public class TriggerDamage : MonoBehaviour {
	private Damage damage;

	public int numCollider;

	// Use this for initialization
	void Start () {
		damage = (Damage) GameObject.FindWithTag("GUI").GetComponent("Damage");
	}
	
	void OnCollisionEnter (Collision collision) {
		if (damage.collisionsVelocity[numCollider] == 0)
			damage.collisionsVelocity[numCollider] = collision.relativeVelocity.magnitude;
	}
}
