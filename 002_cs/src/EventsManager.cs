/*
 * Name-keyed publish/subscribe hub. The Instance getter builds a host GameObject on first use, and
 * PlayEvent calls every delegate registered under a name, in registration order. Destroying the
 * host clears all registrations, and the next Instance access creates a fresh hub.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventsManager : MonoBehaviour
{
	public delegate void EventDelegate(object obj);

	private static EventsManager s_instance;

	private Dictionary<string, List<EventDelegate>> m_events;

	public static EventsManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject gameObject = new GameObject();
				// AddComponent runs Awake at once on this active object, so m_events exists before
				// Instance returns.
				s_instance = gameObject.AddComponent<EventsManager>();
				gameObject.name = "EventsManager";
			}
			return s_instance;
		}
	}

	private void Awake()
	{
		m_events = new Dictionary<string, List<EventDelegate>>();
	}

	public void RegisterEvent(string eventName, EventDelegate function)
	{
		if (!m_events.TryGetValue(eventName, out List<EventDelegate> value))
		{
			value = new List<EventDelegate>();
			m_events.Add(eventName, value);
		}
		// A delegate registered twice for the same name is logged and kept only once.
		if (value.Contains(function))
		{
			Logger.LogError(eventName + " is already registered");
		}
		else
		{
			value.Add(function);
		}
	}

	public void PlayEvent(string eventName, object parameter = null)
	{
		if (!m_events.TryGetValue(eventName, out List<EventDelegate> value))
		{
			Logger.LogError("the event " + eventName + " is not used");
			return;
		}
		foreach (EventDelegate item in value)
		{
			item(parameter);
		}
	}

	private void OnDestroy()
	{
		m_events.Clear();
		s_instance = null;
	}
}
