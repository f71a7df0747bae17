/*
 * Runs the battle tutorial, where each guide step pairs a trigger condition with a behaviour.
 * BattleGuideCondition's Init subscribes to one Messenger message chosen by the condition id, and
 * the handler sets isMatched when the message agrees with param[0]. CheckConditionMatched instead
 * polls the Delay, SquadAtPosition and EnemyWipedOut conditions. BattleGuideItem owns one
 * condition and one behaviour, and BehaviorExecute runs the behaviour once the condition has
 * matched. RemoveMsgListener must remove exactly the subscriptions that Init added.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BattleGuideCondition
{
    public BattleConditionType id;
    /// <summary>
    /// The meaning of param[0] depends on id: a kill count, a button or dialog id, a bool, a delay
    /// in seconds or a position threshold.
    /// </summary>
    public List<string> param;
    //是否完成
    private bool isMatched;
    //是否连续
    private bool isRepeat;

    /// <summary>
    /// Counts opponent kills since Init and is used only by KillSomeEnemy.
    /// </summary>
    private int killedCount;

    public BattleGuideCondition(string triggerid, List<string> triList)
    {
        // Enum.Parse is case-sensitive here and throws if triggerid names no BattleConditionType
        // member.
        id = (BattleConditionType)Enum.Parse(typeof(BattleConditionType), triggerid);
        param = triList;
    }

    public bool IsMatched
    {
        get { return isMatched; }
        set { isMatched = value; }
    }

    public bool IsRepeat
    {
        get { return isRepeat; }
        set { isRepeat = value; }
    }

    /// <summary>
    /// 初始化绑定消息
    /// </summary>
    public void Init()
    {

        // DialogPause counts as matched immediately and subscribes to nothing.
        if(id == BattleConditionType.DialogPause)
        {
            isMatched = true;
        }

        switch (id)
        {
            case BattleConditionType.KillSomeEnemy:
                // Resetting the count here lets a second Init start counting again from zero.
                killedCount = 0;
                Messenger.AddListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", onMSG_BATTLE_UNIT_KILLED);
                break;
            case BattleConditionType.PopulationUpgraded:
                Messenger.AddListener("MSG_PVP_EXTRA_FOOD_UPGRADE_FINSH", onMSG_PVP_EXTRA_FOOD_UPGRADE_FINSH);
                break;
            case BattleConditionType.ExcitePointPicked:
                Messenger.AddListener<int>("MSG_EXCITE_POINT_PICKED", onMSG_EXCITE_POINT_PICKED);
                break;
            case BattleConditionType.TowerDestoried:
                Messenger.AddListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", onMSG_TOWER_KILLED);
                break;
            case BattleConditionType.DialogEnd:
                Messenger.AddListener<string>("MSG_GUIDE_DIALOG_CLICKED", onMSG_GUIDE_DIALOG_CLICKED);
                break;
            case BattleConditionType.ButtonClicked:
                Messenger.AddListener<string>("MSG_GUIDE_BUTTON_CLICKED", onMSG_GUIDE_BUTTON_CLICKED);
                break;
            case BattleConditionType.IsPVPSkillSelectRepeat:
                // Marks the condition as repeating, so BehaviorExecute runs the behaviour on every
                // match and then clears isMatched.
                isRepeat = true;
                Messenger.AddListener<bool>("MSG_PVPSKILL_SELECT_STATUE", OnMSG_PVPSKILL_SELECT_STATUE);
                break;
        }
    }

    /// <summary>
    /// 移除消息绑定
    /// </summary>
    public void RemoveMsgListener()
    {
        // Mirrors Init case by case with the same message names and handler types. Conditions with
        // no listener fall through untouched.
        switch (id)
        {
            case BattleConditionType.KillSomeEnemy:
                Messenger.RemoveListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", onMSG_BATTLE_UNIT_KILLED);
                break;
            case BattleConditionType.PopulationUpgraded:
                Messenger.RemoveListener("MSG_PVP_EXTRA_FOOD_UPGRADE_FINSH", onMSG_PVP_EXTRA_FOOD_UPGRADE_FINSH);
                break;
            case BattleConditionType.ExcitePointPicked:
                Messenger.RemoveListener<int>("MSG_EXCITE_POINT_PICKED", onMSG_EXCITE_POINT_PICKED);
                break;
            case BattleConditionType.TowerDestoried:
                Messenger.RemoveListener<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", onMSG_TOWER_KILLED);
                break;
            case BattleConditionType.DialogEnd:
                Messenger.RemoveListener<string>("MSG_GUIDE_DIALOG_CLICKED", onMSG_GUIDE_DIALOG_CLICKED);
                break;
            case BattleConditionType.ButtonClicked:
                Messenger.RemoveListener<string>("MSG_GUIDE_BUTTON_CLICKED", onMSG_GUIDE_BUTTON_CLICKED);
                break;
            case BattleConditionType.IsPVPSkillSelectRepeat:
                Messenger.RemoveListener<bool>("MSG_PVPSKILL_SELECT_STATUE", OnMSG_PVPSKILL_SELECT_STATUE);
                break;
        }
    }

    public void OnMSG_PVPSKILL_SELECT_STATUE(bool isSelect)
    {
        // param[0] is parsed on every call and must read "true" or "false" (case-insensitive).
        if(isSelect == bool.Parse(param[0]))
        {
            isMatched = true;
        }
    }

    /// <summary>
    /// 击杀敌人消息
    /// </summary>
    public void onMSG_BATTLE_UNIT_KILLED(UnitKilledMsg unit)
    {
        if (unit.PlayerTag == CorePlayPlayerTag.Opponent)
        {
            killedCount++;
            // The test uses equality, so with param[0] "3" the condition matches on exactly the
            // third opponent kill.
            if (killedCount == int.Parse(param[0]))
            {
                isMatched = true;
            }
        }
    }

    /// <summary>
    /// 点击按钮消息
    /// </summary>
    public void onMSG_GUIDE_BUTTON_CLICKED(string button)
    {
        if (button == param[0]) //button 参数实际是一个id
        {
            isMatched = true;
        }
    }

    /// <summary>
    /// 点击对话框消息
    /// </summary>
    public void onMSG_GUIDE_DIALOG_CLICKED(string dialogId)
    {
        if (dialogId == param[0])
        {
            isMatched = true;
        }
    }

    /// <summary>
    /// 炮台摧毁消息
    /// </summary>
    public void onMSG_TOWER_KILLED(UnitKilledMsg msg)
    {
        // Tower kills are ignored unless the classic gameplay state is Playing.
        if (ClassicGameplay.Instance.State != ClassicGameplay.GameState.Playing)
            return;

        // A kill matches if its sub-type equals either the front or the back tower type.
        if(msg.UnitInfo.subType == EnvironmentController.Instance.FrontTowerType
            || msg.UnitInfo.subType == EnvironmentController.Instance.BackTowerType)
        {
            isMatched = true;
        }
    }

    public void onMSG_EXCITE_POINT_PICKED(int factionId)
    {
        // Only pickups by the faction the local player controls complete the condition.
        if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            isMatched = true;
        }
    }

    /// <summary>
    /// 提升人口消息
    /// </summary>
    public void onMSG_PVP_EXTRA_FOOD_UPGRADE_FINSH()
    {
        isMatched = true;
    }

    /// <summary>
    /// 延迟消息
    /// </summary>
    System.Collections.IEnumerator ConditionDelay(float delay)
    {
        // realtimeSinceStartup is used so that the elapsed time ignores Time.timeScale.
        float startTime = Time.realtimeSinceStartup;
        float passtime = 0;

        while (passtime < delay)
        {
            float curTime = Time.realtimeSinceStartup;
            passtime = curTime - startTime;
            // The loop checks the time once per frame, so the condition is set at the end of the
            // first frame on or after the delay.
            yield return new WaitForEndOfFrame();
        }
        isMatched = true;
    }

    /// <summary>
    /// 判断是否完成
    /// </summary>
    public void CheckConditionMatched()
    {
        // Once a condition has matched, polling stops.
        if (isMatched)
            return;

        switch (id)
        {
            case BattleConditionType.Delay:
                float time = float.Parse(param[0]); //时间和延时
                // This class is not a MonoBehaviour, so the coroutine runs on the
                // BattleGuideManage instance.
                BattleGuideManage.Instance.StartCoroutine(ConditionDelay(time));
                break;
            case BattleConditionType.SquadAtPosition: //移动到某个位置
                //获取我方中心点
                Vector3 center = SoldiersManager.Instance.CurrentSquad.CenterOfMass;
                // Takes the centre's x minus its z. A centre at (12, 0, 4) gives 8, which matches
                // when param[0] is 8 or less.
                float dif = center.x - SoldiersManager.Instance.CurrentSquad.CenterOfMass.z; //X - Z
                if (dif >= float.Parse(param[0])) //达到配置的阈值就完成
                {
                    isMatched = true;
                }
                break;
            case BattleConditionType.EnemyWipedOut:
                // Looks up Computer-team enemy squads relative to the controlled faction, passing
                // the single corps type in the array. The condition matches when none are left.
                List<Squad> enemys = SoldiersManager.Instance.GetEnemySquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId, UnitTeamType.Computer, new cs.EnmCorpsType[] { cs.EnmCorpsType.MERCENARY_VERSION1_SOLDIER });
                if (enemys.Count == 0)
                {
                    isMatched = true;
                }
                break;
        }
    }

    /// <summary>
    /// 除了当前行为，所有行为列表中的条件都已完成
    /// </summary>
    private bool AllConditionsMatchedExceptSelf()
    {
        bool result = true;

        // Reads the shared static item list. If it is empty or holds only this condition, the
        // result is true.
        for (int i = 0; i < BattleGuideManage.itemlist.Count; ++i)
        {
            BattleGuideCondition condition = BattleGuideManage.itemlist[i].Condition;
            if (condition != this)
            {
                if (!condition.IsMatched)
                {
                    result = false;
                    break;
                }
            }
        }

        return result;
    }

}


public class BattleGuideItem
{
    public BattleGuideCondition Condition;

    public BattleGuideBehavior behavior;

    /// <summary>
    /// The condition and the behaviour are each built from their own id and parameter list.
    /// </summary>
    public BattleGuideItem(string behaviorid, List<string> beList,string conditionid, List<string> conList)
    {
        Condition = new BattleGuideCondition(conditionid, conList);
        behavior = new BattleGuideBehavior(behaviorid, beList);
    }

    public void Init()
    {
        // The behaviour is initialised before the condition subscribes to its messages.
        behavior.Init();
        Condition.Init();
    }

    public void CheckConditionMatched()
    {
        Condition.CheckConditionMatched();
    }
  

    public void BehaviorExecute(BattleGuideManage manage)
    {
        // A non-repeating behaviour runs at most once, guarded by IsExecuted. A repeating one runs
        // on every match and then needs a new trigger.
        if (Condition.IsMatched)
        {
			if(Condition.IsRepeat)
			{
				behavior.Execute();
                Condition.IsMatched = false;
			}
			else
			{
				if (!behavior.IsExecuted)
				{
					behavior.Execute();
				}
			}
        }
    }

    /// <summary>
    /// Sets both flags together. Passing true marks the step as done without running it, and
    /// passing false re-arms it.
    /// </summary>
    public void SetBehaviorExecuted(bool enable)
    {
        Condition.IsMatched = enable;
        behavior.IsExecuted = enable;
    }

    public void CleanListener()
    {
        // Removes only the condition's message listeners; nothing on the behaviour is cleaned up
        // here.
        Condition.RemoveMsgListener();
    }
}
