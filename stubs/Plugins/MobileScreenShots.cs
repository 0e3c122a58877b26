// Stand-in for the mobile screenshot plugin: saves the frame (blank, there is no renderer) as a new picture in the Screenshot folder.
using System;
using UnityEngine;

public class MobileScreenShots : MonoBehaviour
{
	public void ScreenShot()
	{
		Application.CaptureScreenshot("Screenshot/Photo_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png");
	}
}
