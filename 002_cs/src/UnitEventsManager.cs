/*
 * Plays and stops named groups of animations and sounds on game objects. Awake indexes the
 * inspector-filled Events list by Name and publishes the component as Instance. CallEvent rejects
 * unknown names and units without PartGenericUnit. If the event is already running on the same
 * object and child, it returns null, or stops the event first when Interupt is set. It then plays
 * every animation through AnimableAnimations and starts the sounds, returning them in a UnitEvent;
 * CallStopEvent stops the animations and only reports sound names.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitEventsManager : MonoBehaviour 
{
	/// <summary>
	/// Set by Awake, so the most recently awakened instance is the one used.
	/// </summary>
	public static UnitEventsManager Instance;

	public AnimableObjectAnimations AnimableAnimations;
	public List<UnitEventInfos> Events;

	private Dictionary<string, UnitEventInfos> m_events;
	
	void Awake()
	{
		Instance = this;
		m_events = new Dictionary<string, UnitEventInfos>();
		for (int i = 0; i < Events.Count; ++i)
		{
			UnitEventInfos elem = Events[i];
			// Dictionary.Add throws on a repeated name, so every entry's Name must be unique.
			m_events.Add(elem.Name, elem);
		}
	}

	public void HardStopEvent(GameObject go)
	{
		this.AnimableAnimations.StopEveryAnimations(go);
	}

	public UnitEvent CallEvent(string eventName, GameObject gameObject, string childName, Unit unit)
	{
		UnitEventInfos infos = null;
		if (!m_events.TryGetValue(eventName, out infos))
		{
			Logger.Log("event " + eventName + " doesn't exist", default(LogLevel), "Events");
			return null;
		}

		// A null unit passes this check and goes on to play the event.
		if (unit != null && unit.PartsContainer.GetPart<PartGenericUnit>() == null)
		{
			Logger.Log("evtnt only call by genericUnit");
			return null;
		}

		return CallEvent(infos, gameObject, childName, unit);	
	}

	private UnitEvent CallEvent(UnitEventInfos eventInfo, GameObject go, string childrenName = "", Unit unit = null)
	{
		UnitEvent retval = new UnitEvent();
		// True when any of the event's animations is already running on this object and child.
		if(CheckRunningEvent(eventInfo.Name, go, childrenName))
		{
			if(!eventInfo.Interupt)
				return null;
			CallStopEvent(eventInfo, go, childrenName, unit);

		}

		for (int i = 0; i < eventInfo.Animations.Length; ++i)
		{
			ObjectAnimationDescriptor animationInfo = eventInfo.Animations[i];
			// The descriptors are shared serialized objects, so each call overwrites their target
			// fields before use.
			animationInfo.GameObject = go;
			animationInfo.ChildrenName = childrenName;
			animationInfo.Unit = unit;

			this.AnimableAnimations.PlayAnimation(animationInfo, eventInfo.Name);
		}
		for (int i = 0; i < eventInfo.Sounds.Length; ++i)
		{
			SoundDescriptor sound = eventInfo.Sounds[i];
			// A sound with PlayOutOfScreen false plays only while the unit's PartGenericUnit
			// reports OnScreen.
			if(sound.PlayOutOfScreen || (!sound.PlayOutOfScreen && unit.PartsContainer.GetPart<PartGenericUnit>().OnScreen))
			{
				// A "{0}" in the sound name becomes the unit level, so "hit_{0}" at level 3 plays
				// "hit_3".
				string soundName = sound.SoundName.Contains("{0}") ? sound.SoundName.Replace("{0}", unit.PartsContainer.GetPart<PartGenericUnit>().Level.ToString()) : sound.SoundName;
				retval.SoundsName.Add(soundName);
				retval.Sounds.Add(AudioController.Play(soundName));
			}
		}
		return retval;
	}

	public bool CheckRunningEvent(string eventName, GameObject go, string childrenName )
	{
		UnitEventInfos infos = null;
		if (!m_events.TryGetValue(eventName, out infos))
		{
			Logger.Log("event " + eventName + " doesn't exist", default(LogLevel), "Events");
			return false;
		}

		bool retval = false;

		for (int i = 0; i < infos.Animations.Length; ++i)
		{
			ObjectAnimationDescriptor animationInfo = infos.Animations[i];
			animationInfo.GameObject = go;
			animationInfo.ChildrenName = childrenName;
			
			// The results are ORed together, so a single running animation makes the whole event
			// count as running.
			retval |= this.AnimableAnimations.AnimationRunning(animationInfo, infos.Name);
		}	
		return retval;
	}

	public UnitEvent CallStopEvent(string eventName, GameObject gameObject, string childName, Unit unit = null)
	{
		UnitEventInfos infos = null;
		if (!m_events.TryGetValue(eventName, out infos))
		{
			Logger.Log("event " + eventName + " doesn't exist", default(LogLevel), "Events");
			return null;
		}

		return CallStopEvent(infos, gameObject, childName, unit);
	}

	private UnitEvent CallStopEvent(UnitEventInfos eventInfo, GameObject go, string childrenName = "", Unit unit = null)
	{
		// stop animations
		UnitEvent retval = new UnitEvent();
		for (int i = 0; i < eventInfo.Animations.Length; ++i)
		{
			ObjectAnimationDescriptor animationInfo = eventInfo.Animations[i];
			animationInfo.GameObject = go;
			animationInfo.ChildrenName = childrenName;
			animationInfo.Unit = unit;
			
			this.AnimableAnimations.StopAnimation(animationInfo, eventInfo.Name);
		}

		for (int i = 0; i < eventInfo.Sounds.Length; ++i)
		{
			SoundDescriptor sound = eventInfo.Sounds[i];
			// Only the names are collected; the Sounds list stays empty and no audio is stopped
			// here.
			retval.SoundsName.Add(sound.SoundName);
		}
		return retval;
	}
}

[System.Serializable]
public class UnitEventInfos
{
	public string Name;
	public ObjectAnimationDescriptor[] Animations;
	public SoundDescriptor[] Sounds;
	/// <summary>
	/// When true, calling an event that is already running restarts it; when false, the call is
	/// ignored and returns null.
	/// </summary>
	public bool Interupt;
}

[System.Serializable]
public class ObjectAnimationDescriptor
{
	/// <summary>
	/// Filled in at run time for each call, so these fields are hidden in the inspector.
	/// </summary>
	[HideInInspector]
	public GameObject GameObject;
	[HideInInspector]
	public string ChildrenName;
	[HideInInspector]
	public Unit Unit;
	public string Animation;
	public string Category;
	public float Delay;
	public float Speed = 1f;
	public float Amplitude = 1f;
}

[System.Serializable]
public class SoundDescriptor
{
	public string SoundName;
	public bool PlayOutOfScreen = true;
}

public class UnitEvent
{
	public List<AudioObject> Sounds = new List<AudioObject>();
	public List<string> SoundsName = new List<string>();
}
