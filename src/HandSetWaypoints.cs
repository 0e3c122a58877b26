/*
 * Marks one recorded bike frame in the scene and lets its values be edited. The object's name is
 * parsed as the frame index, and Start copies that entry of the shared result array into the
 * public fields and moves the object to the stored pose. While U is held, the fields and the
 * object's current position and rotation are written back into the same entry each frame.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class HandSetWaypoints : MonoBehaviour
{
    private HandSetData HSD;
    public int CurrentFrame;
    public int trigger;
    public int WheelFGround;
    public int WheelRGround;
    public float WheelFrpm;
    public float WheelRrpm;
    public Vector3 velocity;
    public int ride;
    public float forkRotZ;
    public Vector3 bikePos;
    public Vector3 bikeRot;

    public HandSetWaypoints()
    {
    }

    public virtual void Start()
    {
        HSD = (HandSetData)GameObject.FindWithTag("GUI").GetComponent("HandSetData");
        // The name must be a valid index into result, as HandSetData assigns when it spawns the
        // markers.
        CurrentFrame = UnityBuiltins.parseInt(gameObject.name);
        trigger = HSD.Parse.result[CurrentFrame].trigger;
        WheelFGround = HSD.Parse.result[CurrentFrame].WheelFGround;
        WheelRGround = HSD.Parse.result[CurrentFrame].WheelRGround;
        WheelFrpm = HSD.Parse.result[CurrentFrame].WheelFrpm;
        WheelRrpm = HSD.Parse.result[CurrentFrame].WheelRrpm;
        velocity = HSD.Parse.result[CurrentFrame].velocity;
        ride = HSD.Parse.result[CurrentFrame].ride;
        forkRotZ = HSD.Parse.result[CurrentFrame].forkRotZ;
        bikePos = HSD.Parse.result[CurrentFrame].bikePos;
        bikeRot = HSD.Parse.result[CurrentFrame].bikeRot;
        transform.position = bikePos;
        transform.rotation = Quaternion.Euler(bikeRot.x, bikeRot.y, bikeRot.z);
    }

    public virtual void Update()
    {
        if (Input.GetKey(KeyCode.U))
        {
            HSD.Parse.result[CurrentFrame].trigger = trigger;
            HSD.Parse.result[CurrentFrame].WheelFGround = WheelFGround;
            HSD.Parse.result[CurrentFrame].WheelRGround = WheelRGround;
            HSD.Parse.result[CurrentFrame].WheelFrpm = WheelFrpm;
            HSD.Parse.result[CurrentFrame].WheelRrpm = WheelRrpm;
            HSD.Parse.result[CurrentFrame].velocity = velocity;
            HSD.Parse.result[CurrentFrame].ride = ride;
            HSD.Parse.result[CurrentFrame].forkRotZ = forkRotZ;
            HSD.Parse.result[CurrentFrame].bikePos = transform.position;
            // Rotation is stored as Euler angles read from the quaternion, so the values come back
            // in the 0–360 range rather than as first entered.
            HSD.Parse.result[CurrentFrame].bikeRot = new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
        }
    }

    public virtual void Main()
    {
    }
}
