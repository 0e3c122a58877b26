/*
 * Runs a step-by-step tutorial overlay only when "Tutor" is 1, and sets it to 2 so the overlay
 * shows once; otherwise the overlay destroys itself in Awake. Each step activates one rect and
 * brings its matching transform to the front.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MenuTutor : MonoBehaviour
 {
 	public int curRect=0;
	public GameObject[] rectTutor;
	public Transform[] objectForSibiling;
	public GameObject[] objectForCheckActive;
	public UISlides slides;
	public GameObject[] deleteObject;
	public virtual void Awake () {
	if(PlayerPrefs.GetInt("Tutor")==1)
	      {
	      PlayerPrefs.SetInt("Tutor",2);
	      for(int i=0;i<deleteObject.Length;i++)
		    Destroy(deleteObject[i]);
	      }
	    else
	      Destroy(gameObject);
	}

	public virtual void Start () {
		rectTutor[curRect].SetActive(true);
		objectForSibiling[curRect].SetAsLastSibling();
		slides.enabled=false;
	}

	public virtual void Update () {
	switch(curRect){
	case 0:
	if(((Input.touches.Length>0)&&(Input.GetTouch(0).phase==TouchPhase.Ended))||(Input.GetKeyDown(KeyCode.Space)))
	    NextRect();
	break;
	case 1:
	// Step 1 advances when the watched object becomes inactive, not on a tap.
	if(!objectForCheckActive[0].active)
	   NextRect();
	break;
	// Step 3 is the last: a tap re-enables the slides that Start disabled and removes the
	// tutorial.
	case 3:
	if(((Input.touches.Length>0)&&(Input.GetTouch(0).phase==TouchPhase.Ended))||(Input.GetKeyDown(KeyCode.Space)))
	    {
	    slides.enabled=true;
	    Destroy(gameObject);
	    }
	break;
	default:
	if(((Input.touches.Length>0)&&(Input.GetTouch(0).phase==TouchPhase.Ended))||(Input.GetKeyDown(KeyCode.Space)))
	    NextRect();
	break;
	}
	}
	public virtual void NextRect(){
	rectTutor[curRect].SetActive(false);
	curRect++;
	rectTutor[curRect].SetActive(true);
	transform.SetAsLastSibling();
	objectForSibiling[curRect].SetAsLastSibling();
	}
}
