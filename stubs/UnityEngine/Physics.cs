// Stand-in for the Unity engine (UnityEngine): physics and navigation (colliders, rigidbodies, ray casts that hit nothing, overlaps by box, NavMesh).
using System;
using System.Collections.Generic;

namespace UnityEngine
{

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class Collider : Component
	{
		// Every collider made, for the physics step and the overlap queries (PhysicsStep.cs).
		internal static readonly List<Collider> s_All = new List<Collider>();
		public Collider() { s_All.Add(this); }
		bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		/// <summary>
		/// A collider of any other kind gives a zero-size box at its object's position in this
		/// stub, unlike Unity, which gives the world-space box around the collider's shape.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		/// <summary>
		/// Always misses in this stub, unlike Unity, which tests the ray against this collider's
		/// shape.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		// The world-space box around the turned and scaled one.
		public override Bounds bounds
		{
			get
			{
				Vector3 half = Vector3.Scale(transform.lossyScale, size) * 0.5f;
				Quaternion r = transform.rotation;
				Vector3 x = r * new Vector3(half.x, 0f, 0f), y = r * new Vector3(0f, half.y, 0f), z = r * new Vector3(0f, 0f, half.z);
				Vector3 extents = new Vector3(Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x), Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z));
				return new Bounds(transform.TransformPoint(center), extents * 2f);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public float drag;
		public Vector3 centerOfMass;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which puts the body to sleep.
		/// </summary>
		public void Sleep() { }
	}

	public class Collider2D : Component
	{
		bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		/// <summary>
		/// A zero-size box at the object's position in this stub, unlike Unity, which gives the
		/// world-space box around the 2D collider's shape.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public struct LayerMask
	{
		static readonly List<string> s_Names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }
		// Layer names are given numbers 8 and up the first time they are asked for, as the project's tag manager would.
		public static int NameToLayer(string layerName)
		{
			lock (s_Names)
			{
				int i = s_Names.IndexOf(layerName);
				if (i >= 0) return i;
				while (s_Names.Count < 8) s_Names.Add("");
				if (s_Names.Count >= 32 || string.IsNullOrEmpty(layerName)) return -1;
				// Unity never adds a layer here and returns -1 for any name not already defined.
				s_Names.Add(layerName);
				return s_Names.Count - 1;
			}
		}
	}

	// Casts hit nothing; overlaps are found by the colliders' boxes.
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray) { return false; }
		public static bool Raycast(Ray ray, float maxDistance) { return false; }
		public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return new RaycastHit[0]; }
		public static RaycastHit[] SphereCastAll(Ray ray, float radius) { return new RaycastHit[0]; }
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance) { return new RaycastHit[0]; }
		public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance, int layerMask) { return new RaycastHit[0]; }
		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask) { return new RaycastHit[0]; }
		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, ~0); }
		// The colliders of those layers whose box comes within radius of the point (triggers too).
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return PhysicsStep.Live().FindAll(c => (layerMask & (1 << c.gameObject.layer)) != 0 && PhysicsStep.SqrDistance(c.bounds, position) <= radius * radius).ToArray();
		}
	}

	// Navigation (pre-5.5 placement in UnityEngine): an open plane; paths are straight lines.
	public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

	public struct NavMeshHit
	{
		public Vector3 position;
		public Vector3 normal;
		public float distance;
		public int mask;
		public bool hit;
	}

	public class NavMeshPath
	{
		internal Vector3[] m_Corners = new Vector3[0];
		internal NavMeshPathStatus m_Status = NavMeshPathStatus.PathInvalid;
		public Vector3[] corners { get { return m_Corners; } }
		public NavMeshPathStatus status { get { return m_Status; } }
		public void ClearCorners() { m_Corners = new Vector3[0]; }
	}

	public static class NavMesh
	{
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int passableMask, NavMeshPath path)
		{
			path.m_Corners = new Vector3[] { sourcePosition, targetPosition };
			path.m_Status = NavMeshPathStatus.PathComplete;
			return true;
		}
		/// <summary>
		/// Always succeeds at the source point in this stub, whatever maxDistance and the mask,
		/// unlike Unity, which returns false when no navigation mesh lies within maxDistance.
		/// </summary>
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int allowedMask)
		{
			hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, hit = true, mask = allowedMask };
			return true;
		}
		/// <summary>
		/// Returns false (nothing in the way) in this stub, unlike Unity, which returns true and
		/// reports the hit point when the line meets an edge of the navigation mesh.
		/// </summary>
		public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int passableMask)
		{
			hit = new NavMeshHit { position = targetPosition, normal = Vector3.up, distance = Vector3.Distance(sourcePosition, targetPosition), mask = passableMask };
			return false;
		}
		public static int GetNavMeshLayerFromName(string layerName) { return layerName == "Walkable" || layerName == "Default" ? 0 : layerName == "Not Walkable" ? 1 : layerName == "Jump" ? 2 : Math.Abs(layerName.GetHashCode()) % 29 + 3; }
	}
}
