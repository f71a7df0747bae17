/*
 * When one branch reports it was selected, collapses every other TechBranchGraphic below this
 * object. The child list is gathered on the first call and cached, so branches added afterwards
 * are not included.
 */
using UnityEngine;
using System.Collections.Generic;

public class TechBranchContainer : MonoBehaviour {

	List<TechBranchGraphic> m_Branches = new List<TechBranchGraphic>();

	public void OnBranchSelected(TechBranchGraphic selectedBranch)
	{
		if(m_Branches.Count==0)
		{
			foreach(TechBranchGraphic branch in this.GetComponentsInChildren<TechBranchGraphic>())
			{
				m_Branches.Add(branch);
			}
		}

		foreach(TechBranchGraphic branch in m_Branches)
		{
			if(branch!=selectedBranch)
				branch.OnBranchSelect(false);
		}
	}

}
