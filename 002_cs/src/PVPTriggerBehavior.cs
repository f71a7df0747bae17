/*
 * Proximity trigger driven by the logic update message. Each tick it searches for enemies of
 * FactionId within radius 2 of its local position and fires its attached script when its lifetime
 * runs out or, unless ManualExecute, when any enemy is found. Execute disables it afterwards
 * unless ManualExecute is overridden.
 */
using UnityEngine;
using System.Collections.Generic;

public class PVPTriggerBehavior : MonoBehaviour, IScriptOwner
{
    //---IScriptOwner
    private bool m_enabled;
    public bool Enabled = true;
    bool IScriptOwner.Enabled
    {
        get { return Enabled; }
        set { Enabled = value; }
    }

    List<Squad> m_squadsInTrigger;

	//统一替换成LS适配的FInt，并同时乘1000
	//伴随1000的处理， DateTime.Now.Millisecond如果不*1000，永远小于1000，像素战斗出现4s爆炸的异常情况
	public FInt lifeTimeCnt = FInt.Create(0);

	//以FInt形式保存，便于LS的装配
    public FInt LifeTime { get; set; }
    protected List<Unit> m_unitsInTrigger;

    protected virtual bool AcceptEnemies { get { return false; } }
    protected virtual bool ManualExecute { get { return false; } }

    public bool Paused { get; set; }
    public bool Resume { get; set; }

    public int FactionId { get; set; }

    void Awake()
    {
        if (renderer != null)
            renderer.enabled = false;

        m_squadsInTrigger = new List<Squad>();
        m_unitsInTrigger = new List<Unit>();
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    public void CheckTrigger()
    {
        // Replaces the list with the search result, using a fixed radius of 2.
        m_unitsInTrigger = CorePlayManager.Instance.SearchForEnemy(transform.localPosition, 2f, FactionId);
    }

    protected virtual void LogicUpdate(float dt)
    {
        if (!Enabled)
        {
            return;
        }

        m_unitsInTrigger.Clear();

        CheckTrigger();

        // lifeTimeCnt accumulates dt and is never reset, and LifeTime holds 1000 times the
        // lifetime, so a LifeTime of 4000 fires once the summed dt reaches 4.
        lifeTimeCnt = lifeTimeCnt + FInt.Create(dt);
        // Expiry takes priority over enemy detection in the same tick.
        if (lifeTimeCnt >= LifeTime/1000d)
        {
			if(LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
				LockStep.LSDeterminismTester.LogLogicBehaviour("Mine Timeup explode",0);
            Execute();
            return;
        }

        if (m_unitsInTrigger.Count <= 0)
        {
            return;
        }

        // Subclasses with ManualExecute keep the found units in m_unitsInTrigger instead of
        // firing.
        if (!ManualExecute)
        {
			if(LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
				LockStep.LSDeterminismTester.LogLogicBehaviour("ManualExecute explode",0);
            Execute();
            return;
        }
    }

    /// <summary>
    /// Runs the ScriptBehavior if one is present, then sends ExecuteTrigger to every component on
    /// the object.
    /// </summary>
    protected void Execute()
    {
        ScriptBehavior script = GetComponent<ScriptBehavior>();
        if (script == null)
        {
            Debug.Log("There's no script attached to the trigger " + name);
        }
        else
        {
            script.Execute(this);
        }

        gameObject.SendMessage("ExecuteTrigger", SendMessageOptions.DontRequireReceiver);

        if (!ManualExecute)
        {
            Enabled = false;
        }
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

}
