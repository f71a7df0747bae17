/*
 * Behavior-tree node that sets one tech level for the enemy side in the cached battle data. It
 * then reloads battle tech info from both the player and enemy lists and clears the cached battle
 * stats of all units. It succeeds in a single update.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using cs;
[Serializable]
[XmlClassNameMapping("LoadEnemyTech")]
[CategorizeClass("PVE")]
public class LoadEnemyTech : BehaviorNode
{
    [Order(2)]
    public int Level;

    [Order(1)]
    public int TechId;

	
    public LoadEnemyTech()
    {

    }

    public LoadEnemyTech(int iTechId, int iLevel)
    {
        TechId = iTechId;
        Level = iLevel;
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(260, 60); }
    }
	
	[XmlIgnore]
    public override Color Color
    {
        get { return Color.green; }
    }

    public override void Initialize()
    {
		
		
    }
    protected override NodeState UpdateInternal(float dt)
    {
        List<TechInfo> enemyTechInfo = BattleDataCenter.Instance.cachedEnemyTechInfo;
        List<TechInfo> playerTechInfo = BattleDataCenter.Instance.cachedTechInfo;

        bool isOverWrite = false;
        // Every entry whose key matches TechId is updated, not only the first, and the cached list
        // is changed in place. With TechId 3 and Level 2, an entry keyed 3 at level 1 becomes
        // level 2. A list without key 3 gains a new entry below.
        foreach (TechInfo techInfo in enemyTechInfo)
        {
            if (techInfo.TechKey == this.TechId)
            {
                techInfo.TechLevel = this.Level;
                isOverWrite = true;
            }
        }
        if (!isOverWrite)
        {
            TechInfo techInfo = new TechInfo();
            techInfo.TechKey = this.TechId;
            techInfo.TechLevel = this.Level;
            enemyTechInfo.Add(techInfo);
        }
        // Both lists are passed, the player list unchanged and the enemy list just edited.
        BattleDataCenter.Instance.LoadBattleTechInfo(playerTechInfo, enemyTechInfo);
        SoldiersManager.Instance.ClearAllUnitsBattleStatsCache();
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new LoadEnemyTech(TechId, Level)
         {
             TechId = this.TechId,
             Level = this.Level
         };
    }
}
