/*
 * Pressing J lays a linear ramp of values onto a run of objects named by consecutive numbers,
 * setting one axis of either their local Euler rotation or their world position. Rotation takes
 * precedence when both flags are set; with neither flag set, the objects are found but left
 * unchanged.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class SetPointsToTrace : MonoBehaviour
{
    public bool rotation;
    public bool position;
    public int axis;
    public int startNum;
    public int endNum;
    public float startValue;
    public float finishValue;
    public Transform point;
    /// <summary>
    /// The running amount written to the current object; it restarts at startValue on each press.
    /// </summary>
    private float value;

    // 0 - X
    // 1 - Y
    // 2- Z
    public SetPointsToTrace()
    {
    }

    public virtual void Update()
    {
        if (Input.GetKey(KeyCode.J))
        {
            value = startValue;
            // Names startNum through endNum - 1 are visited, so the endNum object is skipped and
            // the last visited one gets one step short of finishValue. Each of those names must
            // exist, because a null from Find has no transform.
            for (int i = 0; i < endNum - startNum; i++)
            {
                point = GameObject.Find(string.Empty + (i + startNum)).transform;
                if (rotation)
                {
                    if (axis == 0)
                    {
                        // Transform properties return struct copies, so the edited angles take
                        // effect only once the copy is assigned back.
                        Quaternion cachedQuaternion = point.localRotation;
                        Vector3 cachedEulerAngles = cachedQuaternion.eulerAngles;
                        cachedEulerAngles.x = value;
                        cachedQuaternion.eulerAngles = cachedEulerAngles;
                        point.localRotation = cachedQuaternion;
                    }
                    else
                    {
                        if (axis == 1)
                        {
                            Quaternion cachedQuaternion1 = point.localRotation;
                            Vector3 cachedEulerAngles1 = cachedQuaternion1.eulerAngles;
                            cachedEulerAngles1.y = value;
                            cachedQuaternion1.eulerAngles = cachedEulerAngles1;
                            point.localRotation = cachedQuaternion1;
                        }
                        else
                        {
                            if (axis == 2)
                            {
                                Quaternion cachedQuaternion2 = point.localRotation;
                                Vector3 cachedEulerAngles2 = cachedQuaternion2.eulerAngles;
                                cachedEulerAngles2.z = value;
                                cachedQuaternion2.eulerAngles = cachedEulerAngles2;
                                point.localRotation = cachedQuaternion2;
                            }
                        }
                    }
                }
                else
                {
                    if (position)
                    {
                        if (axis == 0)
                        {
                            Vector3 cachedPosition = point.position;
                            cachedPosition.x = value;
                            point.position = cachedPosition;
                        }
                        else
                        {
                            if (axis == 1)
                            {
                                Vector3 cachedPosition1 = point.position;
                                cachedPosition1.y = value;
                                point.position = cachedPosition1;
                            }
                            else
                            {
                                if (axis == 2)
                                {
                                    Vector3 cachedPosition2 = point.position;
                                    cachedPosition2.z = value;
                                    point.position = cachedPosition2;
                                }
                            }
                        }
                    }
                }
                // The step is (finishValue - startValue) / (endNum - startNum): with names 10 to
                // 14, startValue 0 and finishValue 40, objects 10–13 get 0, 10, 20 and 30. An axis
                // outside 0–2 writes nothing but still advances value.
                value += (finishValue - startValue) / (endNum - startNum);
            }
        }
    }

    public virtual void Main()
    {
    }
}
