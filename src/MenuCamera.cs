using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class MenuCamera : MonoBehaviour
{
	public Transform[] points;
	public float speed;

	public virtual void Update()
	{
		float num;
		// The viewpoint changes every 3 seconds and wraps. At 10 s with 3 points, 3.33 % 3 picks
		// point 0.
		num = (Time.time/3)%points.Length;
		transform.position = Vector3.Lerp(transform.position, ((Transform) points[(int) num]).position, Time.deltaTime*speed);
		transform.rotation = Quaternion.Lerp(transform.rotation, ((Transform) points[(int) num]).rotation, Time.deltaTime*speed);
	}

	public virtual void Main()
	{
	}
}
