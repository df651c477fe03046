// Stand-in for Unity's physics types: no Unity on these machines. There is no physics step:
// a body moves only at the velocity the host or a script gives it, and contacts come from the
// host. Rays test the active colliders as boxes (position ± half the localScale).
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		/// <summary>No physics step: a force moves nothing.</summary>
		public void AddForce(Vector3 force) { }
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public struct WheelHit
	{
		public Collider collider;
	}

	/// <summary>A wheel, not a box: rays pass it by.</summary>
	public class WheelCollider : Collider
	{
		public float radius = 0.5f, suspensionDistance = 0.3f;
		public float steerAngle, motorTorque, brakeTorque;

		/// <summary>Turns a minute of the car's body rolling along the wheel's forward axis.</summary>
		public float rpm
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return Vector3.Dot(rb.velocity, transform.forward) / (2 * (float)Math.PI * radius) * 60;
				}
				return 0;
			}
		}

		/// <summary>A ray straight down from the wheel, radius plus suspensionDistance long.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			RaycastHit ray;
			bool found = Physics.Raycast(transform.position, new Vector3(0, -1, 0), out ray, radius + suspensionDistance);
			hit = new WheelHit { collider = ray.collider };
			return found;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest box the ray enters; a box that holds the start is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (GameObject g in Engine.objects)
			{
				Collider c = g.GetComponent<Collider>();
				if (c == null || c is WheelCollider || !g.activeInHierarchy) continue;
				float t;
				if (Enter(origin, direction, g.transform.position, g.transform.localScale * 0.5f, out t) && t <= best)
				{
					best = t;
					hit.collider = c;
					hit.point = origin + direction * t;
				}
			}
			return hit.collider != null;
		}

		// Slab test: the distance at which the ray enters the box, from outside.
		static bool Enter(Vector3 o, Vector3 d, Vector3 centre, Vector3 half, out float enter)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, lo = { centre.x - half.x, centre.y - half.y, centre.z - half.z }, hi = { centre.x + half.x, centre.y + half.y, centre.z + half.z };
			for (int k = 0; k < 3; k++)
			{
				if (ds[k] == 0)
				{
					if (os[k] < lo[k] || os[k] > hi[k]) { enter = 0; return false; }
					continue;
				}
				float a = (lo[k] - os[k]) / ds[k], b = (hi[k] - os[k]) / ds[k];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			enter = near;
			return near > 0 && near <= far;
		}
	}
}
