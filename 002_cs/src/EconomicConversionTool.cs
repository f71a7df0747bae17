/*
 * Converts resource amounts into a diamond cost using the price-conversion row looked up by the id
 * that `DataCenter.Instance.GetBuilding(1)` returns. Both methods use the same formula per
 * resource: amount × A / 100000 × B / 100000, rounded up.
 */
using UnityEngine;
using cs;

public static class EconomicConversionTool
{
    public static int SourceConversionDiamond(float currentNum, EnmCurrencyType currentType)
    {
        // Negative amounts become 0, so the result is never below 0.
        currentNum = Mathf.Clamp(currentNum, 0f, float.MaxValue);

        int buidingId = DataCenter.Instance.GetBuilding(1);
        dataconfig.resourcePriceConvert conf = ResBinData.Instance.GetResourcePriceInfoByID((uint)buidingId);
        float diamondNum = 0;
        // Any other currency type leaves diamondNum at 0, so the method returns 0.
        if (currentType == cs.EnmCurrencyType.GOLD)
        {
            // Example: 500 gold with goldA = 50000 and goldB = 300000 gives 500 × 0.5 × 3 = 750.
            diamondNum = currentNum * conf.goldA / 100000f * conf.goldB / 100000f;
        }
        else if (currentType == cs.EnmCurrencyType.STONE)
        {
            diamondNum = currentNum * conf.alloyA / 100000f * conf.alloyB / 100000f;
        }
        else if (currentType == cs.EnmCurrencyType.STEEL)
        {
            diamondNum = currentNum * conf.dyeA / 100000f * conf.dyeB / 100000f;
        }
        // Rounds up, so any positive fraction such as 0.2 costs 1 diamond.
        return (int)Mathf.Ceil(diamondNum);
    }

    public static int SourceAllConversionDiamond(float currentGold, float currentStone, float currentSteel)
    {
        int buidingId = DataCenter.Instance.GetBuilding(1);
        dataconfig.resourcePriceConvert conf = ResBinData.Instance.GetResourcePriceInfoByID((uint)buidingId);
        float goldNum = 0;

        currentGold = Mathf.Clamp(currentGold, 0, float.MaxValue);
        goldNum = currentGold * conf.goldA / 100000f * conf.goldB / 100000f;
        float stoneNum = 0;
        currentStone = Mathf.Clamp(currentStone, 0, float.MaxValue);
        stoneNum = currentStone * conf.alloyA / 100000f * conf.alloyB / 100000f;
        float steelNum = 0;
        currentSteel = Mathf.Clamp(currentSteel, 0, float.MaxValue);
        steelNum = currentSteel * conf.dyeA / 100000f * conf.dyeB / 100000f;
        // The three fractional amounts are summed before a single ceiling, so 0.4 + 0.4 + 0.4
        // gives 2 rather than 3.
        return (int)Mathf.Ceil(goldNum + stoneNum + steelNum);
    }
}
