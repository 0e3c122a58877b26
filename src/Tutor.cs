/*
 * Runs an on-screen tutorial as a step machine: curRect indexes the rectTutor panels, and each
 * Update applies the rule for the current step. NextRect moves on by hiding the current panel and
 * showing the next. The PlayerPrefs key "Tutor" picks the mode at Start: 1 runs from the
 * serialized curRect and hides the listed objects and controls, 2 jumps to step 11 and clears the
 * key, and any other value destroys the object. The steps drive ControllerStates directly,
 * clearing trick and spin counters, toggling ScreenShots and showing or hiding the R, L, typeJoy
 * and energy elements.
 */
using UnityEngine;
using System;
using UnityScript;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class Tutor : MonoBehaviour
{
    private ControllerStates cont;

    public GameObject[] deleteObject;
    /// <summary>
    /// Current tutorial step and index into rectTutor; its serialized value is the starting step in
    /// mode 1.
    /// </summary>
    public int curRect;
    public GameObject[] rectTutor;

    public GameObject energy, buyEnergy;
    public Restart restart;
    public GameObject typeJoy;

    /// <summary>
    /// Time.time of the latest step-10 frame that forced the trick.
    /// </summary>
    private float startTime;

    public virtual void Start()
    {
        if (PlayerPrefs.GetInt("Tutor") == 1)
        {
            for (int i = 0; i < deleteObject.Length; i++)
                deleteObject[i].SetActive(false);

            cont = (GameObject.FindWithTag("GUI").GetComponent("ControllerStates") as ControllerStates);
            rectTutor[curRect].SetActive(true);
            cont.R.gameObject.SetActive(false);
            cont.L.gameObject.SetActive(false);
            typeJoy.gameObject.SetActive(false);
            energy.SetActive(false);
            buyEnergy.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Tutor") == 2)
        {
            cont = (GameObject.FindWithTag("GUI").GetComponent("ControllerStates") as ControllerStates);
            curRect = 11;
            rectTutor[curRect].SetActive(true);
            // With the key at 0, the next Start takes the destroy branch unless the key is set
            // again.
            PlayerPrefs.SetInt("Tutor", 0);
        }
        else
            UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// screenShotsWanted is always true, so case 3 only checks that ScreenShots is set.
    /// </summary>
    public virtual void Update()
    {
        var screenShotsWanted = true;
        switch (curRect)
        {
            case 0:
                // && binds before ||, so GetTouch(0) is read only when a touch exists; Space does
                // the same from a keyboard.
                if (Input.touches.Length > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetKeyDown(KeyCode.Space))
                {
                    rectTutor[curRect].SetActive(false);
                    cont.ContinueRide();
                    cont.START = true;
                }
                // Step 0 lasts until frame 365 whether or not the player tapped, and the counters
                // below are cleared every frame.
                if (cont.currentFrame > 365)
                    NextRect();
                cont.num_spin = 0;
                cont.spinDeath = false;
                cont.num_trick = 0;
                cont.tr.trick = 0;
                break;
			case 1:
				cont.ScreenShots = true;
                cont.R.gameObject.SetActive(true);
                cont.L.gameObject.SetActive(true);
                typeJoy.gameObject.SetActive(true);
                // SetAsLastSibling moves each control to the end of its parent so it draws over
                // the tutorial panel.
                typeJoy.transform.SetAsLastSibling();
                cont.R.gameObject.transform.SetAsLastSibling();
                cont.L.gameObject.transform.SetAsLastSibling();
                cont.num_spin = 0;
                cont.spinDeath = false;
                cont.num_trick = 0;
                cont.tr.trick = 0;
                if (Input.touches.Length > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetKeyDown(KeyCode.Space))
                    NextRect();
                break;
            case 2:
                transform.SetAsLastSibling();
                if (Input.touches.Length > 0 && Input.GetTouch(0).phase == TouchPhase.Began || Input.GetKeyDown(KeyCode.Space))
                {
                    NextRect();
					cont.ScreenShots = true;
				}
                cont.num_spin = 0;
                cont.spinDeath = false;
                cont.num_trick = 0;
                cont.tr.trick = 0;
                break;
            case 3:
                // After a success ScreenShots is false, so later frames take the else branch and
                // clear the counters. The panel stays hidden, though, so the frame check below
                // still advances.
                if (cont.jPositionTrick == 7 && cont.ScreenShots == screenShotsWanted)
                {
                    rectTutor[curRect].SetActive(false);
					cont.ScreenShots = false;
				}
                else
                {
                    cont.num_trick = 0;
                    cont.jPositionTrick = 0;
                }
                if (rectTutor[curRect].active == false && cont.currentFrame > 453)
                {
                    NextRect();
					cont.ScreenShots = true;
				}
                break;
            case 4:
                transform.SetAsLastSibling();
                // Steps 4, 6 and 11 advance when a touch ends, unlike steps 0 to 2, which react
                // when it begins.
                if (Input.touches.Length > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetKeyDown(KeyCode.Space))
                {
                    NextRect();
					cont.ScreenShots = true;
				}
                break;
            case 5:
                // Only a spin count of exactly 12 at this point passes; any other nonzero count is
                // cleared the same frame.
                if (cont.num_spin == 12)
                {
                    rectTutor[curRect].SetActive(false);
                    typeJoy.gameObject.SetActive(true);
                    cont.R.gameObject.SetActive(true);
                    cont.L.gameObject.SetActive(true);
                    cont.ScreenShots = false;
                }
                else if (cont.num_spin != 0)
                    cont.num_spin = 0;
                cont.num_trick = 0;
                cont.tr.trick = 0;
                // Example: spins completed at frame 500 hide the panel, but the step still waits
                // until frame 601 to advance.
                if (rectTutor[curRect].active == false && cont.currentFrame > 600)
                {
                    NextRect();
					cont.ScreenShots = true;
				}
                break;
            case 6:
                transform.SetAsLastSibling();
                if (Input.touches.Length > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetKeyDown(KeyCode.Space))
                    NextRect();
                energy.SetActive(true);
                energy.transform.SetAsLastSibling();
                break;
            case 10:
                rectTutor[curRect].SetActive(false);
                cont.R.gameObject.SetActive(false);
                cont.L.gameObject.SetActive(false);
                typeJoy.gameObject.SetActive(false);
                cont.ScreenShots = false;
                cont.SetSpinDeath();
                // Past frame 630, while WheelF exists, trick 7 is forced and startTime is
                // refreshed each frame.
                if (cont.currentFrame > 630 && cont.WheelF != null)
                {
                    cont.num_trick = 7;
                    cont.tr.trick = 7;
                    cont.jPositionTrick = 7;
                    startTime = Time.time;
                }
                else if (cont.WheelF == null && !(Time.time - startTime <= 2))
                    restart.BackInMenu();
                break;
            case 11:
                if (Input.touches.Length > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetKeyDown(KeyCode.Space))
                {
                    NextRect();
					cont.ScreenShots = true;
				}
                break;
			case 12:
				if(cont.pause){
					NextRect();cont.ScreenShots = false;}
				break;
			// Nothing in Update moves past step 14.
			case 14:
				return;
			case 15:
				UnityEngine.Object.Destroy(gameObject);
				break;
			default:
                // Steps without a case, that is 7 to 9 and 13, advance when a touch ends or Space
                // is pressed; otherwise Update returns.
                if (Input.touches.Length <= 0 || Input.GetTouch(0).phase != TouchPhase.Ended)
                    if (!Input.GetKeyDown(KeyCode.Space))
                    {
                        return;
                    }
                NextRect();
                break;
        }
    }

    public virtual void NextRect()
    {
        Debug.Log("next rect");
        rectTutor[curRect].SetActive(false);
        curRect++;
        rectTutor[curRect].SetActive(true);
    }
}
