/*
 * Each guide behavior holds a BattleBehaviorType and its string arguments. Execute marks the
 * behavior executed and hands both to the BattleGuideBehaviorMethods instance reached through
 * BattleGuideManage.behaviorMethods. That dispatcher maps each behavior type to a list of
 * delegates, and Init fills the lists with methods of the BattleGuideManage given to its
 * constructor. Init must run before RegisterBehavior or PlayBehavior, because the dictionary is
 * only created there.
 */
using System.Collections.Generic;

public class BattleGuideBehavior
{
    private BattleBehaviorType id;
    private bool isExecuted;
    private string[] param;

    public BattleGuideBehavior(string behaviorid, List<string> behavList)
    {
        // Enum.Parse throws if behaviorid names no member, so a bad guide entry fails when it is
        // built rather than when it runs.
        id = (BattleBehaviorType)System.Enum.Parse(typeof(BattleBehaviorType), behaviorid);
        // The arguments are copied into an array, so later changes to behavList do not reach this
        // behavior; an empty list gives handlers zero arguments.
        param = new string[behavList.Count];
        for (int i = 0; i < behavList.Count; i++)
        {
            param[i] = behavList[i];
        }
    }

    public bool IsExecuted
    {
        get
        {
            return isExecuted;
        }
        set
        {
            isExecuted = value;
        }
    }

    public void Init()
    {

    }

    public void Execute()
    {
        // The flag is set before dispatch, so it stays true even if a handler throws.
        IsExecuted = true;
        BattleGuideManage.behaviorMethods.PlayBehavior(id, param);
    }
}

public class BattleGuideBehaviorMethods
{
    public delegate void BattleBehaviorDelegate(params string[] parameters);
    /// <summary>
    /// Null until Init runs; each list keeps handlers in registration order.
    /// </summary>
    private Dictionary<BattleBehaviorType, List<BattleBehaviorDelegate>> m_behaviors;
    private BattleGuideManage _manage;

    public BattleGuideBehaviorMethods(BattleGuideManage manage)
    {
        _manage = manage;
    }

    public void RegisterBehavior(BattleBehaviorType behaviorId, BattleBehaviorDelegate func)
    {
        List<BattleBehaviorDelegate> list;

        // The first registration for a type creates its list.
        if (!m_behaviors.TryGetValue(behaviorId, out list))
        {
            list = new List<BattleBehaviorDelegate>();
            m_behaviors.Add(behaviorId, list);
        }

        // Delegate equality matches the same method on the same target, so a repeat registration
        // is logged and ignored rather than run twice.
        if (list.Contains(func))
        {
            UnityEngine.Logger.LogError(behaviorId + " is already registered");
        }
        else
        {
            list.Add(func);
        }
    }

    public void PlayBehavior(BattleBehaviorType behaviorId, params string[] parameters)
    {
        List<BattleBehaviorDelegate> actions;
        // An unregistered type only logs, and no handler runs.
        if (!m_behaviors.TryGetValue(behaviorId, out actions))
        {
            UnityEngine.Logger.LogError("the event " + behaviorId + " is not used");
            return;
        }

        // Every handler for the type receives the same argument array.
        foreach (var func in actions)
        {
            func.Invoke(parameters);
        }
    }

    public void Init()
    {
        // A fresh dictionary on each call drops earlier registrations, so calling Init again does
        // not log duplicates.
        m_behaviors = new Dictionary<BattleBehaviorType, List<BattleBehaviorDelegate>>();

        // Each of the 23 types gets exactly one handler, bound to _manage.
        RegisterBehavior(BattleBehaviorType.JumpStep, _manage.JumpStep);
        RegisterBehavior(BattleBehaviorType.HandPoint, _manage.HandPoint);
        RegisterBehavior(BattleBehaviorType.ShowMsg, _manage.ShowMsg);
        RegisterBehavior(BattleBehaviorType.EnableButton, _manage.EnableButton);
        RegisterBehavior(BattleBehaviorType.HideHand, _manage.HideHand);
        RegisterBehavior(BattleBehaviorType.EnableMapInput, _manage.EnableMapInput);
        RegisterBehavior(BattleBehaviorType.SetPopulationVisible, _manage.SetPopulationVisible);
        RegisterBehavior(BattleBehaviorType.SetCameraPosition, _manage.SetCameraPosition);
        RegisterBehavior(BattleBehaviorType.RunScript, _manage.RunScript);
        RegisterBehavior(BattleBehaviorType.AddEnergy, _manage.AddEnergy);
        RegisterBehavior(BattleBehaviorType.SetSelfInvulnerable, _manage.SetSelfInvulnerable);
        RegisterBehavior(BattleBehaviorType.AddBattleCard, _manage.AddBattleCard);
        RegisterBehavior(BattleBehaviorType.SimulateMove, _manage.SimulateMove);
        RegisterBehavior(BattleBehaviorType.ForbidSquadMove, _manage.ForbidSquadMove);
        RegisterBehavior(BattleBehaviorType.FreeCamera, _manage.FreeCamera);
        RegisterBehavior(BattleBehaviorType.ThisIsNoSpoon, _manage.ThisIsNoSpoon);
        RegisterBehavior(BattleBehaviorType.ShowArrow, _manage.ShowArrow);
        RegisterBehavior(BattleBehaviorType.GenerateExcitePoint, _manage.GenerateExcitePoint);
        RegisterBehavior(BattleBehaviorType.SetSummonEnable, _manage.SetSummonEnable);
        RegisterBehavior(BattleBehaviorType.WriteDoneFlag, _manage.WriteDoneFlag);
        RegisterBehavior(BattleBehaviorType.HideQuitButton, _manage.HideQuitButton);
        RegisterBehavior(BattleBehaviorType.AddSkillButton, _manage.AddSkillButton);
        RegisterBehavior(BattleBehaviorType.EnableGuideMask, _manage.EnableGuideMask);
    }
}
