/*
 * Client-side view of one boss, built from a server CSPlayerBossInfo record. It holds the boss ID,
 * remaining time, current HP, a maximum HP read from battle unit data, a display status and a
 * reward map keyed by display names. The status is derived from HP, remaining time and the
 * player's flags. The fields are meaningful only after createByBossInfo has been called; the
 * constructor only creates the empty reward map.
 */
using System;
using System.Collections.Generic;
using cs;
using Network;
using UnityEngine;
using dataconfig;


public class BossInfo : IComparable<BossInfo>
{

    private CSPlayerBossInfo bossinfo;

    public BossInfoStatus State;
    public int HardLevel;
    public string ID;
    public string Name;
    public int TimeLeft;

    public float maxHpValue;
    public float currentHpValue;

    public Dictionary<string, int> m_dicRewards;

    public BossInfo() 
	{
        m_dicRewards = new Dictionary<string, int>();
    }

    public int CompareTo(BossInfo other)
    {
        return 1;
    }

    public void createByBossInfo(CSPlayerBossInfo info)
    {
        bossinfo = info;
        ID = info.BossInfo.BossId;
        this.HardLevel = 3;
        this.Name = "机甲之王";

        this.TimeLeft = info.BossInfo.RemainTime;
        this.currentHpValue = info.BossInfo.CurrentHp;
        BattleUnit bu = ResBinData.Instance.GetBattleUnit(4000);
        this.maxHpValue = bu.life;


        // Status rules: at HP 0 the status is Awarded if IsAward is nonzero, otherwise Awardeable
        // when IsFight is 1 and NotInvovled when it is not. Above HP 0 it is Shareable or
        // Shareless by IsShare while RemainTime is positive, and Defeated once RemainTime is 0 or
        // less. For example, HP 500 with RemainTime 0 gives Defeated.
        if (this.currentHpValue == 0)
        {
            if (info.PlayerBossStatue.IsAward == 0)
            {
                if (info.PlayerBossStatue.IsFight == 1)
                {
                    this.State = BossInfoStatus.Awardeable;
                }
                else
                {
                    this.State = BossInfoStatus.NotInvovled;
                }

            }
            else
            {
                this.State = BossInfoStatus.Awarded;
            }
        }
        else {

            if (info.BossInfo.RemainTime > 0)
            {
                if (info.PlayerBossStatue.IsShare == 1)
                {
                    this.State = BossInfoStatus.Shareable;
                }
                else
                    this.State = BossInfoStatus.Shareless;
            }
            else
                this.State = BossInfoStatus.Defeated;

        }

        SetAwardDic(info);
    }


    void SetAwardDic(CSPlayerBossInfo info)
    {
        // The map is cleared first so that rebuilding from a new record does not mix in old
        // rewards.
        this.m_dicRewards.Clear();

        for (int i = 0; i < info.BossInfo.Award.Count; i++)
        {
            int type = info.BossInfo.Award[i].Type;
            int subtype = info.BossInfo.Award[i].SubType;
            int num = info.BossInfo.Award[i].num;


            // Keys are names that BossUIContainer maps to sprites. Types and subtypes not listed
            // here are skipped, and a second award with the same key makes Dictionary.Add throw.
            switch (type)
            {
                case (int)EnmGameItemType.CURRENCY:
                    switch (subtype)
                    {
                        case (int)EnmCurrencyType.GOLD:
                            this.m_dicRewards.Add("SoftCurrencyReward", num);
                            break;
                        case (int)EnmCurrencyType.DIAMOND:
                            this.m_dicRewards.Add("HardCurrencyReward", num);
                            break;
                    }
                    break;
                case (int)EnmGameItemType.CORPS:
                    this.m_dicRewards.Add(((EnmCorpsType)subtype).ToString(), num);
                    break;
                case (int)EnmGameItemType.EXP:
                    switch (subtype)
                    {
                        case (int)EnmExpType.EXPE:
                            this.m_dicRewards.Add("XP", num);
                            break;
                    }
                    break;
                case (int)EnmGameItemType.INHABY:
                    this.m_dicRewards.Add(((EnmInhabyType)subtype).ToString(), num);
                    break;
            }
        }
    }
}
