using System.IO;
using UnityEngine;
using cs;

/// <summary>
/// Scene component that writes battle stats and damage traces to BattleInfo.log in the persistent
/// data folder, when its switches are on.
/// </summary>
public class BattleInfoLogger : MonoBehaviour
{
    public static BattleInfoLogger Instance;

    public bool LoggBattleStats;
    public bool LoggBattleDamage;
    public bool LoggTechStats;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    public void WriteLine(string text)
    {
        File.AppendAllText(Path.Combine(Application.persistentDataPath, "BattleInfo.log"), text + "\r\n");
    }

    /// <summary>
    /// Logs a tech-driven special ability: whether the tech is learned and the value it brings.
    /// </summary>
    public static void LogCustomBattleTechStatsInfo(EnmCorpsType unitSubType, CorePlayStatsAttributeType attributeType,
        CorePlayBattleUnitState unitState, bool techLearned, float value, int techId, string techName = "")
    {
        if (!Instance || !Instance.LoggTechStats)
            return;

        Instance.WriteLine(string.Format("兵种Id@@属性类型@@兵种状态位\r\n{0}@@{1}@@{2}\r\n科技：{3} {4} 已学：{5} 数值：{6}",
            (int)unitSubType, (int)attributeType, (int)unitState, techId, techName, techLearned, value));
    }
}
