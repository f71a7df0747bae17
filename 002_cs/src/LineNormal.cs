/*
 * Stores a polyline as points that each carry a position, a unit normal in the XZ plane and the
 * distance from the previous point, and keeps the sum of those distances as the length. AddPoint
 * appends points, derives each new segment's normal and blends it into the previous point's
 * normal. Shift then offsets every point along its normal, and SpreadPoints resamples the line at
 * a fixed step. The Initialize overloads reuse an instance through the same copy, shift and
 * resample paths the constructors take.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineNormal
{
	internal struct LinePointNormal
	{
		public float DistanceFromPrevious;

		public Vector3 Normal;

		public Vector3 Position;

		public LinePointNormal(LinePointNormal other)
		{
			Position = other.Position;
			Normal = other.Normal;
			DistanceFromPrevious = other.DistanceFromPrevious;
		}

		/// <summary>
		/// Interpolates t of the way from p0 to p1, measures the step from lastPos, then advances
		/// lastPos and adds the step to totalDistance, so consecutive calls chain. E.g. p0 (0,0,0),
		/// p1 (10,0,0), t 0.3 and lastPos at the origin give position (3,0,0) and distance 3. The
		/// normal is left zero for AddPoint to fill.
		/// </summary>
		public LinePointNormal(Vector3 p0, Vector3 p1, ref Vector3 lastPos, float t, ref float totalDistance)
		{
			Position = p0 + t * (p1 - p0);
			Normal = Vector3.zero;
			DistanceFromPrevious = Vector3.Distance(lastPos, Position);
			lastPos = Position;
			totalDistance += DistanceFromPrevious;
		}

		public void SetPosition(Vector3 position)
		{
			Position = position;
		}

		public float Distance(LinePointNormal other)
		{
			return Distance(ref other.Position);
		}

		public float Distance(ref Vector3 v)
		{
			return (Position - v).magnitude;
		}
	}

	/// <summary>
	/// Scratch vector reused by the private AddPoint to build each segment normal.
	/// </summary>
	private Vector3 normal;

	private float m_length;

	/// <summary>
	/// Scratch buffer that SpreadPoints reuses across calls; its contents are copied into
	/// m_linePoints at the end.
	/// </summary>
	private readonly List<LinePointNormal> newList = new List<LinePointNormal>(500);

	private readonly List<LinePointNormal> m_linePoints = new List<LinePointNormal>();

	public float Length => m_length;

	public int PointCount
	{
		get
		{
			if (m_linePoints == null)
			{
				return 0;
			}
			return m_linePoints.Count;
		}
	}

	public LineNormal()
	{
		m_linePoints = new List<LinePointNormal>();
		m_length = 0f;
	}

	public LineNormal(LineNormal origin)
	{
		m_length = origin.m_length;
		m_linePoints = new List<LinePointNormal>();
		using List<LinePointNormal>.Enumerator enumerator = origin.m_linePoints.GetEnumerator();
		while (enumerator.MoveNext())
		{
			LinePointNormal current = enumerator.Current;
			m_linePoints.Add(new LinePointNormal(current));
		}
	}

	public LineNormal(LineNormal origin, float stepDistance)
	{
		m_length = origin.m_length;
		// Resamples straight from the origin's list; m_linePoints already exists from its field
		// initializer, so SpreadPoints can fill it.
		SpreadPoints(stepDistance, origin.m_linePoints);
	}

	public LineNormal(LineNormal origin, float shift, float stepDistance)
	{
		m_length = origin.m_length;
		m_linePoints = new List<LinePointNormal>();
		using (List<LinePointNormal>.Enumerator enumerator = origin.m_linePoints.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				LinePointNormal current = enumerator.Current;
				m_linePoints.Add(new LinePointNormal(current));
			}
		}
		// Shifting before resampling makes the step distance apply to the offset line, whose
		// length differs from the origin's on curves.
		Shift(shift);
		SpreadPoints(stepDistance);
	}

	public LineNormal(Vector3 position)
	{
		m_linePoints = new List<LinePointNormal>();
		// The first point has no predecessor, so its distance is zero and its normal comes only
		// from the next segment.
		LinePointNormal point = default(LinePointNormal);
		point.Position = position;
		AddPoint(point);
	}

	public Vector3 GetPosition(int i)
	{
		return m_linePoints[i].Position;
	}

	internal LinePointNormal GetPoint(int i)
	{
		return m_linePoints[i];
	}

	public void Initialize(LineNormal origin)
	{
		m_length = origin.m_length;
		m_linePoints.Clear();
		for (int i = 0; i < origin.m_linePoints.Count; i++)
		{
			m_linePoints.Add(new LinePointNormal(origin.m_linePoints[i]));
		}
	}

	public void Initialize(LineNormal origin, float stepDistance)
	{
		m_length = origin.m_length;
		m_linePoints.Clear();
		SpreadPoints(stepDistance, origin.m_linePoints);
	}

	public void Initialize(LineNormal origin, float shift, float stepDistance)
	{
		m_length = origin.m_length;
		m_linePoints.Clear();
		using (List<LinePointNormal>.Enumerator enumerator = origin.m_linePoints.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				LinePointNormal current = enumerator.Current;
				m_linePoints.Add(new LinePointNormal(current));
			}
		}
		Shift(shift);
		SpreadPoints(stepDistance);
	}

	public void Initialize(Vector3 position)
	{
		m_linePoints.Clear();
		LinePointNormal point = default(LinePointNormal);
		point.Position = position;
		AddPoint(point);
	}

	/// <summary>
	/// The new normal is the segment direction turned 90 degrees about Y, (dz, 0, -dx) normalized;
	/// e.g. a step along +X gives (0,0,-1). The previous point's normal becomes the normalized sum
	/// of its old normal and this one. Interior points therefore average their two segment normals,
	/// and the first point takes the first segment's normal. Sums near zero, as from a reversal,
	/// leave the previous normal unchanged.
	/// </summary>
	private void AddPoint(List<LinePointNormal> list, LinePointNormal point)
	{
		if (list.Count > 0)
		{
			LinePointNormal value = list[list.Count - 1];
			normal.x = point.Position.z - value.Position.z;
			normal.z = 0f - (point.Position.x - value.Position.x);
			normal.Normalize();
			point.Normal = normal;
			Vector3 normalSum = value.Normal + normal;
			float magnitude = normalSum.magnitude;
			if (magnitude > 0.01f)
			{
				normalSum /= magnitude;
				value.Normal = normalSum;
				list[list.Count - 1] = value;
			}
		}
		list.Add(point);
	}

	internal void AddPoint(Vector3 position)
	{
		LinePointNormal point = default(LinePointNormal);
		point.Position = position;
		AddPoint(point);
	}

	internal void AddPoint(LinePointNormal point)
	{
		// A zero distance is treated as unset and is measured from the last stored point, so the
		// length total includes it.
		if (point.DistanceFromPrevious == 0f && m_linePoints.Count > 0)
		{
			Vector3 position = m_linePoints[m_linePoints.Count - 1].Position;
			Vector3 segment = point.Position - position;
			point.DistanceFromPrevious = segment.magnitude;
		}
		LinePointNormal item = new LinePointNormal(point);
		AddPoint(m_linePoints, item);
		m_length += point.DistanceFromPrevious;
	}

	internal void Clear()
	{
		m_linePoints.Clear();
		m_length = 0f;
	}

	public Vector3[] ToArray()
	{
		Vector3[] positions = new Vector3[m_linePoints.Count];
		int index = 0;
		using (List<LinePointNormal>.Enumerator enumerator = m_linePoints.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				LinePointNormal current = enumerator.Current;
				positions[index] = current.Position;
				index++;
			}
		}
		return positions;
	}

	public Vector3 ComputeCenterOfMass()
	{
		Vector3 center = Vector3.zero;
		using (List<LinePointNormal>.Enumerator enumerator = m_linePoints.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				LinePointNormal current = enumerator.Current;
				center += current.Position;
			}
		}
		center /= (float)m_linePoints.Count;
		return center;
	}

	/// <summary>
	/// Translates every point by newCenter minus the current average position; a pure translation
	/// leaves normals, distances and length unchanged.
	/// </summary>
	public void SetNewCenter(Vector3 newCenter)
	{
		Vector3 oldCenter = ComputeCenterOfMass();
		for (int i = 0; i < m_linePoints.Count; i++)
		{
			LinePointNormal other = new LinePointNormal(m_linePoints[i]);
			other.SetPosition(other.Position - oldCenter + newCenter);
			m_linePoints[i] = other;
		}
	}

	/// <summary>
	/// Compares squared distances to avoid square roots. Returns -1 when there are no points, and
	/// the lowest index on ties.
	/// </summary>
	internal int FindNearestPoint(Vector3 pos)
	{
		float nearestSqrDistance = float.MaxValue;
		int result = -1;
		for (int i = 0; i < m_linePoints.Count; i++)
		{
			float sqrDistance = Vector3.SqrMagnitude(pos - m_linePoints[i].Position);
			if (sqrDistance < nearestSqrDistance)
			{
				nearestSqrDistance = sqrDistance;
				result = i;
			}
		}
		return result;
	}

	public void Shift(float shift)
	{
		if (shift != 0f)
		{
			// The length is rebuilt from the shifted positions because offsetting along normals
			// changes segment lengths.
			m_length = Shift(m_linePoints, shift);
		}
	}

	/// <summary>
	/// A positive shift moves points along their normals and a negative one against them. The first
	/// point's distance keeps its old value and is not counted.
	/// </summary>
	private float Shift(List<LinePointNormal> list, float shift)
	{
		LinePointNormal previous = default(LinePointNormal);
		float length = 0f;
		for (int i = 0; i < PointCount; i++)
		{
			LinePointNormal value = list[i];
			value.Position += shift * value.Normal;
			if (i > 0)
			{
				value.DistanceFromPrevious = value.Distance(previous);
				length += value.DistanceFromPrevious;
			}
			list[i] = value;
			previous = value;
		}
		return length;
	}

	public void SpreadPoints(float stepDistance)
	{
		SpreadPoints(stepDistance, m_linePoints);
	}

	private void ForceRecomputeLength(List<LinePointNormal> sourcePoints)
	{
		m_length = 0f;
		using (List<LinePointNormal>.Enumerator enumerator = sourcePoints.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				m_length += enumerator.Current.DistanceFromPrevious;
			}
		}
	}

	private void SpreadPoints(float stepDistance, List<LinePointNormal> sourcePoints)
	{
		// Sums the stored distances, since m_length may not match the source list, e.g. when
		// Initialize resamples another line.
		ForceRecomputeLength(sourcePoints);
		// Counts the evenly spaced samples before the end point. Length 10 and step 3 give 4, so
		// samples land at 0, 3, 6 and 9, and the end point at 10 is then appended.
		int spacedPointCount = 1 + (int)(m_length / stepDistance);
		// Lines shorter than one step are copied as they are, without resampling.
		if (spacedPointCount < 2)
		{
			if (sourcePoints != m_linePoints)
			{
				m_linePoints.Clear();
				m_linePoints.AddRange(sourcePoints);
			}
			return;
		}
		int count = sourcePoints.Count;
		if (count == 0)
		{
			return;
		}
		newList.Clear();
		float alreadyTaken = 0f;
		LinePointNormal item = new LinePointNormal(sourcePoints[0]);
		newList.Add(item);
		Vector3 lastPos = sourcePoints[0].Position;
		int iCurPoint = 1;
		m_length = 0f;
		for (int i = 1; i < spacedPointCount; i++)
		{
			if (!FindNextPoint(sourcePoints, ref iCurPoint, ref alreadyTaken, stepDistance))
			{
				Logger.LogWarning("Could not find next point");
				break;
			}
			LinePointNormal linePointNormal = sourcePoints[iCurPoint - 1];
			// alreadyTaken is the distance into segment iCurPoint, so dividing it by that
			// segment's length gives the interpolation fraction between the segment's two end
			// points.
			item = new LinePointNormal(linePointNormal.Position, sourcePoints[iCurPoint].Position, ref lastPos, alreadyTaken / sourcePoints[iCurPoint].DistanceFromPrevious, ref m_length);
			AddPoint(newList, item);
		}
		// The source end point is always kept, with its distance remeasured from the last sample,
		// so the final gap may be shorter than the step.
		item = new LinePointNormal(sourcePoints[sourcePoints.Count - 1]);
		item.DistanceFromPrevious = Vector3.Distance(lastPos, item.Position);
		m_length += item.DistanceFromPrevious;
		newList.Add(item);
		m_linePoints.Clear();
		m_linePoints.AddRange(newList);
	}

	/// <summary>
	/// Walks forward from the current offset inside segment iCurPoint until the wanted distance is
	/// covered. It leaves iCurPoint on the segment that holds the target and alreadyTaken as the
	/// offset into it. E.g. segments of 4 and 5 with step 3: the first call stops 3 into segment 1,
	/// and the next walks the remaining 1 plus 2 into segment 2. Returns false when the line ends
	/// first.
	/// </summary>
	private static bool FindNextPoint(List<LinePointNormal> linePoints, ref int iCurPoint, ref float alreadyTaken, float wanted)
	{
		float walked = 0f;
		while (iCurPoint < linePoints.Count)
		{
			float segmentRemaining = linePoints[iCurPoint].DistanceFromPrevious - alreadyTaken;
			walked += segmentRemaining;
			if (walked >= wanted)
			{
				float overshoot = walked - wanted;
				alreadyTaken += segmentRemaining - overshoot;
				return true;
			}
			alreadyTaken = 0f;
			iCurPoint++;
		}
		return false;
	}

	internal string DebugText()
	{
		return $"Points = {m_linePoints.Count} L = {m_length}";
	}

	internal void OnDrawGizmos()
	{
		using (List<LinePointNormal>.Enumerator enumerator = m_linePoints.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				LinePointNormal current = enumerator.Current;
				// Draws each normal as a ten-unit line from its point.
				Gizmos.DrawLine(current.Position, current.Position + current.Normal * 10f);
			}
		}
	}
}
