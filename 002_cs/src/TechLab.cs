/*
 * Holds a lab's tech types and returns the first one whose id matches, or null.
 */
using System.Collections.Generic;

public class TechLab
{
    public List<TechType> Sons = new List<TechType>();

    public TechType GetSonById(int id) {
        foreach (TechType son in this.Sons) {
            if (son.m_id == id) {
                return son;
            }
        }
       return null;
    }
}
