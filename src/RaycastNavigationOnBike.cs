/*
 * In edit mode, raycasts from the first touch and, on a single new touch in the central screen
 * area, selects the part whose hit collider's name parses as the part number.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class RaycastNavigationOnBike : MonoBehaviour {
     public Camera cam;
     
     public RaycastHit hit;
     
     public PartNavigation prtNav;
     
     private Vector3 pos;
    

     
     public virtual void Update () {
     if(Input.touchCount>0)
	 if(prtNav.isEdit)
	    {
	    var touch = Input.GetTouch(0);
	    var ray = cam.ScreenPointToRay(touch.position);
	    pos=touch.position;
	     Debug.Log("Touch");
	     if (Physics.Raycast (ray,out hit,100)){
		Debug.Log("Touch tag "+hit.transform.gameObject.tag); 
	        if(hit.transform.gameObject.tag=="partCollider"&&Input.touchCount==1&&touch.phase== TouchPhase.Began&&InRect()) {
		     prtNav.NumberOfPart=int.Parse(hit.transform.gameObject.name);
		     }
	      }
	    }
	     
     }
     public virtual bool InRect(){
     // The central area excludes the top and bottom fifths and the outer 1/3.5 on each side.
     return !(((pos.y>=Screen.height-Screen.height/5)||(pos.y<=Screen.height/5))||((pos.x>=Screen.width-Screen.width/3.5f)||(pos.x<=Screen.width/3.5f)));
     }
}
