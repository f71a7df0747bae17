/*
 * Holds the active BaseAction objects and advances them on each logic tick, calling OnOver once
 * and dropping each action as soon as it reports IsOver.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActionsManager
{
    System.Collections.Generic.List<BaseAction> m_actionList = new List<BaseAction>();

    public ActionsManager()
    { 
        
    }

    public void LogicUpdate(float dt)
    {
        // Iterating backwards keeps RemoveAt from skipping the next entry, and actions added
        // during the loop land past the start index, so they first run on the next tick. A
        // finished action is not updated again on the tick it is removed.
        for (int i = m_actionList.Count - 1; i >= 0; --i)
        {
            BaseAction action = m_actionList[i];
            if (action.IsOver)
            {
                action.OnOver();
                m_actionList.RemoveAt(i);                
            }
            else
            {
                action.LogicUpdate(dt);
            }
            
        }
    }

    public void AddOneAction(BaseAction action)
    {
        m_actionList.Add(action);
    } 

   
}
