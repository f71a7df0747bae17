/*
 * Holds at most one part per type, with a dictionary keyed by type for lookup and a list for
 * ordered updates. AddPart creates, attaches and starts a part. Both remove methods call Over and
 * then drop the part from both collections. Update ticks the parts in the order they were added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PartsContainer : IPartsContainer
{
	protected Dictionary<Type, IPart> m_partsDic = new Dictionary<Type, IPart >();
	protected List<IPart> m_partsList = new List<IPart>();

	public PartsContainer()
	{
		
	}

	public IList<IPart> Parts
	{
		get
		{
			// A read-only wrapper over the live list, so later adds and removes show through it.
			return m_partsList.AsReadOnly();
		}
	}

	public T AddPart<T>() where T : IPart, new()
	{
		var type = typeof(T);
		// A duplicate type is logged, and the method returns default(T), which is null for class
		// parts.
		if (m_partsDic.ContainsKey(type) == true)
		{
			Debug.LogError("This PartsContainer already contains part: " + type);
			return default(T);
		}

		var newPart = new T();
		// Container is set before Start, so Start can already reach sibling parts.
		newPart.Container = this;
		newPart.Start();
		m_partsDic.Add(type, newPart);
		m_partsList.Add(newPart);
		return newPart;
	}
	
	public void RemovePart(IPart part)
	{
		// ContainsValue scans every entry; a part not held by this container is ignored.
		if (m_partsDic.ContainsValue(part) == true)
		{
			part.Over();
			m_partsDic.Remove(part.GetType());
			m_partsList.Remove(part);
		}
	}

	public void Update(float dt)
	{
		for (var i = 0; i < m_partsList.Count; i++)
        {
            m_partsList[i].Update(dt);
        }
	}

	/// <summary>
	/// Over runs while the part is still registered, before it is removed from both collections.
	/// </summary>
	public void RemovePart<T>() where T : class, IPart
	{
		var type = typeof(T);
		if (m_partsDic.ContainsKey(type) == true)
		{
			m_partsDic[type].Over();
			m_partsList.Remove(m_partsDic[type]);
			m_partsDic.Remove(type);
		}
	}

	/// <summary>
	/// Lookup uses the exact type that was registered, so asking for a base type does not find a
	/// derived part; a missing part gives null.
	/// </summary>
	public T GetPart<T>() where T : class, IPart
	{
		var type = typeof(T);
		IPart part = null;
		m_partsDic.TryGetValue(type, out part);
		return part as T;
	}
}
