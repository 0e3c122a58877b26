using UnityEngine;

// The strip of level cards that UIChangeLevel moves: NextButton and PreviousButton move it one
// card on or back from where it starts, easing there as the menu's other strips do.
[System.Serializable]
public class SliderMenu : MonoBehaviour {
	public RectTransform rect;
	public float step;	// width of one card
	private float startX;
	private int cur;

	public virtual void Start () {
	startX = rect.anchoredPosition.x;
	}

	public virtual void Update () {
	float x = Mathf.Lerp(rect.anchoredPosition.x, startX - step * cur, 3 * Time.deltaTime);
	rect.anchoredPosition = new Vector2(x, rect.anchoredPosition.y);
	}

	public virtual void NextButton () {
	cur++;
	}

	public virtual void PreviousButton () {
	cur--;
	}
}
