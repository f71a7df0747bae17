/*
 * Maps each guide behavior type to a list of callbacks on a GuideManage instance and runs them by
 * type. Init creates the table and registers one GuideManage method per behavior type.
 * PlayBehavior then calls every callback for a type, in registration order, passing the same
 * string parameters. Init must run before RegisterBehavior or PlayBehavior, since the table is
 * created only there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class GuildeBehaviorMethods
{
    /// <summary>
    /// Callbacks receive their arguments only as strings, so a behavior's inputs are whatever the
    /// caller of PlayBehavior passes.
    /// </summary>
    public delegate void BehaviorDelegate(params string[] parameters);

    Dictionary<BehaviorType, List<BehaviorDelegate>> m_behaviors;
    GuideManage _manage;

    /*
     *  缓存GuideManage类的引用
     */
    public GuildeBehaviorMethods(GuideManage manage)
    {
        _manage = manage;
    }

    /*
     *  将Behavior的ID和方法绑定
     */
    public void RegisterBehavior(BehaviorType behaviorId, BehaviorDelegate func)
    {
        List<BehaviorDelegate> behaviorList;

        // A type's list is created on its first registration, so several callbacks can share one
        // type.
        if (!m_behaviors.TryGetValue(behaviorId, out behaviorList))
        {
            behaviorList = new List<BehaviorDelegate>();
            m_behaviors.Add(behaviorId, behaviorList);
        }

        // Delegates compare equal when they wrap the same method on the same target, so
        // registering the same GuideManage method twice only logs an error and keeps one entry.
        if (behaviorList.Contains(func))
        {
            Debug.LogError(behaviorId + " is already registered");
        }
        else
        {
            behaviorList.Add(func);
        }
    }

    /*
     *  外部调用
     */
    public void PlayBehavior(BehaviorType behaviorId, params string[] parameters)
    {
        List<BehaviorDelegate> behaviorList;

        // An unregistered type logs an error and does nothing rather than throwing.
        if (!m_behaviors.TryGetValue(behaviorId, out behaviorList))
        {
            Debug.LogError("the event " + behaviorId + " is not used");
            return;
        }

        foreach (BehaviorDelegate behavior in behaviorList)
        {
            behavior(parameters);
        }
    }

    public void Init()
    {
        // Calling Init again replaces the table, dropping any callbacks registered from outside
        // since the last Init.
        m_behaviors = new Dictionary<BehaviorType, List<BehaviorDelegate>>();
        RegisterBehavior(BehaviorType.JumpStep, _manage.JumpStep);
        RegisterBehavior(BehaviorType.HandPoint, _manage.HandPoint);
        RegisterBehavior(BehaviorType.ShowMsg, _manage.ShowMsg);
        RegisterBehavior(BehaviorType.EnableButton, _manage.EnableButton);
        RegisterBehavior(BehaviorType.HideHand, _manage.HideHand);
        RegisterBehavior(BehaviorType.EnableMapInput, _manage.EnableMapInput);
        RegisterBehavior(BehaviorType.EnableMask, _manage.EnableMask);
        RegisterBehavior(BehaviorType.RefreshFinder, _manage.RefreshFinder);
        RegisterBehavior(BehaviorType.SetUnlockLevel, _manage.SetUnlockLevel);
        RegisterBehavior(BehaviorType.CleanCurrentBuildingId, _manage.CleanCurrentBuildingId);
        RegisterBehavior(BehaviorType.HandDragMotion, _manage.HandDragMotion);
        RegisterBehavior(BehaviorType.FocusCreationCamera, _manage.FocusCreationCamera);
        RegisterBehavior(BehaviorType.DisableCreationMapMove, _manage.DisableCreationMapMove);
        RegisterBehavior(BehaviorType.QuitGuide, _manage.QuitGuide);
        RegisterBehavior(BehaviorType.SetBuildingInGuideMode, _manage.SetBuildingInGuideMode);
        RegisterBehavior(BehaviorType.ResortCreationMask, _manage.ResortCreationMask);
        RegisterBehavior(BehaviorType.UnitShopSlideAndBack, _manage.UnitShopSlideAndBack);
        RegisterBehavior(BehaviorType.WriteDoneFlag, _manage.WriteDoneFlag);
        RegisterBehavior(BehaviorType.TakebackDialog, _manage.TakebackDialog);
        RegisterBehavior(BehaviorType.ClearDefence, _manage.ClearDefence);
        RegisterBehavior(BehaviorType.DisableDragPannel, _manage.DisableDragPannel);
        RegisterBehavior(BehaviorType.SetGuidePVPMatchMode, _manage.SetGuidePVPMatchMode);
        RegisterBehavior(BehaviorType.MatchBattlePause, _manage.MatchBattlePause);
        RegisterBehavior(BehaviorType.PhaseOneEnd, _manage.PhaseOneEnd);
        RegisterBehavior(BehaviorType.ResetPreviewSelect, _manage.ResetPreviewSelect);
        RegisterBehavior(BehaviorType.RunScript, _manage.RunScript);
        RegisterBehavior(BehaviorType.ClearPVPSelect, _manage.ClearPVPSelect);
        RegisterBehavior(BehaviorType.ResortCreationMaskBack, _manage.ResortCreationMaskBack);
    }
}
