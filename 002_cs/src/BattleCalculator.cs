/*
 * Computes battle unit stats and damage, and tallies damage per unit type for the faction whose id
 * equals BattleDataCenter's CtrledPlayerFactionId. The unit-based stat overload picks a base value
 * from the unit's config and hands it to the value-based overload. That overload applies
 * base-stage and then final-stage buff percentages and flat amounts from PartBuffDebuff. The
 * combat DoDamage overload turns final attack and defence into one hit, sends it to the shield
 * buff or Unit.Hit, and adds it to two static dictionaries that keep growing until
 * ClearStatisticsData. The two Get methods write those dictionaries out as comma-separated text,
 * and one static StringBuilder is reused for the optional battle log.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LockStep;
using dataconfig;
using cs;

public static class BattleCalculator
{
    /// <summary>
    /// Shared log buffer used by GetFinalStats and the combat DoDamage; each empties it by setting
    /// Length to 0 before it builds a new entry.
    /// </summary>
    private static readonly StringBuilder s_sb = new StringBuilder();
    /// <summary>
    /// Minimum ratio of attack that a hit deals whatever the defence; it is read from config on the
    /// first combat DoDamage call, and s_init records that it has been loaded.
    /// </summary>
    private static FInt s_minDamageCoef;
    private static bool s_init = false;

    /// <summary>
    /// 玩家攻击和伤害数据统计【key：兵种ID，value：伤害值】
    /// </summary>
    public static Dictionary<int, int> attackStatistics = new Dictionary<int, int>();    //攻击数据统计
    /// <summary>
    /// Both dictionaries are static, so totals add up across every call and are only reset by
    /// ClearStatisticsData.
    /// </summary>
    public static Dictionary<int, int> defenceStatistics = new Dictionary<int, int>();   //防御数据统计

    /// <summary>
    /// 对伤害统计数据的增加操作
    /// </summary>
    /// <param name="attackID">增加伤害的ID</param>
    /// <param name="damageValue">增加伤害值</param>
    public static void damageStatistics(int attackID, int damageValue)
    {
        // Adds to an existing total or starts a new one; for example, hits of 40 and 25 on key 5
        // leave 65.
        if (attackStatistics.ContainsKey(attackID))
            attackStatistics[attackID] = attackStatistics[attackID] + damageValue;
        else
            attackStatistics.Add(attackID, damageValue);
    }

    /// <summary>
    /// 对伤害统计数据的增加操作
    /// </summary>
    /// <param name="defenceID">增加伤害的ID</param>
    /// <param name="damageValue">增加伤害值</param>
    public static void hurtStatistics(int defenceID, int damageValue)
    {
        if (defenceStatistics.ContainsKey(defenceID))
            defenceStatistics[defenceID] = defenceStatistics[defenceID] + damageValue;
        else
            defenceStatistics.Add(defenceID, damageValue);
    }

    /// <summary>
    /// 攻击ID-按顺序重组攻击ID用"，"分割
    /// </summary>
    /// <returns></returns>
    public static string GetDamageIDByList()
    {
        var attackList = new List<int>();
        foreach (var p in attackStatistics)
        {
            if (!attackList.Contains(p.Key))
                attackList.Add(p.Key);
        }

        // Joins the ids in dictionary enumeration order; for example, keys 3 and 7 give "3,7", and
        // an empty dictionary gives an empty string.
        var str = string.Empty;
        for (var i = 0; i < attackList.Count; i++)//攻击ID
        {
            if (i == 0)
                str += attackList[i];
            else
                str = str + "," + attackList[i];
        }
        return str;
    }

    /// <summary>
    /// 获取统计数据（已按照兵种编号“通过GetDamageIDByList”获取的顺序组建而成）
    /// </summary>
    /// <param name="isAttackData">是否为攻击统计数据（是---true）</param>
    public static string GetDamageStatistics(bool isAttackData)
    {
        var str = string.Empty;

        // Writes "id:total" pairs joined by commas; for example, {3:120, 7:45} gives "3:120,7:45".
        // The keys come from the same enumeration that GetDamageIDByList uses, so both strings
        // list ids in the same order as long as the dictionary is unchanged between the two calls.
        if (isAttackData)
        {
            var attackList = new List<int>(attackStatistics.Keys);
            for (var i = 0; i < attackStatistics.Count; i++)//攻击ID
            {
                if (i == 0)
                    str += (attackList[i] + ":" + attackStatistics[attackList[i]]);
                else
                    str = str + "," + attackList[i] + ":" + attackStatistics[attackList[i]];
            }

            return str;
        }
        else
        {
            var attackList = new List<int>(defenceStatistics.Keys);
            for (var i = 0; i < defenceStatistics.Count; i++)//被打兵种
            {
                if (i == 0)
                    str += (attackList[i] + ":" + defenceStatistics[attackList[i]]);
                else
                    str = str + "," + attackList[i] + ":" + defenceStatistics[attackList[i]];
            }

            return str;
        }
    }

    /// <summary>
    /// 清理数据
    /// </summary>
    public static void ClearStatisticsData()
    {
        // Without this the static totals keep growing across all later calls.
        attackStatistics.Clear();
        defenceStatistics.Clear();
    }

    //SquadStats helper
    public static FInt GetFinalStats(
        CorePlayStatsAttributeType attributeType, 
        FInt basicValue, 
        EnmCorpsType unitSubType, 
        int factionsId, 
        CorePlayBattleUnitState unitState, 
        PartBuffDebuff partBf = null)
    {
        // Buffs are applied in two stages, and each stage multiplies by (1 + percent) and then
        // adds a flat amount. For example, base 100 with base-stage 0.1 and 5 gives 115, and then
        // final-stage 0.2 and 10 gives 148. When partBf is null all four terms stay zero and the
        // value comes back unchanged.
        FInt baseNum = basicValue;

        // Attack rate is buffed as a frequency: the value is inverted here and inverted back at
        // the end. A stored 2 becomes 0.5, a +20% base percent makes that 0.6, and it returns as
        // about 1.67, so a positive percent lowers the stored number.
        if (attributeType == CorePlayStatsAttributeType.AttackRate)
            baseNum = 1d / baseNum;

        //初始值Buff影响
        FInt fixedNumBase = FInt.Zero;
        FInt percentBase = FInt.Zero;
        if(partBf != null)
        {
            fixedNumBase = partBf.GetSpecificValue(attributeType, CorePlayCalcType.FixedNumber_BaseCalc);
            percentBase = partBf.GetSpecificValue(attributeType, CorePlayCalcType.Percentage_BaseCalc);
        }

        baseNum = (baseNum * (1 + percentBase)) + fixedNumBase;

        //最终值Buff 修改
        FInt fixedNumFinal = FInt.Zero;
        FInt percentFinal = FInt.Zero;
        if (partBf != null)
        {
            // Attack rate gets no flat final-stage amount, but its flat base-stage amount is still
            // added to the inverted value.
            if (attributeType != CorePlayStatsAttributeType.AttackRate)
                fixedNumFinal = partBf.GetSpecificValue(attributeType, CorePlayCalcType.FixedNumber_FinalCalc);

            percentFinal = partBf.GetSpecificValue(attributeType, CorePlayCalcType.Percentage_FinalCalc);
        }

        baseNum = (baseNum * (1 + percentFinal)) + fixedNumFinal;

        if (attributeType == CorePlayStatsAttributeType.AttackRate)
            baseNum = 1d / baseNum;

        // Builds a log entry only when the logger exists and stat logging is on; the returned
        // value does not depend on it.
        if (BattleInfoLogger.Instance && BattleInfoLogger.Instance.LoggBattleStats)
        {
            FInt noBuffLogForIntPointDifError = percentBase + fixedNumBase + percentFinal + fixedNumFinal;

            // Columns in the entry are separated by @@, with a header row and then the unit
            // subtype, attribute and state as integers.
            s_sb.Length = 0;
            s_sb.AppendFormat("兵种Id@@属性类型@@兵种状态位\r\n");
            s_sb.AppendFormat(
                "{0}@@{1}@@{2}\r\n", 
                (int)unitSubType,
                (int)attributeType,
                (int)unitState);

            FInt basicValueForLog = basicValue;
            if (attributeType == CorePlayStatsAttributeType.AttackRate)
                basicValueForLog = 1d / basicValueForLog;

            s_sb.AppendFormat("初始值：{0}\r\n", basicValueForLog);
            s_sb.AppendFormat("最终值：{0}\r\n", baseNum);
            // The entry is marked as having no buff when the four buff terms add up to zero.
            if (noBuffLogForIntPointDifError == 0)
                s_sb.AppendFormat("无Buff增益\r\n");
            else
                s_sb.AppendFormat(
                    "来自Buff增益[1:{0}  2:{1}  3:{2}  4:{3}]\r\n", 
                    percentBase, 
                    fixedNumBase, 
                    percentFinal, 
                    fixedNumFinal);

            s_sb.AppendFormat("###################################################################");
            if (BattleInfoLogger.Instance != null)
            {
                BattleInfoLogger.Instance.WriteLine(s_sb.ToString());
            }
        }

        return baseNum;
    }

    // for configuration-driven squad stats initialization:
    // IN the case of multiple elements in the config's array,
    // the specialIndex customize the index to find the right one
    public static FInt GetFinalStats(
        CorePlayStatsAttributeType attributeType, 
        PartBattleUnitInfo partUnitInfo, 
        int team, 
        CorePlayBattleUnitState unitState, 
        PartBuffDebuff partBf = null, 
        int specialIndex = 0)
    {
        if (specialIndex < 0)
            Logger.LogError("SpcialIndex < 0");

        float baseValue = 0;

        BattleUnit unitInfo = partUnitInfo.UnitInfo;

        // Picks the config field for the attribute. Attack, area attack and guard range are lists
        // indexed by specialIndex, and an index past the end logs an error and returns zero, as
        // does any attribute not listed here.
        switch (attributeType)
        {
            // these values have duplicate
            case CorePlayStatsAttributeType.Attack:
                {
                    if (specialIndex >= unitInfo.attack.Count)
                    {
                        Logger.LogError(
                            string.Format("{0} can't find Index {1} in {2}", 
                            partUnitInfo.UnitInfo.id, 
                            specialIndex,
                            attributeType));
                        return FInt.Zero;
                    }
                    baseValue = unitInfo.attack[specialIndex];
                }
                break;

            case CorePlayStatsAttributeType.AreaAttack:
                {
                    if (specialIndex >= unitInfo.areaAttack.Count)
                    {
                        Logger.LogError(
                            string.Format(
                                "{0} can't find Index {1} in {2}", 
                                partUnitInfo.UnitInfo.id, 
                                specialIndex,
                                attributeType));
                        return FInt.Zero;
                    }
                    baseValue = unitInfo.areaAttack[specialIndex];
                }
                break;

            // these values no duplicate
            case CorePlayStatsAttributeType.Defence:
                baseValue = unitInfo.defence;
                break;

            case CorePlayStatsAttributeType.Life:
                baseValue = unitInfo.life;
                break;

            case CorePlayStatsAttributeType.AttackRange:
                baseValue = unitInfo.attackRange;
                break;

            case CorePlayStatsAttributeType.AreaAttackRange:
                baseValue = unitInfo.areaAttackRange;
                break;

            case CorePlayStatsAttributeType.AttackRate:
                baseValue = unitInfo.attackRate;
                break;

            case CorePlayStatsAttributeType.MoveSpeed:
                baseValue = unitInfo.moveSpeed;
                break;

            case CorePlayStatsAttributeType.DeathEnergy:
                baseValue = unitInfo.deadEnergy;
                break;

            case CorePlayStatsAttributeType.GuardRange:
                {
                    if (specialIndex >= unitInfo.guardRange.Count)
                    {
                        Logger.LogError(
                            string.Format(
                            "{0} can't find Index {1} in {2}", 
                            partUnitInfo.UnitInfo.id, 
                            specialIndex,
                            attributeType));
                        return FInt.Zero;
                    }
                    baseValue = unitInfo.guardRange[specialIndex];
                }
                break;

            default:
                Logger.LogError("BattleUnitInfo does not handle AttributeType: " + attributeType);
                return FInt.Zero;
        }

        // Converts the float config value and passes it to the value-based overload, with team in
        // the factionsId position.
        return GetFinalStats(attributeType, (FInt)baseValue, partUnitInfo.UnitSubType, team, unitState, partBf);
    }

    public static void DoDamage(
        FInt finalAttack,
        FInt finalDefence,
        Unit attacker,
        Unit defender,
        AttackerStamp attackerStamp = AttackerStamp.Normal, 
        bool ignoreDefence = false)
    {
        // The coefficient is parsed only once and with the invariant culture, so the decimal point
        // is read the same way on every locale; a config value that float.Parse cannot read throws
        // here on the first hit.
        if (!s_init)
        {
            s_minDamageCoef = (FInt)float.Parse(ResBinData.Instance.GetDictionary("MinDamageCoef"), System.Globalization.CultureInfo.InvariantCulture);
            s_init = true;
        }

        BattleUnit attackerUnitInfo = attacker.PartBattleUnitInfo.UnitInfo;
        BattleUnit defenderUnitInfo = defender.PartBattleUnitInfo.UnitInfo;

        // Determinism trace that records which unit index and type attacked which, only when the
        // tester asks for it.
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            StringBuilder sb = Utility.GetLogBuilder();
            sb.AppendFormat(
                "Attacker:(Index{0} Type {1}) atk Defender:(Index{2} Type {3})", 
                attacker.Index,
                (EnmCorpsType)attackerUnitInfo.subType,
                defender.Index,
                (EnmCorpsType)defenderUnitInfo.subType);
            LSDeterminismTester.LogLogicBehaviour(sb.ToString());
        }

        //bonus damage
        finalAttack += (FInt)(defenderUnitInfo.life*attackerUnitInfo.attackPercent);

        // At this point finalAttack already holds the bonus based on the defender's config life;
        // for example, life 1000 with attackPercent 0.05 adds 50, and the log shows this raised
        // value. The buffer is reset only when damage logging is on, and the later appends in this
        // method depend on that reset.
        if (BattleInfoLogger.Instance && BattleInfoLogger.Instance.LoggBattleDamage)
        {
            s_sb.Length = 0;
            s_sb.AppendFormat("出手时间戳：{0} \r\n", CorePlayManager.Instance.LogicTime);
            s_sb.AppendFormat(
                "攻击者@ Index{0} Id:{1}, 小类:{2}, 最终攻击力：{3} \r\n",
                attacker.Index,
                attackerUnitInfo.id,
                (EnmCorpsType)attackerUnitInfo.subType,
                finalAttack);

            s_sb.AppendFormat(
                "防御者@ Index{0} Id:{1}, 小类:{2}, 最终防御力：{3} \r\n",
                defender.Index,
                defenderUnitInfo.id,
                (EnmCorpsType)defenderUnitInfo.subType,
                finalDefence);
        }

        // Counter bonus: the first index whose attackBonusType equals the defender's subtype
        // selects the entry at the same index in attackBonesNum, so the two lists are read as
        // parallel. With no match the bonus stays 0.
        float bonesPercent = 0.0f;
        int bonusCounterId = -1;
        for (int i = 0; i < attackerUnitInfo.attackBonusType.Count; i++)
        {
            if (attackerUnitInfo.attackBonusType[i] == defender.PartBattleUnitInfo.UnitInfo.subType)
            {
                bonusCounterId = i;
                break;
            }
        }

        if (bonusCounterId != -1)
            bonesPercent += attackerUnitInfo.attackBonesNum[bonusCounterId];

        //calcul damages
        FInt changeHp;
        // Unless defence is ignored, damage is attack minus defence but never less than attack
        // times the minimum coefficient. For example, attack 100, defence 90 and coefficient 0.2
        // give max(10, 20) = 20. A 0.5 counter bonus then makes it 30, and the result is never
        // below 1.
        if (ignoreDefence)
            changeHp = finalAttack;
        else
            changeHp = FInt.Max(finalAttack - finalDefence, finalAttack*s_minDamageCoef);

        FInt addBonus = changeHp*(1.0f+bonesPercent);

        FInt finalChangeHp = FInt.Max(addBonus, FInt.Create(1d));

        // Only the controlled faction's hits are counted, truncated to int. Damage dealt is keyed
        // by attacker subtype and damage taken by defender subtype. Both tallies run before the
        // shield check, so absorbed hits are still counted.
        if (attacker.Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
            damageStatistics((int)attacker.PartBattleUnitInfo.UnitSubType, (int)finalChangeHp);

        if (defender.Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
            hurtStatistics((int)defender.PartBattleUnitInfo.UnitSubType, (int)finalChangeHp);

        if (BattleInfoLogger.Instance && BattleInfoLogger.Instance.LoggBattleDamage)
        {
            s_sb.AppendFormat("基本伤害加成百分比：{0} \r\n", bonesPercent);
        }  

        // finally, apply damage
        ShieldBuff shieldBuff = defender.PartBuffDebuff.GetBuffForType(BuffDebuffType.ShieldBuff) as ShieldBuff;
        // When the shield absorbs the hit, no damage reaches the defender. The shield is drained
        // by the damage dealt, after the counter bonus and floor.
        if (shieldBuff == null || !shieldBuff.MinShieldHp(finalChangeHp))
            defender.Hit(finalChangeHp, attacker, attackerStamp);

        if (BattleInfoLogger.Instance && BattleInfoLogger.Instance.LoggBattleDamage)
        {
            // This logged value is the damage dealt, after the counter bonus and floor.
            s_sb.AppendFormat("最终伤害：{0} \r\n", finalChangeHp);
            // Life is read after Hit, so it includes this hit unless the shield took it.
            s_sb.AppendFormat("剩余血量：{0} \r\n", defender.Life);
            s_sb.AppendFormat("################################################################### \r\n");
            if (BattleInfoLogger.Instance != null)
            {
                BattleInfoLogger.Instance.WriteLine(s_sb.ToString());
            }
        }
    }

    /// <summary>
    /// 对伤害值的处理
    /// </summary>
    public static void DoDamage(float finalAttack, int attackID, Unit defender, int factionId, AttackerStamp attackerStamp = AttackerStamp.Normal, bool isSkill = false)
    {
        // Used for damage without an attacker unit. This method applies no defence, floor or
        // counter bonus, and it passes the faction id in place of an attacker. The tally uses the
        // caller's attackID as its key instead of a unit subtype.
        var changeHp = (FInt)finalAttack;
        defender.Hit(changeHp, null, attackerStamp, factionId, isSkill);

        //统计伤害数据
        if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
            damageStatistics(attackID, (int)changeHp);
    }
}
