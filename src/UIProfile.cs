/*
 * Shows the player's login in a text field on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIProfile: MonoBehaviour {
	public Text login;

	public UIProfile() {
	}

	public virtual void Start() {
		this.login.text = Player.login;
	}
}
