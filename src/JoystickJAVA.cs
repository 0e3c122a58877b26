using UnityEngine;

// An on-screen stick of the ride (ControllerStates.L and R): the finger that touches down within
// radius of its centre drags it, and JoystickPosition (-1..1 on each axis, within the unit
// circle) tells how far and where, until that finger lifts.
[System.Serializable]
public class JoystickJAVA : MonoBehaviour {
	public float radius = 100;	// in screen pixels
	public Vector2 JoystickPosition;
	private int finger = -1;

	public virtual void Update () {
	Vector2 center = new Vector2(transform.position.x, transform.position.y);
	bool held = false;
	for (int i = 0; i < Input.touchCount; i++)
	 {
	 Touch touch = Input.GetTouch(i);
	 Vector2 offset = new Vector2((touch.position.x - center.x) / radius, (touch.position.y - center.y) / radius);
	 if (finger == -1 && touch.phase == TouchPhase.Began && offset.magnitude <= 1)
		finger = touch.fingerId;
	 if (touch.fingerId != finger || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		continue;
	 held = true;
	 JoystickPosition = Vector2.ClampMagnitude(offset, 1);
	 }
	if (!held && finger != -1)
	 OnDisable();
	}

	// A hidden stick (tutorial, replay) lets go.
	public virtual void OnDisable () {
	finger = -1;
	JoystickPosition = Vector2.zero;
	}
}
