/*
 * Eases the platform's local y rotation toward 180 degrees, closing 10*deltaTime of the remaining
 * gap each frame.
 */
using UnityEngine;

[System.Serializable]
public class PlatformDefault : MonoBehaviour {
public GameObject platformRotation;
public virtual void Update(){
var degree=Mathf.Lerp(platformRotation.transform.localRotation.eulerAngles.y,180,10*Time.deltaTime);
			var localRot = platformRotation.transform.localRotation;
			var rot = localRot.eulerAngles;
			rot.y = degree;
			localRot.eulerAngles=rot;


			platformRotation.transform.localRotation = localRot;
}
}
