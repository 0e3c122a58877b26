/*
 * Drives photo mode. While any of the first three close animations plays, it arms the screen and
 * enables platform rotation. Once Enable has been called and the first open animation has stopped,
 * it hides the button and takes a screenshot; Escape also resets the state.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PhotoUI : MonoBehaviour {
public MobileScreenShots screenShot;
public AnimManager closeUI;
public AnimManager openUI;
public GameObject rotatePlatformScript;
private bool ready=false;
private bool enable=false;
public GameObject button;
public GameObject closeBtn;
public virtual void Update(){
if((closeUI.anim[0].enable)||(closeUI.anim[1].enable)||(closeUI.anim[2].enable))
    {
    ready=true;
    rotatePlatformScript.SetActive(true);
    }
   else if((!openUI.anim[0].enable)&&(ready)&&(enable)||(Input.GetKey(KeyCode.Escape)))
    {
	if(enable){
	button.SetActive(false);
	screenShot.ScreenShot();
	}
    rotatePlatformScript.SetActive(false);
    enable=false;
    ready=false;
    }
}
 public virtual void Enable(){
    enable=true;
    rotatePlatformScript.SetActive(false);
}
}
