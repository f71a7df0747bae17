// Stand-in for the A* Pathfinding Project: no graph, everything is walkable; a path runs straight from start to end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	public delegate void OnPathDelegate(Path p);

	/// <summary>What form of the path a modifier reads or writes.</summary>
	[Flags]
	public enum ModifierData
	{
		None = 0,
		NodePath = 1,
		VectorPath = 2,
		Nodes = 4,
		Vector = 8,
		All = NodePath | VectorPath | Nodes | Vector,
	}

	public abstract class Path
	{
		public List<Vector3> vectorPath = new List<Vector3>();
		public bool error;
		public OnPathDelegate callback;
		private readonly List<object> m_Claims = new List<object>();

		public void Claim(object o) { m_Claims.Add(o); }
		public void Release(object o) { m_Claims.Remove(o); }

		internal abstract void Calculate();
	}

	public class ABPath : Path
	{
		public Vector3 originalStartPoint;
		public Vector3 originalEndPoint;

		public static ABPath Construct(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			return new ABPath { originalStartPoint = start, originalEndPoint = end, callback = callback };
		}

		internal override void Calculate()
		{
			vectorPath.Clear();
			vectorPath.Add(originalStartPoint);
			vectorPath.Add(originalEndPoint);
		}
	}

	public class NNConstraint
	{
		public bool constrainWalkability = true;
		public bool walkable = true;

		/// <summary>A new constraint that limits nothing.</summary>
		public static NNConstraint None { get { return new NNConstraint { constrainWalkability = false }; } }
	}

	public struct NNInfo
	{
		public Vector3 clampedPosition;
	}

	/// <summary>The path finder. Paths are found at once, on the caller's thread.</summary>
	public class AstarPath
	{
		public static readonly AstarPath active = new AstarPath();

		public static void StartPath(Path p, bool pushToFront = false)
		{
			p.Calculate();
			if (p.callback != null) p.callback(p);
		}

		public static void WaitForPath(Path p) { }

		public NNInfo GetNearest(Vector3 position, NNConstraint constraint) { return new NNInfo { clampedPosition = position }; }
	}

	public interface IPathModifier
	{
		int Priority { get; set; }
		ModifierData input { get; }
		ModifierData output { get; }
		void Apply(Path p, ModifierData source);
	}

	public abstract class MonoModifier : MonoBehaviour, IPathModifier
	{
		public int priority;
		public int Priority { get { return priority; } set { priority = value; } }
		public abstract ModifierData input { get; }
		public abstract ModifierData output { get; }
		public abstract void Apply(Path p, ModifierData source);
	}

	/// <summary>Puts the exact start and end points at the ends of the path.</summary>
	public class StartEndModifier : IPathModifier
	{
		public int Priority { get; set; }
		public ModifierData input { get { return ModifierData.Vector; } }
		public ModifierData output { get { return ModifierData.VectorPath; } }

		public void Apply(Path p, ModifierData source)
		{
			ABPath ab = p as ABPath;
			if (ab == null || p.vectorPath.Count == 0) return;
			p.vectorPath[0] = ab.originalStartPoint;
			p.vectorPath[p.vectorPath.Count - 1] = ab.originalEndPoint;
		}
	}

	/// <summary>Drops the middle points that lie on a straight line between their neighbours.</summary>
	public class FunnelModifier : MonoModifier
	{
		public override ModifierData input { get { return ModifierData.VectorPath; } }
		public override ModifierData output { get { return ModifierData.VectorPath; } }

		public override void Apply(Path p, ModifierData source)
		{
			List<Vector3> v = p.vectorPath;
			for (int i = v.Count - 2; i > 0; i--)
			{
				Vector3 a = v[i] - v[i - 1], b = v[i + 1] - v[i];
				if (Vector3.Cross(a, b).sqrMagnitude < 1e-8f && Vector3.Dot(a, b) >= 0f) v.RemoveAt(i);
			}
		}
	}

	public static class ModifierConverter
	{
		/// <summary>The data a modifier wanting input can get from the source form, None when it can get nothing.</summary>
		public static ModifierData Convert(Path p, ModifierData source, ModifierData input)
		{
			if ((source & input) != ModifierData.None) return source & input;
			if ((input & ModifierData.Vector) != 0 && (source & ModifierData.VectorPath) != 0) return ModifierData.VectorPath;
			if ((input & ModifierData.Nodes) != 0 && (source & ModifierData.NodePath) != 0) return ModifierData.NodePath;
			return ModifierData.None;
		}
	}
}
