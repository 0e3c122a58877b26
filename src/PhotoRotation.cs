/*
 * Spins a platform about its local y axis with a one-finger drag, then lets it coast: with no
 * drag, the last per-frame delta keeps being applied while it decays toward zero.
 */
using UnityEngine;

[System.Serializable]
public class PhotoRotation : MonoBehaviour {
public GameObject platformRotation;
public float speed=0.1f;
public float lastDelta;
 public virtual void Update(){
	if((Input.touchCount==1)&&(Input.GetTouch(0).phase == TouchPhase.Moved))
		{
			var pos = Input.GetTouch(0).deltaPosition;
			var degree=platformRotation.transform.localRotation.eulerAngles.y-pos.x*speed;
			var localRot = platformRotation.transform.localRotation;
			var rot = localRot.eulerAngles;
			rot.y = degree;
			localRot.eulerAngles=rot;


			platformRotation.transform.localRotation = localRot;
			lastDelta= pos.x*speed;
		}
		else
		  	{
			var degree=platformRotation.transform.localRotation.eulerAngles.y-lastDelta;
			var localRot = platformRotation.transform.localRotation;
			var rot = localRot.eulerAngles;
			rot.y = degree;
			localRot.eulerAngles=rot;


			platformRotation.transform.localRotation = localRot;
			// Lerp by Time.deltaTime*5 shrinks the delta by that fraction each frame, about 8% at
			// 60 fps.
			lastDelta=Mathf.Lerp(lastDelta,0,Time.deltaTime*5);
			}
 }
}
