/*
 * Eases the camera toward a ring of waypoints, switching targets every three seconds.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class MenuCamera : MonoBehaviour
{
	public Transform[] points;
	public float speed;

	public virtual void Update()
	{
		float pointIndex;
		// For example, 3 points at 7 seconds give 2.33, so index 2.
		pointIndex = (Time.time/3)%points.Length;
		transform.position = Vector3.Lerp(transform.position, points[(int) pointIndex].position, Time.deltaTime*speed);
		transform.rotation = Quaternion.Lerp(transform.rotation, points[(int) pointIndex].rotation, Time.deltaTime*speed);
	}

	public virtual void Main()
	{
	}
}
