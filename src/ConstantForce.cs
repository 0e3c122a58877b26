/*
 * Each frame pushes the rigidbody held by the shared ControllerStates up or down with a force that
 * eases toward one of three inspector targets: air when airborne, vkat for trigger -1 on the
 * ground, and ground otherwise. Trigger 9 or higher uses a fixed downward pull instead. Nothing
 * runs while Wrap or the parsed handSet flag is set, and mobile builds disable the component.
 */
using UnityEngine;

[System.Serializable]
public class ConstantForce : MonoBehaviour
{
    private ControllerStates cont;
    public float air;
    public float ground;
    public float vkat;
    public float current;

    public ConstantForce()
    {
    }

    public virtual void Start()
    {
        cont = (ControllerStates)GameObject.FindWithTag("GUI").GetComponent("ControllerStates");
        if (Application.isMobilePlatform)
        {
            enabled = false;
        }
    }

    public virtual void Update()
    {
        if (!cont.Wrap && !cont.Parse.handSet)
        {
            if (cont.trigger < 9)
            {
                // Because && binds tighter than ||, this means trigger 1, or both wheels off the
                // ground.
                if (cont.trigger == 1 || !cont.RGround && !cont.FGround)
                {
                    // current moves at most 76500 × deltaTime toward the target, e.g. 1530 per
                    // frame at 0.02 s, so a change of target ramps the force instead of jumping.
                    current = Mathf.MoveTowards(current, air, 76500 * Time.deltaTime);
                    cont.rbody.GetComponent<Rigidbody>().AddForce(new Vector3(0, current, 0), ForceMode.Force);
                }
                else
                {
                    if (cont.trigger == -1)
                    {
                        current = Mathf.MoveTowards(current, vkat, 76500 * Time.deltaTime);
                        cont.rbody.GetComponent<Rigidbody>().AddForce(new Vector3(0, current, 0), ForceMode.Force);
                    }
                    else
                    {
                        current = Mathf.MoveTowards(current, ground, 76500 * Time.deltaTime);
                        cont.rbody.GetComponent<Rigidbody>().AddForce(new Vector3(0, current, 0), ForceMode.Force);
                    }
                }
            }
            else
            {
                cont.rbody.GetComponent<Rigidbody>().AddForce(Vector3.down * 400, ForceMode.Force);
            }
        }
    }

    public virtual void Main()
    {
    }
}
