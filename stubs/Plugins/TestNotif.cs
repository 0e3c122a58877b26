// Stand-in for the push-notification plugin: no device registers here, so the push id stays empty.
using UnityEngine;

public class TestNotif : MonoBehaviour
{
	public string GCMid = string.Empty;
}
