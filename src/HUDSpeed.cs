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
        // This shows the velocity magnitude rounded, with no unit conversion applied before the
        // "km/h" label.
        speed.text = Mathf.Round(rigibody.velocity.magnitude * 1f) + " km/h";
    }

    public virtual void Main()
    {
    }
}
