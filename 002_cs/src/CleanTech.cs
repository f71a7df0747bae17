/*
 * Rebuilds the cached tech data for both sides. It empties the player and enemy tech lists held by
 * the data center, hands those same list objects to LoadBattleTechInfo to refill, and succeeds.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[CategorizeClass("PVE")]
public class CleanTech : BehaviorNode
{

    public CleanTech()
    {

    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(260, 60); }
    }

    [XmlIgnore]
    public override Color Color
    {
        get { return Color.red; }
    }

    public override void Initialize()
    {

    }

    protected override NodeState UpdateInternal(float dt)
    {
        var techInfo = BattleDataCenter.Instance.cachedTechInfo;
        var enemyTechInfo = BattleDataCenter.Instance.cachedEnemyTechInfo;

        // Both lists are emptied first, so the refill starts from empty lists rather than on top
        // of earlier entries.
        techInfo.Clear();
        enemyTechInfo.Clear();

        BattleDataCenter.Instance.LoadBattleTechInfo(techInfo, enemyTechInfo);

        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new CleanTech();
    }
}
