/*
 * Carries the four combat-report parts for one debrief row in the looping list. The constructor
 * stores each argument unchanged in its public field, with no checks.
 */
using UnityEngine;
using cs;

public class LoopItemDataDebrief : LoopItemData
{
    public CSBRRelevantInfo CombatReportItem;
    public CSBRPlayerInfo CombatReportPlayerItem;
    public CSBRAward CombatReportAward;
    public CSBattleReportSourceData CombatReportSourceData;

    public LoopItemDataDebrief
        (CSBRRelevantInfo combatReportItem,
        CSBRPlayerInfo combatReportPlayerItem,
        CSBRAward combatReportAward,
        CSBattleReportSourceData combatReportSourceData
            )
    {
                CombatReportItem=combatReportItem;
                CombatReportPlayerItem=combatReportPlayerItem;
                CombatReportAward=combatReportAward;
                CombatReportSourceData=combatReportSourceData;
    }
}
