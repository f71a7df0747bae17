/*
 * Tab click handler that hides a list of objects, shows and optionally reparents its target,
 * notifies a listener, and can redirect the targets of other tabs.
 */
using UnityEngine;
using System.Collections.Generic;

public class TabButton : MonoBehaviour
{
	public GameObject m_Activates;
	public GameObject m_parent;
	public GameObject[] m_disableList;
	public GameObject Listener;
	public GameObject ChangeBackMenuTo;
	public List<TabButton> ChangeBackMenuOf;

	void OnClick(){
		foreach(GameObject disable in m_disableList)
		{
			NGUITools.SetActive(disable,false);
			disable.SetActive(false);
		}
		if(m_Activates != null)
		{
			NGUITools.SetActive(m_Activates,true);
			m_Activates.SetActive(true);
			if(m_parent != null)
			{
				m_Activates.transform.parent = m_parent.transform.parent;			
				// The shown object moves to world x and y 0, with z twice the parent's; e.g.
				// parent z 5 gives z 10.
				m_Activates.transform.position = new Vector3(0.0f,0.0f,m_parent.transform.position.z * 2.0f);
			}
		}

		if(Listener != null)
		{
			Listener.SendMessage("OnTabActivated", SendMessageOptions.DontRequireReceiver);
		}

		if (ChangeBackMenuOf.Count > 0)
		{
			SetBackMenu();
		}
	}

	public void SetBackMenu()
	{
		foreach(TabButton menu in ChangeBackMenuOf)
		{
			// After this, each listed tab activates ChangeBackMenuTo on its own next click.
			menu.m_Activates = ChangeBackMenuTo;
		}
	}
	
}
