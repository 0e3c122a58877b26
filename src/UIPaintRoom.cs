/*
 * Switches the paint room between the colour and clothes panels from the left-menu buttons.
 * LMSelect holds the 1-based number of the highlighted button.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPaintRoom: MonoBehaviour {
	public GameObject[] LMButtons;

	public GameObject clothesArea;

	public int LMSelect;

	public GameObject colorArea;

	public UIPaintRoom() {
	}

	public virtual void LMClick(int num) {
		if (num == 0)  activeGarage();
		else {

			// Button numbers are 1-based, so LMSelect must already hold a value of at least 1.
			this.LMButtons[this.LMSelect - 1].SetActive(false);
			this.LMButtons[num - 1].SetActive(true);
			this.LMSelect = num;
		}

		if (num == 1) activeColors();
		else if (num == 2) activeClothes();
	}

	public virtual void activeClothes() {
		this.clothesArea.SetActive(true);
		this.colorArea.SetActive(false);
		// LMButtons[1] is button number 2, so clothes and the highlight stay in step.
		this.LMButtons[1].SetActive(true);
		this.LMSelect = 2;
	}

	public virtual void activeColors() {
		this.LMButtons[1].SetActive(false);
		this.colorArea.SetActive(true);
		this.clothesArea.SetActive(false);
	}

	public virtual void activeGarage() {
	}

	public virtual void Start() {
	}

	public virtual void Update() {
	}
}
