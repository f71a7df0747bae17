/*
 * Holds per-module switch strings sent by the server, with built-in fallbacks for three module
 * names. Instance lazily creates the single object and fills those defaults; ProcessServerData
 * replaces the server list; Get checks the server list first and then the defaults.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 专门存放服务器返回的配置数据.
/// </summary>
public class ServerConfig {

	private List<KeyValuePair<string, string>> m_moduleLockList;
	private List<KeyValuePair<string, string>> m_defaultModuleLockList;
	protected static ServerConfig m_Instance;

	static ServerConfig()
	{
	}

	private void SetDefaultModuleSwitch()
	{
		m_defaultModuleLockList = new List<KeyValuePair<string, string>>();
		m_defaultModuleLockList.Add(new KeyValuePair<string, string>("GuideModule", "false"));
		m_defaultModuleLockList.Add(new KeyValuePair<string, string>("TechTreeModule", "false"));
        m_defaultModuleLockList.Add(new KeyValuePair<string, string>("LoggerModule", "true"));
	}

	public static ServerConfig Instance()
	{
		if (m_Instance == null) 
		{
			m_Instance = new ServerConfig ();
			m_Instance.SetDefaultModuleSwitch();
		}

		return m_Instance;
	}

	public void ProcessServerData (JSONNode result)
	{
		// Each call discards the previous list, so a module left out of the latest response falls
		// back to its default.
		m_moduleLockList = new List<KeyValuePair<string, string>>();
		JSONArray arr = result["module"].AsArray;
		for (int i = 0; i < arr.Count; i++)
		{
			JSONNode module = arr[i];
			string moduleType = (string)module["moduleKey"];
			string moduleLock = (string)module["moduleVal"];
			m_moduleLockList.Add(new KeyValuePair<string, string>(moduleType, moduleLock));
		}
	}

	/// <summary>
	/// The first matching entry wins, so a duplicate key in server data resolves to the earlier
	/// one; before any server data arrives, only defaults are consulted.
	/// </summary>
	public string Get(string moduleType)
	{
		if (m_moduleLockList != null)
		{
			foreach (var moduleInfo in m_moduleLockList)
			{
				if (moduleInfo.Key == moduleType)
				{
					return moduleInfo.Value;
				}
			}
			return FindDefaultSwitch(moduleType);
		}
		else
		{
			return FindDefaultSwitch(moduleType);
		}
	}

	private string FindDefaultSwitch(string moduleType)
	{
		foreach (var moduleInfo in m_defaultModuleLockList)
		{
			if (moduleInfo.Key == moduleType)
			{
				return moduleInfo.Value;
			}
		}
		Logger.LogError("the moduleLock parm error");
		// After logging, an unknown name yields a single space rather than null.
		return " ";
	}
}
