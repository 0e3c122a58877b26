using UnityEngine;

[System.Serializable]
public class HUDSpeed : MonoBehaviour
{
    public Rigidbody rigibody;
    public TextMesh speed;
    public ControllerStates cont;

    public HUDSpeed()
    {
    }

    public virtual void Update()
    {
        // The velocity magnitude is in metres per second; times 3.6 it is the km/h of the label.
        speed.text = Mathf.Round(rigibody.velocity.magnitude * 3.6f) + " km/h";
    }

    public virtual void Main()
    {
    }
}
