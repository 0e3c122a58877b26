using UnityEngine;

// The swipe detector of the menus: a finger that crosses the screen sideways and lifts sets swype
// to 4 (moved left: the next object) or 3 (moved right: the previous one); the menu that acts on
// it sets it back to 0.
[System.Serializable]
public class Swype : MonoBehaviour {
	public int swype;
	private Vector2 start;

	public virtual void Update () {
	if (Input.touchCount != 1)
		return;
	Touch touch = Input.GetTouch(0);
	if (touch.phase == TouchPhase.Began)
		start = touch.position;
	else if (touch.phase == TouchPhase.Ended)
	 {
	 float dx = touch.position.x - start.x;
	 // A swipe goes over a tenth of the screen's width and more sideways than up or down.
	 if (Mathf.Abs(dx) > Screen.width / 10 && Mathf.Abs(dx) > Mathf.Abs(touch.position.y - start.y))
		swype = dx < 0 ? 4 : 3;
	 }
	}
}
