/*
 * A log-list row with a text label and a time label, plus a data wrapper holding one LegionLogInfo
 * for it.
 */
using UnityEngine;

public class LegionLogItem : LoopItemObject 
{
    public UILabel LabelContext;

    public UILabel Time;
}

public class LoopItemDataLegionLogItem : LoopItemData
{
    public LegionLogInfo LegionLogInfo;

    public LoopItemDataLegionLogItem(LegionLogInfo legionLogInfo)
    {
        LegionLogInfo = legionLogInfo;
    }
}
