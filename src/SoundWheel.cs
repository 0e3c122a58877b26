/*
 * Each frame drives the hub sound from the rear-wheel rpm recorded for the controller's current
 * frame. Volume is the curve value at 80%, and pitch is scaled by timeScale, e.g. a curve value of
 * 1.2 at timeScale 0.5 gives pitch 0.6.
 */
using UnityEngine;

[System.Serializable]
public class SoundWheel : MonoBehaviour
{
    public ControllerStates cont;
    public AudioSource HubSource;
    public AnimationCurve VolumeCurve;
    public AnimationCurve PitchCurve;

    public SoundWheel()
    {
    }

    public virtual void Start()
    {
        cont = (ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
    }

    public virtual void Update()
    {
        PlaySound(cont.Parse.result[cont.currentFrame].WheelRrpm);
    }

    public virtual void PlaySound(float rpm)
    {
        HubSource.volume = VolumeCurve.Evaluate(rpm) * 0.8f;
        HubSource.pitch = Time.timeScale * PitchCurve.Evaluate(rpm);
    }

    public virtual void Main()
    {
    }
}
