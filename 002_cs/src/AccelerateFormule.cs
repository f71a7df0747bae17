/*
 * Turns a remaining time into a diamond cost for instant completion and looks up speed-up
 * configuration rows, both keyed by the FormuleType value used as a config id. Only
 * BuildingUpgrade and TechUpgrade have a cost formula; the other three types only have config
 * rows.
 */
using dataconfig;
using UnityEngine;

/** 资源数值计算公式 */
public class AccelerateFormule
{
    /// <summary>
    /// Enum values are cast to int and passed directly as config row ids, so each value must match
    /// an id in the data tables.
    /// </summary>
    public enum FormuleType
    {
        BuildingUpgrade = 1,
        /** 科技升级 */
        TechUpgrade = 2,
        /** 兵营补兵 */
        SoldierFull = 13,
        /** 士兵治疗 */
        SoldierRecover = 11,
        /** 加工厂加工 */
        GoldProduct = 12,
    }
    /** 根据公式，通过传入建造时间，计算出消耗钻石数 */
    public static int GetDiamondByFormule(int lastTime, AccelerateFormule.FormuleType type)
    {
        // 都只用到三个配置数值
        switch (type)
        {
            case AccelerateFormule.FormuleType.BuildingUpgrade:
            case AccelerateFormule.FormuleType.TechUpgrade:
            {
                BoostInstantlyDone formula = ResBinData.Instance.GetInstantlyDoneArrayById((int)type);

                float consumeVarA = formula.consumeVarA;
                float consumeVarB = formula.consumeVarB;
                float consumeVarC = formula.consumeVarC;
                int toRealCount = 0;
                double powerTen = 0;
                int diamond = 0;

                // The cost is (A * lastTime + B) raised to the power C, clamped at zero before the
                // power and truncated to int.
                float amount = consumeVarA * lastTime + consumeVarB;

                // 保证>0
                amount = Mathf.Max(amount, 0);
                toRealCount = (int)Mathf.Pow(amount, consumeVarC);

                // ##9999.99转9999
                int amountLength = Mathf.Abs(toRealCount).ToString().Length - 2;
                powerTen = System.Math.Pow(10, amountLength);
                diamond = (int)(((int)(toRealCount / powerTen + 0.000001)) * powerTen);

                return (diamond);
            }
            default:
                break;
        }

        // Types without a formula cost 0.
        return 0;
    }

    /// <summary>
    /// Returns the speed-up config row for SoldierRecover, GoldProduct and SoldierFull, and null
    /// for any other type.
    /// </summary>
    public static BoostSpeedDone GetAccelerateConfig(AccelerateFormule.FormuleType type)
    {
        switch (type)
        {           
            case AccelerateFormule.FormuleType.SoldierRecover:
            case AccelerateFormule.FormuleType.GoldProduct:
            case AccelerateFormule.FormuleType.SoldierFull:
                BoostSpeedDone formula = ResBinData.Instance.GetSpeedDoneArrayById((int)type);
                return formula;
                
            default:
                break;
        }
        return null;
    }

}
