// Stand-in for the Unity engine (UnityEngine): colliders, raycasts and rigidbodies, with no physics
// simulation. Raycasts hit BoxColliders only, taken as world-aligned boxes (position + center,
// size scaled by localScale). A WheelCollider casts down over suspensionDistance + radius and
// reports a force that grows as the suspension is pressed; its rpm and slips stay as set.
// Rigidbody forces change its velocity, nothing more.
using System;
using System.Linq;

namespace UnityEngine {
	public class PhysicMaterial : Object {
		public PhysicMaterial(string name) { this.name = name; }
	}

	public class Collider : Component {
		public PhysicMaterial sharedMaterial;
		public bool enabled = true;
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal bool Cast(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal) {
			Vector3 c = transform.position + center, s = transform.localScale;
			float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
			float[] min = { c.x - 0.5f * size.x * s.x, c.y - 0.5f * size.y * s.y, c.z - 0.5f * size.z * s.z };
			float[] max = { c.x + 0.5f * size.x * s.x, c.y + 0.5f * size.y * s.y, c.z + 0.5f * size.z * s.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			distance = 0;
			normal = Vector3.zero;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-9f) {
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > near) { near = t1; axis = i; }
				far = Math.Min(far, t2);
			}
			if (near > far || near < 0) return false;
			float[] n = new float[3];
			n[axis] = d[axis] > 0 ? -1 : 1;
			normal = new Vector3(n[0], n[1], n[2]);
			distance = near;
			return true;
		}
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default;
			Vector3 dir = direction.normalized;
			bool found = false;
			foreach (GameObject g in GameObject.scene.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0))
				foreach (BoxCollider box in g.components.OfType<BoxCollider>())
					if (box.enabled && box.Cast(origin, dir, out float t, out Vector3 n) && t <= maxDistance && (!found || t < hitInfo.distance)) {
						found = true;
						hitInfo = new RaycastHit { point = origin + dir * t, normal = n, distance = t, collider = box };
					}
			return found;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => Raycast(origin, direction, out _, maxDistance, layerMask);
	}

	public struct JointSpring {
		public float spring, damper;
	}

	public struct WheelFrictionCurve {
		public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
	}

	public struct WheelHit {
		public Collider collider;
		public Vector3 point;
		public float force, forwardSlip, sidewaysSlip;
	}

	public class WheelCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f, suspensionDistance = 0.3f;
		public JointSpring suspensionSpring;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;
		public float motorTorque, brakeTorque, steerAngle, rpm, forwardSlip, sidewaysSlip;

		public bool GetGroundHit(out WheelHit hit) {
			hit = default;
			float reach = suspensionDistance + radius;
			if (!Physics.Raycast(transform.TransformPoint(center), -transform.up, out RaycastHit ground, reach, -1)) return false;
			hit = new WheelHit { collider = ground.collider, point = ground.point, force = suspensionSpring.spring * (reach - ground.distance), forwardSlip = forwardSlip, sidewaysSlip = sidewaysSlip };
			return true;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1f;
		public void AddForce(Vector3 force) => velocity = velocity + force * (Time.fixedDeltaTime / mass);
		/// <summary>
		/// The position is ignored, so no spin results, unlike Unity, which also adds torque from
		/// the point's offset to the centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
		/// <summary>
		/// Torque is divided by mass here; Unity divides it by the body's inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque) => angularVelocity = angularVelocity + torque * (Time.fixedDeltaTime / mass);
	}

	public struct ContactPoint {
		public Vector3 normal;
	}

	public class Collision {
		public ContactPoint[] contacts = new ContactPoint[0];
		public Vector3 relativeVelocity;
	}
}
