/*
 * Holds a small table of tech numbers and a button behaviour that shows a localized warning tip.
 */
using UnityEngine;

public class Enum_define
{
    public enum EN_techNo
    {
        DecreaseTechStudyTime = 35, // 功能: 减少科技研究时间
        DecreaseTechUseCoin = 36,
    }
}

public class SummonEmpty : MonoBehaviour
{
    public void ShowWarningTips()
    {
        MessageTips.CreateWarningTips(GameTools.GetText("UI_error1"), null);
    }
}
