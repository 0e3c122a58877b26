/*
 * Marks one recorded camera frame in the scene. The object's name is the frame index, and Start
 * places the object at that frame's stored position and Euler rotation. Holding U copies the
 * object's current pose back into the shared resultCam entry, so moving the object rewrites the
 * recorded path.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class HandSetCamWay : MonoBehaviour
{
    private HandSetData HSD;
    public int CurrentFrame;
    public Vector3 camPos;
    public Vector3 camRot;

    public HandSetCamWay()
    {
    }

    public virtual void Start()
    {
        HSD = (HandSetData)GameObject.FindWithTag("GUI").GetComponent("HandSetData");
        CurrentFrame = UnityBuiltins.parseInt(gameObject.name);
        camPos = HSD.Parse.resultCam[CurrentFrame].pos;
        camRot = HSD.Parse.resultCam[CurrentFrame].rot;
        transform.position = camPos;
        transform.rotation = Quaternion.Euler(camRot.x, camRot.y, camRot.z);
    }

    public virtual void Update()
    {
        if (Input.GetKey(KeyCode.U))
        {
            HSD.Parse.resultCam[CurrentFrame].pos = transform.position;
            HSD.Parse.resultCam[CurrentFrame].rot = new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
        }
    }

    public virtual void Main()
    {
    }
}
