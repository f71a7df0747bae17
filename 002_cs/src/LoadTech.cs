/*
 * Behavior-tree node that sets one tech level on the player's cached tech list, reloads battle
 * tech info from that list and clears the cached battle stats of all units, succeeding in one
 * update.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using cs;
[Serializable]
[XmlClassNameMapping("LoadTech")]
[CategorizeClass("PVE")]
public class LoadTech : BehaviorNode
{
    [Order(2)]
    public int Level;

    [Order(1)]
    public int TechId;

	
    public LoadTech()
    {
    }

    public LoadTech(int iTechId, int iLevel)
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
        List<TechInfo> playerTechInfo = BattleDataCenter.Instance.cachedTechInfo;

        bool isOverWrite = false;
        // Each matching entry is overwritten in place; only when no entry has TechId is a new one
        // with Level appended to the cached list.
        foreach (TechInfo techInfo in playerTechInfo)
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
            playerTechInfo.Add(techInfo);
        }
        // Only the player list is handed over here; the enemy argument is null.
        BattleDataCenter.Instance.LoadBattleTechInfo(playerTechInfo, null);
        // The clear follows the reload, so cached stats from before the level change are dropped.
        SoldiersManager.Instance.ClearAllUnitsBattleStatsCache();

        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new LoadTech(TechId, Level)
         {
             TechId = this.TechId,
             Level = this.Level
         };
    }
}
