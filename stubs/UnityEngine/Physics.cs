// Stand-in for the Unity engine's physics (UnityEngine): bodies move by their velocity each frame
// and drag slows them; when a body's sphere first overlaps another collider, OnCollisionEnter goes
// to the scripts on both; a struck body at rest takes the striker's velocity, and a body that meets
// a collider without a Rigidbody stops. No gravity, no rotation. See README.md.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public float drag;

		// One physics step (0.02 s) of Unity's default force mode.
		public void AddForce (Vector3 force) { velocity = velocity + force / mass * 0.02f; }
		public void AddForce (float x, float y, float z) { AddForce (new Vector3 (x, y, z)); }
		public void AddTorque (float x, float y, float z) { }
	}

	public class Collider : Component { }

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
	}

	public class Collision { }

	static class Physics {
		const int steps = 4;
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)> ();
		// Colliders that were in the scene at the last step: one that arrives overlapping counts no hit.
		static HashSet<Collider> known = new HashSet<Collider> ();

		internal static void Step (float dt) {
			if (dt == 0) return;
			var colliders = Engine.Active ().SelectMany (o => o.components.OfType<Collider> ()).ToList ();
			var bodies = colliders.Select (c => c.GetComponent<Rigidbody> ()).ToList ();
			for (var s = 0; s < steps; s++) {
				foreach (var b in bodies.Where (b => b != null).Distinct ())
					b.transform.position = b.transform.position + b.velocity * (dt / steps);
				var now = new HashSet<(Collider, Collider)> ();
				for (var i = 0; i < colliders.Count; i++)
					for (var j = i + 1; j < colliders.Count; j++) {
						int a = i, b = j;
						if (!Touch (colliders, bodies, a, b) && !Touch (colliders, bodies, a = j, b = i)) continue;
						now.Add ((colliders[a], colliders[b]));
						if (!contacts.Contains ((colliders[a], colliders[b])) && !contacts.Contains ((colliders[b], colliders[a]))
						    && known.Contains (colliders[a]) && known.Contains (colliders[b]))
							Meet (colliders[a], bodies[a], colliders[b], bodies[b]);
					}
				contacts = now;
				known = new HashSet<Collider> (colliders);
			}
			foreach (var b in bodies.Where (b => b != null).Distinct ())
				b.velocity = b.velocity * Mathf.Clamp01 (1 - b.drag * dt);
		}

		// Whether collider a, a sphere on a body, overlaps collider b.
		static bool Touch (List<Collider> colliders, List<Rigidbody> bodies, int a, int b) {
			var sphere = colliders[a] as SphereCollider;
			if (sphere == null || bodies[a] == null || colliders[a].gameObject == colliders[b].gameObject) return false;
			var p = sphere.transform.position;
			var q = colliders[b].transform.position;
			if (colliders[b] is SphereCollider other) return Vector3.Distance (p, q) < sphere.radius + other.radius;
			var h = ((BoxCollider)colliders[b]).size / 2;
			var nearest = new Vector3 (Mathf.Clamp (p.x, q.x - h.x, q.x + h.x), Mathf.Clamp (p.y, q.y - h.y, q.y + h.y), Mathf.Clamp (p.z, q.z - h.z, q.z + h.z));
			return Vector3.Distance (p, nearest) < sphere.radius;
		}

		static void Meet (Collider a, Rigidbody ra, Collider b, Rigidbody rb) {
			if (rb == null) ra.velocity = Vector3.zero;
			else if (rb.velocity == Vector3.zero) rb.velocity = ra.velocity;
			else if (ra.velocity == Vector3.zero) ra.velocity = rb.velocity;
			foreach (var s in a.gameObject.components.OfType<MonoBehaviour> ().ToList ()) s.Call ("OnCollisionEnter", new Collision ());
			foreach (var s in b.gameObject.components.OfType<MonoBehaviour> ().ToList ()) s.Call ("OnCollisionEnter", new Collision ());
		}
	}
}
