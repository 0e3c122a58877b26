/*
 * Spawns one editable marker per recorded frame once the parser's handSet mode is on: bike markers
 * from result, or camera markers from resultCam when camSet is also set. Each marker is named with
 * the running curFrame count, which HandSetWaypoints and HandSetCamWay parse back as their array
 * index, so names match indices only while curFrame starts at 0.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class HandSetData : MonoBehaviour
{
    private ControllerStates cont;
    public parse Parse;
    public GameObject prefab;
    public GameObject prefabCam;
    public int curFrame;
    private bool first;

    public HandSetData()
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
        if (Parse.handSet && !first && !Parse.camSet)
        {
            for (int i = 0; i < Parse.result.Length; i++)
            {
                Parse.content[i] = Parse.result[i];
                GameObject go = Instantiate(prefab);
                go.name = string.Empty + curFrame;
                curFrame++;
            }
            // first stops the spawning from repeating on later frames.
            first = true;
        }
        else
        {
            if (Parse.handSet && !first && Parse.camSet)
            {
                for (int i = 0; i < Parse.resultCam.Length; i++)
                {
                    Parse.contentCam[i] = Parse.resultCam[i];
                    GameObject go = Instantiate(prefabCam);
                    go.name = string.Empty + curFrame;
                    curFrame++;
                }
                first = true;
            }
        }
    }

    public virtual void Main()
    {
    }
}
