/*
 * Abstract base for logic-tick actions; each one registers itself with the core ActionsManager
 * when it is constructed, and that manager updates it until IsOver.
 */
using UnityEngine;

public abstract class BaseAction
{
    public BaseAction()
    {
        IsOver = false;

        CorePlayManager.Instance.ActionsMgr.AddOneAction(this);
    }

    public abstract void LogicUpdate(float dt);

    public abstract void OnOver();

    public virtual bool IsOver
    {
        get;
        set;
    }
}
