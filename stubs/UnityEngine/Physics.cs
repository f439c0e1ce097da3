// Stand-in for the Unity engine's physics, plain: axis-aligned boxes, rays, rigidbodies that move
// under gravity and force, and the trigger and collision messages. Nothing pushes back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Behaviour {
		public bool isTrigger;
		public Vector3 center, size = new Vector3(1, 1, 1);

		internal Vector3 Min => transform.position + center - size / 2;
		internal Vector3 Max => transform.position + center + size / 2;

		internal Rigidbody Body() {
			for (var t = transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
			return null;
		}
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity;
		public bool isKinematic, useGravity = true;

		// A force over one physics step of 0.02 s.
		public void AddForce(Vector3 force) => velocity += force * (0.02f / mass);
	}

	public class Collision { }

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
	}

	public static class LayerMask {
		public static int NameToLayer(string layerName) => Array.IndexOf(Engine.Layers, layerName);
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<T> Live<T>() where T : Component =>
			Engine.objects.Where(g => g.InScene && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());

		// The nearest enabled collider whose box the ray enters within maxDistance; by default on
		// every layer but 2, Ignore Raycast.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~4) {
			hitInfo = default;
			var d = direction.normalized;
			foreach (var c in Live<Collider>()) {
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 min = c.Min, max = c.Max;
				float enter = 0, exit = maxDistance;
				for (int i = 0; i < 3 && enter <= exit; i++) {
					if (Math.Abs(d[i]) < 1e-6f) {
						if (origin[i] < min[i] || origin[i] > max[i]) enter = float.MaxValue;
						continue;
					}
					float a = (min[i] - origin[i]) / d[i], b = (max[i] - origin[i]) / d[i];
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				// A ray that starts inside a box doesn't enter it.
				bool inside = Enumerable.Range(0, 3).All(i => origin[i] > min[i] && origin[i] < max[i]);
				if (enter > exit || inside) continue;
				hitInfo = new RaycastHit { collider = c, point = origin + d * enter };
				maxDistance = enter;
			}
			return hitInfo.collider != null;
		}

		// Moves the rigidbodies, then sends OnTriggerEnter or OnCollisionEnter to both objects of
		// each pair of colliders that begins to overlap, where one of them has a rigidbody; a
		// trigger among them makes it OnTriggerEnter.
		internal static void Step(float dt) {
			foreach (var r in Live<Rigidbody>().ToList()) {
				if (r.isKinematic) continue;
				if (r.useGravity) r.velocity += Vector3.down * 9.81f * dt;
				r.transform.position += r.velocity * dt;
			}
			// Each box and rigidbody is found once a step, not once a pair.
			var cols = Live<Collider>().Where(c => c.enabled).Select(c => (c, min: c.Min, max: c.Max, body: c.Body())).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++) {
					var (a, aMin, aMax, aBody) = cols[i];
					var (b, bMin, bMax, bBody) = cols[j];
					if (aBody == bBody || !Enumerable.Range(0, 3).All(k => aMin[k] <= bMax[k] && bMin[k] <= aMax[k])) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					Send(a, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)b : new Collision());
					Send(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)a : new Collision());
				}
			touching = now;
		}

		// To the collider's object and to its rigidbody's, where that is another.
		static void Send(Collider c, string message, object value) {
			c.gameObject.SendMessage(message, value);
			var r = c.Body();
			if (r && r.gameObject != c.gameObject) r.gameObject.SendMessage(message, value);
		}
	}
}
