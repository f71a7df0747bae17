/*
 * Data record for one join-request row, holding the applicant's LegionApplyInfo and the matching
 * push message.
 */
using UnityEngine;
/// <summary>
/// 标志类里存放的数据类型.
/// </summary>
public class LoopItemDataLegionAttendItem : LoopItemData
{
    public LegionApplyInfo LegionApplyInfo;
    public cs.CSPlayerAllianceApplyPush CSPlayerAllianceApplyPush;
    public LoopItemDataLegionAttendItem(LegionApplyInfo legionApplyInfo, cs.CSPlayerAllianceApplyPush csPlayerAllianceApplyPush)
    {
        LegionApplyInfo = legionApplyInfo;
        CSPlayerAllianceApplyPush = csPlayerAllianceApplyPush;
    }
}
