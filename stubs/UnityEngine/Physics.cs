// Plain stand-in for the Unity engine's physics, which simulates nothing: rigidbodies whose velocity
// AddForce changes, colliders, hinge joints with their motor and limits, the collision that the host
// hands in, and Physics.Raycast against active box colliders on the masked layers.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1f, maxAngularVelocity = 7f, sleepVelocity, sleepAngularVelocity;
		public bool isKinematic, useGravity = true;

		/// <summary>
		/// Only Impulse and VelocityChange change velocity in this stub; Force and Acceleration are
		/// ignored, unlike Unity, which applies them over the physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Impulse) velocity += force / mass;
			if (mode == ForceMode.VelocityChange) velocity += force;
		}
		public void Sleep()
		{
			velocity = angularVelocity = Vector3.zero;
		}
		public void WakeUp() { }
	}

	public class Collider : Component
	{
		public bool isTrigger, enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public class CapsuleCollider : Collider
	{
		public float height = 2f, radius = 0.5f;
	}

	public struct JointMotor
	{
		public float targetVelocity, force;
		public bool freeSpin;
	}

	public struct JointLimits
	{
		public float min, max, minBounce, maxBounce;
	}

	public class HingeJoint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 axis = Vector3.right, anchor;
		public JointMotor motor;
		public JointLimits limits;
		public bool useMotor, useLimits;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 relativeVelocity;
		public Rigidbody rigidbody { get { return gameObject == null ? null : gameObject.rigidbody; } }
		public Collider collider { get { return gameObject == null ? null : gameObject.collider; } }
		public Transform transform { get { return gameObject == null ? null : gameObject.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		// The nearest active box collider on a layer in layerMask that the ray meets within distance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (BoxCollider box in Object.FindObjectsOfType(typeof(BoxCollider)).Cast<BoxCollider>())
			{
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				Transform t = box.transform;
				Vector3 o = t.InverseTransformPoint(ray.origin) - box.center;
				Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - box.center - o;
				// near starts at 0, so a ray whose origin lies inside a box hits it at distance 0
				// in this stub, unlike Unity, which does not report a collider the ray starts
				// inside.
				float near = 0f, far = float.MaxValue;
				for (int axis = 0; axis < 3; axis++)
				{
					float oa = axis == 0 ? o.x : axis == 1 ? o.y : o.z;
					float da = axis == 0 ? d.x : axis == 1 ? d.y : d.z;
					float half = (axis == 0 ? box.size.x : axis == 1 ? box.size.y : box.size.z) / 2f;
					if (Math.Abs(da) < 1e-9f)
					{
						if (Math.Abs(oa) > half) far = -1f;
						continue;
					}
					float t1 = (-half - oa) / da, t2 = (half - oa) / da;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > far) continue;
				Vector3 point = ray.origin + ray.direction * near;
				float along = Vector3.Distance(ray.origin, point);
				if (along <= distance && along < hit.distance) hit = new RaycastHit { collider = box, point = point, distance = along };
			}
			return hit.collider != null;
		}
	}
}
