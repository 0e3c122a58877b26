// Stand-in for the engine's physics: colliders, rigidbodies and wheels hold values and simulate nothing; Raycast tests box colliders.
using System;

namespace UnityEngine
{
	public enum ForceMode { Force }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezeRotationY = 32, FreezeRotationZ = 64 }

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// Slab test in the box's own space; an affine map keeps the ray's distance parameter.
		internal bool Hit(Ray ray, ref float distance)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			float[] po = { o.x, o.y, o.z }, pd = { d.x, d.y, d.z }, half = { size.x / 2, size.y / 2, size.z / 2 };
			float near = 0f, far = distance;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(pd[i]) < 1e-9f) { if (Math.Abs(po[i]) > half[i]) return false; continue; }
				float t1 = (-half[i] - po[i]) / pd[i], t2 = (half[i] - po[i]) / pd[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			distance = near;
			return true;
		}
	}

	public class WheelCollider : Collider
	{
		public bool isGrounded;
		public float rpm, motorTorque, brakeTorque, steerAngle, suspensionDistance;
	}

	public struct WheelHit { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
		public Vector3 force;
		public void AddForce(Vector3 f, ForceMode mode) { force += f; }
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction * (1f / direction.magnitude); }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// The nearest box collider of an active object along the ray, within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (GameObject g in GameObject.Active)
				foreach (Component c in g.components)
					if (c is BoxCollider box && box.Hit(ray, ref best)) hit.transform = box.transform;
			return hit.transform != null;
		}
	}
}
