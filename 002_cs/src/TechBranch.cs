/*
 * Holds the tech nodes of one branch and finds a node by its tech id, returning null when none
 * matches.
 */
using System.Collections.Generic;

public class TechBranch
{

    public int m_id;
    public List<TechNode> Sons = new List<TechNode>();

    public TechNode GetSonById(int id)
    {
        foreach (var  son in this.Sons)
        {
            if (son.m_techId == id)
            {
                return son;
            }
        }
        return null;
    }
}
