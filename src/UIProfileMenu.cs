/*
 * Highlights one tab: Change resets every image and text to white, then tints index num, unless
 * num is -5. txt must be as long as img.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIProfileMenu: MonoBehaviour {
	public Color colorEnable;

	public Image[] img;

	public Text[] txt;

	public UIProfileMenu() {
	}

	public virtual void Start() {
	}

	public virtual void Change(int num) {
		for (var i = 0; i < this.img.Length; i++) {
			this.img[i].color = Color.white;
			this.txt[i].color = Color.white;
		}
		if (num != -5) {
			this.img[num].color = this.colorEnable;
			this.txt[num].color = this.colorEnable;
		}
	}
}
