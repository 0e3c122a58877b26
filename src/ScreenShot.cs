/*
 * While left Shift is held, saves a screenshot every frame at four times the screen resolution
 * into the Screenshot folder, numbered by a running counter.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ScreenShot : MonoBehaviour
{
    int i;

    public ScreenShot()
    {
    }

    public virtual void Start()
    {
        Debug.Log(Application.dataPath);
    }

    public virtual void Update()
    {
        if (Input.GetKey(KeyCode.LeftShift))
        {
            Application.CaptureScreenshot("Screenshot/KingOfDirt_ScreenShot_" + i + ".png", 4);
            i++;
        }
    }

    public virtual void ScreenShotMobile()
    {
    }

    public virtual void Main()
    {
    }
}
