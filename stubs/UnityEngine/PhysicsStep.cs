// Stand-in for the Unity engine (UnityEngine): the physics step's trigger messages (OnTriggerEnter, OnTriggerExit) for colliders whose boxes overlap.
using System.Collections.Generic;

namespace UnityEngine
{
	// Run once a fixed step, after FixedUpdate. A pair is watched when one of its colliders is a trigger and at least one
	// has a rigidbody (not the same one); both objects' scripts get OnTriggerEnter when the boxes start to overlap and
	// OnTriggerExit when they part. A collider turned off, deactivated or destroyed inside leaves without a message.
	static class PhysicsStep
	{
		static Dictionary<long, KeyValuePair<Collider, Collider>> s_Touching = new Dictionary<long, KeyValuePair<Collider, Collider>>();

		// The colliders in the world: enabled, on active objects of the scene.
		internal static List<Collider> Live()
		{
			Collider.s_All.RemoveAll(c => c.m_Destroyed);
			return Collider.s_All.FindAll(c => c.enabled && c.m_GameObject != null && !c.m_GameObject.m_IsAsset && c.m_GameObject.activeInHierarchy);
		}

		internal static void Step()
		{
			List<Collider> live = Live();
			if (s_Touching.Count == 0 && !live.Exists(c => c.isTrigger)) return;
			Dictionary<long, KeyValuePair<Collider, Collider>> touching = new Dictionary<long, KeyValuePair<Collider, Collider>>();
			foreach (Collider t in live)
			{
				if (!t.isTrigger) continue;
				Bounds tb = t.bounds;
				Rigidbody tr = t.attachedRigidbody;
				foreach (Collider o in live)
				{
					if (o == t || (o.isTrigger && o.m_Id < t.m_Id)) continue;
					Rigidbody or = o.attachedRigidbody;
					if ((tr == null && or == null) || (tr != null && tr == or) || !Overlap(tb, o.bounds)) continue;
					Collider a = t.m_Id < o.m_Id ? t : o, b = a == t ? o : t;
					touching[((long)a.m_Id << 32) | (uint)b.m_Id] = new KeyValuePair<Collider, Collider>(a, b);
				}
			}
			Dictionary<long, KeyValuePair<Collider, Collider>> was = s_Touching;
			s_Touching = touching;
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> p in touching)
			{
				if (!was.ContainsKey(p.Key)) Send("OnTriggerEnter", p.Value.Key, p.Value.Value);
			}
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> p in was)
			{
				if (!touching.ContainsKey(p.Key) && live.Contains(p.Value.Key) && live.Contains(p.Value.Value)) Send("OnTriggerExit", p.Value.Key, p.Value.Value);
			}
		}

		// Each side's scripts (and its rigidbody's, on another object) hear of the other collider.
		static void Send(string message, Collider a, Collider b)
		{
			Deliver(message, a, b);
			Deliver(message, b, a);
		}

		static void Deliver(string message, Collider to, Collider other)
		{
			if (to.m_Destroyed || !to.m_GameObject.activeInHierarchy) return;
			PlayerLoop.Deliver(to.m_GameObject, message, other);
			Rigidbody r = to.attachedRigidbody;
			if (r != null && r.m_GameObject != to.m_GameObject) PlayerLoop.Deliver(r.m_GameObject, message, other);
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
		}

		// The squared distance from the point to the box (0 inside).
		internal static float SqrDistance(Bounds b, Vector3 p)
		{
			Vector3 d = Vector3.Max(Vector3.Max(b.min - p, p - b.max), Vector3.zero);
			return d.x * d.x + d.y * d.y + d.z * d.z;
		}
	}
}
