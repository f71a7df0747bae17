/*
 * Behaviour tree nodes, each driven by UpdateInternal, which returns Running to be ticked again,
 * Success to finish, or Fail. Most are wait conditions polled every tick against game state such
 * as squad survival, nearby units, capture points, summons or a lost target; the rest fire a
 * camera zoom or sprite animation and succeed at once. CopyInternal builds a fresh node carrying
 * only the public configuration fields, so per-run state starts clean in copies. Reset clears the
 * per-run flags of the stateful nodes so that their next tick reinitialises.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[CategorizeClass("Unused")]
public class WaitForOwnerAction : BehaviorNode
{
    /// <summary>
    /// The first tick sets Paused and Enabled on the owner and keeps running; after that it waits
    /// until the owner reports Resume.
    /// </summary>
    protected override NodeState UpdateInternal(float dt)
    {
        IScriptOwner owner = BehaviorTree.CurrentTree.Owner as IScriptOwner;
        if (!owner.Paused)
        {
            owner.Paused = true;
            owner.Enabled = true;
            return NodeState.Running;
        }
        if(owner.Resume)
        {
            return NodeState.Success;
        }
        return NodeState.Running;
    }
    public override void Reset()
    {
        
    }
    protected override BehaviorNode CopyInternal()
    {
        return new WaitForOwnerAction();
    }
}


[Serializable]
[CategorizeClass("Micro")]
public class WaitAttackerCapturePoint : BehaviorNode,IInableBehavior
{
    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(200, 40);
        }
       
    }

    /// <summary>
    /// Also stays Running forever if the owner has no CapturePoint component.
    /// </summary>
    protected override NodeState UpdateInternal(float dt)
    {
        var ownerBehaviour = CurrentOwner as MonoBehaviour;
        if (ownerBehaviour.GetComponent<CapturePoint>() != null)
        {
            if (!ownerBehaviour.GetComponent<CapturePoint>().IsMyTeamCapture())
            {
                return NodeState.Running;
            }
            else
            {
                return NodeState.Success;
            }
        }
        return NodeState.Running;   
    }
    protected override BehaviorNode CopyInternal()
    {
        return new WaitAttackerCapturePoint();
    }
}


[Serializable]
[CategorizeClass("Micro")]
public class WaitSoldierAround : BehaviorNode
{
    /// <summary>
    /// Name passed to GameObject.Find on every tick to get the reference position.
    /// </summary>
    public string Location;
    public float Distance;
    /// <summary>
    /// Inverts the result: when true the node waits until no controlled-faction unit is within
    /// Distance, otherwise until one is.
    /// </summary>
    public bool Superior;

    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(260, 100);
        }
        
    }

    protected override NodeState UpdateInternal(float dt)
    {
        GameObject locationObject = GameObject.Find(Location);
        Vector3 position = locationObject.transform.position;
        var squads = SoldiersManager.Instance.Squads;
        for (int i = 0; i < squads.Count; i++)
        {
            var squad = squads[i];
            if (squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
            {
                for (int j = 0; j < squad.Units.Count; j++)
                {
                    var unit = squad.Units[j];
                    // Squared lengths avoid a square root; Distance 5 compares against 25.
                    if ((unit.Position - position).sqrMagnitude < Distance * Distance)
                    {
                        if(Superior)
                            return NodeState.Running;
                        else
                            return NodeState.Success;
                    }
                }
            }
        }
        if (Superior)
            return NodeState.Success;
        else
            return NodeState.Running;
    }
    protected override BehaviorNode CopyInternal()
    {
        WaitSoldierAround node = new WaitSoldierAround();
        node.Location = Location;
        node.Distance = Distance;
        node.Superior = Superior;
        return node;
    }
}

[Serializable]
[CategorizeClass("Micro")]
public class WaitSquadPercentAlive : BehaviorNode,IInableBehavior
{
    public WaitSquadPercentAlive()
    {

    }

    public WaitSquadPercentAlive(float percent,bool checkOnLifePoint = false,bool applyOnOwner = false)
    {
        Percent = percent;
        CheckOnLifePoint = checkOnLifePoint;
        ApplyOnOwner = applyOnOwner;
    }

    [XmlIgnore]
    public override Color Color
    {
        get
        {
            return new Color(1f, 0.65f, 0.15f);
        }
    }
    [Order(1)]
    public float Percent;

    [Order(2)]
    public bool CheckOnLifePoint=false;

    [Order(3)]
    public bool ApplyOnOwner = false;

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(200, 80);
        }

    }

    /// <summary>
    /// Set on the first tick so the squad list is gathered once per run; Reset clears it.
    /// </summary>
    private bool m_isInitialized =false;
    private List<Squad> m_squads;

    protected override NodeState UpdateInternal(float dt)
    {
        if (!m_isInitialized)
        {
            m_squads = new List<Squad>();
 
            // Objects the tree stores under this node's Guid take precedence; only when there are
            // none is the owner squad or the most recently spawned squad used.
            var outlist = BehaviorTree.CurrentTree.GetOutObject(Guid);
            if (outlist != null)
            {
                foreach(var item in outlist)
                {
                    var squad = (Squad)item;
                    m_squads.Add(squad);
                }
            }
            else
            { 
                if (ApplyOnOwner)
                {
                    Squad squad = CurrentOwner as Squad;
                    m_squads.Add(squad);
                }
                else
                {
                    m_squads.Add(SpawnAction.LastCreatedSquad);
                }
                
            }
            m_isInitialized = true;
        }
        // Count mode keeps running while any single squad is above Percent, so Success needs every
        // squad at or below it: 3 of 10 alive is 30, which with Percent 25 keeps Running.
        if (CheckOnLifePoint == false)
        {
            foreach(var m_squad in m_squads)
            {
                float percentage = (float)m_squad.Count / (float)m_squad.InitialCount;
                if (percentage * 100 > Percent)
                {
                    return NodeState.Running;
                }
            }        
        }
        else
        {
            // Life mode pools current and initial life over every unit of every squad into one
            // ratio, e.g. 40 of 200 is 20 percent.
            float currentLife = 0;
            float initialLife = 0;
            foreach(var m_squad in m_squads)
            {
                foreach (var unit in m_squad.Units)
                {
                    currentLife += unit.Life.FloatValue;
                    initialLife += unit.InitialLife.FloatValue;
                }
            }       
            if (currentLife / initialLife * 100 > Percent)
                return NodeState.Running;
        }
        
        return NodeState.Success;
    }
    public override void Reset()
    {
        m_isInitialized = false;
    }
    protected override BehaviorNode CopyInternal()
    {
        return new WaitSquadPercentAlive(Percent,CheckOnLifePoint,ApplyOnOwner);
    }
}

[Serializable]
[CategorizeClass("PVE")]
public class WaitSummonOver : BehaviorNode
{
    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(260, 60);
        }
    }

    public override void Initialize()
    {
    }
    

    [XmlIgnore]
    public override Color Color
    {
        get
        {
            return Color.green;
        }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        // Running while the summon manager fetched with this fixed id can still summon, Success
        // once it cannot.
        SummonSoliderManager summonArrow = SummonManager.Instance.GetSummonSoldier(712);
        if (summonArrow.CanSummonSolider())
        {
            return NodeState.Running;
        }
        else
            return NodeState.Success;
    }
    public override void Reset()
    {

    }
    protected override BehaviorNode CopyInternal()
    {
        return new WaitSummonOver();
    }
}

[Serializable]
[CategorizeClass("Micro")]
public class WaitUnitLostTargetAction : BehaviorNode
{
    public float TimeToWait;
    private bool m_initialized = false;
    /// <summary>
    /// Counts down from TimeToWait once started; Reset does not touch it, but clearing
    /// m_initialized reloads it on the next tick.
    /// </summary>
    private float m_timer;
    /// <summary>
    /// Once the first unit has no target this stays true for the rest of the run, so regaining a
    /// target does not stop the countdown.
    /// </summary>
    private bool m_isStart = false;

    public WaitUnitLostTargetAction()
    {

    }

    public WaitUnitLostTargetAction(float timeToWait)
    {
        TimeToWait = timeToWait;
    }

    [XmlIgnore]
    public override Color Color
    {
        get
        {
            return Color.yellow;
        }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        if (!m_initialized)
        {
            m_initialized = true;
            m_timer = TimeToWait;
        }
        var squad = CurrentOwner as Squad;
        if (squad.FirstUnit.Target == null)
        {
            m_isStart = true;
        }
        if(m_isStart)
            m_timer -= dt;
        // With TimeToWait 2 and dt 0.5, Success comes on the fourth tick after the target is lost;
        // a TimeToWait of 0 or less succeeds on the first tick.
        if (m_timer <= 0)
            return NodeState.Success;
        return NodeState.Running;
    }
    public override void Reset()
    {
        m_initialized = false;
        m_isStart = false;
    }
    protected override BehaviorNode CopyInternal()
    {
        return new WaitUnitLostTargetAction(TimeToWait);
    }
}

[Serializable]
[CategorizeClass("Micro")]
public class WaitForComboAction : BehaviorNode
{
    protected override NodeState UpdateInternal(float dt)
    {
        // Does not wait: it decides on the current tick, failing while the combo chain is zero or
        // below.
        if(ClassicGameplay.Instance.CurrentComboChain() <= 0)
        {
            return NodeState.Fail;
        }else{
            return NodeState.Success;
        }
    }
    public override void Reset()
    {

    }
    protected override BehaviorNode CopyInternal()
    {
        return new WaitForComboAction();
    }
}

[Serializable]
[CategorizeClass("Micro/Camera")]
public class ZoomAction : BehaviorNode
{
    public enum ZoomActionOption
    {
        Set,
        Fade
    }

    public float Value;
    public ZoomActionOption Option;

    public ZoomAction()
    {

    }
    public ZoomAction(float value, ZoomActionOption option)
    {
        Value = value;
        Option = option;
    }


    [XmlIgnore]
    public override Color Color
    {
        get
        {
            return Color.cyan;
        }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        // Set applies the camera size through SetCamSize, Fade passes it to FadeCamSize; either
        // way the node succeeds on the same tick.
        if (Option == ZoomActionOption.Set)
        {
            UI.Instance.SetCamSize(Value);
        }
        else
        {
            UI.Instance.FadeCamSize(Value);
        }
        return NodeState.Success;
    }
    public override void Reset()
    {

    }
    protected override BehaviorNode CopyInternal()
    {
        return new ZoomAction(Value, Option);
    }
}

[Serializable]
[CategorizeClass("Micro/SquadAction")]
public class ex2dAnimationAction : BehaviorNode
{
    public string AnimationName;
    public bool PlayAnimation;

    public ex2dAnimationAction()
    {

    }

    public ex2dAnimationAction(string anim,bool play)
    {
        AnimationName = anim;
        PlayAnimation = play;
    }

    protected override NodeState UpdateInternal(float dt)
    {
        // Uses the first exSpriteAnimation in the owner's children, playing AnimationName or
        // stopping it, then succeeds immediately.
        var monoBehaviour = BehaviorTree.CurrentTree.Owner as MonoBehaviour;
        if (PlayAnimation)
        {
            monoBehaviour.GetComponentInChildren<exSpriteAnimation>().Play(AnimationName);
        }
        else
        {
            monoBehaviour.GetComponentInChildren<exSpriteAnimation>().Stop();
        }
        return NodeState.Success;
    }
    protected override BehaviorNode CopyInternal()
    {
        return new ex2dAnimationAction(AnimationName,PlayAnimation);
    }
}
