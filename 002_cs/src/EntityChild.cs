/*
 * Abstract base for editable items that carry an identifier string, two child-name strings and a
 * priority, sort by priority and then by identifier, and share helpers that turn comparison enums
 * into readable text or evaluate them on floats and vector axes. Subclasses can override the
 * editor hooks and the cached type name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using UnityEngine;

public abstract class EntityChild : IComparable<EntityChild>
{
	private string m_firstChildName = string.Empty;
	/// <summary>
	/// Each instance starts with a fresh random GUID string. NewGuid replaces it, and the setter
	/// lets stored data put back an earlier value.
	/// </summary>
	private string m_guid = System.Guid.NewGuid().ToString();
	private int m_priorityOrder = 1;
	private string m_secondChildName = string.Empty;
	private string m_typeName = string.Empty;

	[Browsable(false)]
	public string FirstChildName
	{
		get
		{
			return m_firstChildName;
		}
		set
		{
			m_firstChildName = value;
		}
	}

	[Browsable(false)]
	public string SecondChildName
	{
		get
		{
			return m_secondChildName;
		}
		set
		{
			m_secondChildName = value;
		}
	}

	[Browsable(false)]
	public string Guid
	{
		get
		{
			return m_guid;
		}
		set
		{
			m_guid = value;
		}
	}

	[Browsable(false)]
	public int PriorityOrder
	{
		get
		{
			return m_priorityOrder;
		}
		set
		{
			m_priorityOrder = value;
		}
	}

	/// <summary>
	/// Excluded from XML serialization. On first read it caches the runtime class name, so a
	/// subclass reports its own name unless it overrides this property.
	/// </summary>
	[XmlIgnore]
	public virtual string TypeName
	{
		get
		{
			if (string.IsNullOrEmpty(m_typeName))
			{
				m_typeName = GetType().Name;
			}
			return m_typeName;
		}
	}

	protected EntityChild()
	{
	}

	/// <summary>
	/// Orders by PriorityOrder ascending and breaks ties with a string comparison of Guid, so equal
	/// priorities still get a fixed order; e.g. priorities 1 and 2 give a negative result whatever
	/// the Guids are.
	/// </summary>
	public int CompareTo(EntityChild other)
	{
		int priorityComparison = PriorityOrder.CompareTo(other.PriorityOrder);
		if (priorityComparison == 0)
		{
			return Guid.CompareTo(other.Guid);
		}
		return priorityComparison;
	}

	public void NewGuid()
	{
		m_guid = System.Guid.NewGuid().ToString();
	}

	/// <summary>
	/// The default has no out links and returns null rather than an empty list, so callers must
	/// handle null.
	/// </summary>
	public virtual List<string> GetEditorOutLinks()
	{
		return null;
	}

	public virtual bool IsOpenableInEditor()
	{
		return true;
	}

	/// <summary>
	/// Only the two comparators shown produce text; any other value yields an empty string.
	/// </summary>
	protected string BuildComparatorString(EnumEventComparer comparator, string left, string right)
	{
		switch (comparator)
		{
		case EnumEventComparer.GreaterOrEqual:
			return left + " >= " + right;
		case EnumEventComparer.LessOrEqual:
			return left + " <= " + right;
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// The Abs variants wrap the left operand in bars, e.g. GreaterAbs with "x" and "5" gives "|x|
	/// &gt; 5"; unhandled values give an empty string.
	/// </summary>
	protected string BuildComparatorString(EnumComparator comparator, string left, string right)
	{
		switch (comparator)
		{
		case EnumComparator.Equal:
			return left + " == " + right;
		case EnumComparator.NotEqual:
			return left + " != " + right;
		case EnumComparator.Greater:
			return left + " > " + right;
		case EnumComparator.GreaterOrEqual:
			return left + " >= " + right;
		case EnumComparator.GreaterAbs:
			return "|" + left + "| > " + right;
		case EnumComparator.Less:
			return left + " < " + right;
		case EnumComparator.LessAbs:
			return "|" + left + "| < " + right;
		case EnumComparator.LessOrEqual:
			return left + " <= " + right;
		default:
			return string.Empty;
		}
	}

	protected string BuildEqualityString(EnumEquality comparator, string value)
	{
		switch (comparator)
		{
		case EnumEquality.Equal:
			return "is " + value;
		case EnumEquality.NotEqual:
			return "is not " + value;
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Equal and NotEqual compare the floats exactly. The Abs cases compare the magnitudes of both
	/// values, e.g. GreaterAbs(-3, 2) is true. An unknown comparator returns false.
	/// </summary>
	protected bool Compare(EnumComparator comparator, float value1, float value2)
	{
		switch (comparator)
		{
		case EnumComparator.Equal:
			return value1 == value2;
		case EnumComparator.Greater:
			return value1 > value2;
		case EnumComparator.GreaterOrEqual:
			return value1 >= value2;
		case EnumComparator.GreaterAbs:
			return Math.Abs(value1) > Math.Abs(value2);
		case EnumComparator.Less:
			return value1 < value2;
		case EnumComparator.LessOrEqual:
			return value1 <= value2;
		case EnumComparator.LessAbs:
			return Math.Abs(value1) < Math.Abs(value2);
		case EnumComparator.NotEqual:
			return value1 != value2;
		default:
			return false;
		}
	}

	/// <summary>
	/// AxisMax and AxisMin pick the largest or smallest signed component, e.g. (1, -4, 2) gives 2
	/// and -4; unknown axes give 0.
	/// </summary>
	protected float GetAxisValue(Vector3 vector, EnumAxisVector axis)
	{
		switch (axis)
		{
		case EnumAxisVector.AxisX:
			return vector.x;
		case EnumAxisVector.AxisY:
			return vector.y;
		case EnumAxisVector.AxisZ:
			return vector.z;
		case EnumAxisVector.AxisMax:
			return Math.Max(Math.Max(vector.x, vector.y), vector.z);
		case EnumAxisVector.AxisMin:
			return Math.Min(Math.Min(vector.x, vector.y), vector.z);
		default:
			return 0f;
		}
	}
}
