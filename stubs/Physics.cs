// Stand-in for Unity 4's physics, reduced to what the game's scripts ask of it: colliders with
// bounds, triggers between overlapping colliders (enter, stay, exit) by Unity's rules, layers that
// ignore each other, and raycasts. Nothing falls or bounces: there is no physics engine here.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.rigidbody) return t.gameObject.rigidbody;
				return null;
			}
		}
		internal static Vector3 Abs(Vector3 v) { return new Vector3(System.Math.Abs(v.x), System.Math.Abs(v.y), System.Math.Abs(v.z)); }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = Abs(transform.lossyScale);
				float r = radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z));
				return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale))); } }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		static readonly HashSet<int> ignored = new HashSet<int>();
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Reset() { ignored.Clear(); touching.Clear(); }

		public static void IgnoreLayerCollision(int layer1, int layer2) { ignored.Add(layer1 * 32 + layer2); ignored.Add(layer2 * 32 + layer1); }

		internal static List<Collider> Active()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Host.SceneObjects())
				if (go.activeInHierarchy) all.AddRange(go.GetComponents<Collider>());
			return all.FindAll(c => c.enabled);
		}

		/// <summary>
		/// One pass of trigger messages, run after Start in each frame. As in Unity, a pair needs a trigger
		/// and a rigidbody (kinematic counts), and two colliders of one rigidbody never pair. Exit comes
		/// only when the two part: none for a collider destroyed, switched off or joined to the other's body.
		/// </summary>
		internal static void SendTriggers()
		{
			List<Collider> all = Active();
			Dictionary<Collider, Rigidbody> bodies = new Dictionary<Collider, Rigidbody>();
			foreach (Collider c in all) bodies[c] = c.attachedRigidbody;
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (Pairs(a, b, bodies) && a.bounds.Intersects(b.bounds)) now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			foreach (KeyValuePair<Collider, Collider> pair in now)
			{
				bool stay = touching.Contains(pair);
				Send(pair.Key, bodies[pair.Key], pair.Value, stay ? "OnTriggerStay" : "OnTriggerEnter");
				Send(pair.Value, bodies[pair.Value], pair.Key, stay ? "OnTriggerStay" : "OnTriggerEnter");
			}
			foreach (KeyValuePair<Collider, Collider> pair in touching)
				if (!now.Contains(pair) && bodies.ContainsKey(pair.Key) && bodies.ContainsKey(pair.Value) && Pairs(pair.Key, pair.Value, bodies))
				{
					Send(pair.Key, bodies[pair.Key], pair.Value, "OnTriggerExit");
					Send(pair.Value, bodies[pair.Value], pair.Key, "OnTriggerExit");
				}
			touching.Clear();
			touching.UnionWith(now);
		}

		/// <summary>Whether two active colliders can pair: a trigger, a rigidbody, two bodies, layers that meet.</summary>
		static bool Pairs(Collider a, Collider b, Dictionary<Collider, Rigidbody> bodies)
		{
			return (a.isTrigger || b.isTrigger) && !ReferenceEquals(bodies[a], bodies[b]) && !ignored.Contains(a.gameObject.layer * 32 + b.gameObject.layer);
		}

		/// <summary>To the collider's object, and to the object of its rigidbody at the pass's start when that is another.</summary>
		static void Send(Collider to, Rigidbody body, Collider other, string message)
		{
			if (to.destroyed || !to.gameObject.activeInHierarchy) return;
			to.gameObject.SendMessage(message, other);
			if (body != null && !ReferenceEquals(body.gameObject, to.gameObject)) body.gameObject.SendMessage(message, other);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider c in Active())
			{
				float d;
				int layer = c.gameObject.layer;
				if (layer == 2 || (layerMask & (1 << layer)) == 0 || !c.bounds.IntersectRay(ray, out d) || d > distance) continue;
				if (!found || d < hitInfo.distance)
				{
					found = true;
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return found;
		}
	}
}
