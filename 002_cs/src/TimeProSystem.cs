/*
 * Keeps the list of active time progress objects and ticks each one on every update; adding or
 * removing an entry sets a flag that ends the current pass early.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;
using Debug = UnityEngine.Logger;

public class TimeProSystem : IUpdateable
{
    public List<TimeProgress> m_timePros = new List<TimeProgress>();
    private bool m_bListChanged;

    public void Update()
    {
        this.m_bListChanged = false;
        // If a tick adds or removes an entry, the rest of the list is skipped until the next
        // Update, so the loop never keeps indexing a list that changed under it.
        for (int i = 0; !this.m_bListChanged && i < this.m_timePros.Count; i++)
        {
            TimeProgress tim = this.m_timePros[i];
            tim.Update();
        }
    }

    #region PublicFunceition
    public void AddTimePro(TimeProgress pro)
    {
        this.m_timePros.Add(pro);
        this.m_bListChanged = true;
    }

    public void RemoveTimePro(TimeProgress pro)
    {
        if (m_timePros.Contains(pro))
        {
            m_timePros.Remove(pro);
            m_bListChanged = true;
        }
        else
        {
            Debug.LogError("not have this timepro" + pro);
        }
    }

    #endregion

}
