/*
 * Groups the branches of one tech type and finds the first branch whose id matches, or null if
 * none does.
 */
using System.Collections.Generic;

public class TechType
{
    public int m_id;
    public List<TechBranch> Sons = new List<TechBranch>();

    public TechBranch GetSonById(int id)
    {
        foreach (TechBranch son in this.Sons)
        {
            if (son.m_id == id)
            {
                return son;
            }
        }
        return null;
    }
}
