/*
 * Fails if a tech with key TechId is in the data center's cached tech list, succeeds otherwise, so
 * Success means the tech is absent.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[CategorizeClass("PVE")]
public class CheckTech : BehaviorNode
{
    [Order(1)]
    public int TechId;

    public CheckTech()
    {

    }

    public CheckTech(int iTechId)
    {
        TechId = iTechId;
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(260, 60); }
    }

    [XmlIgnore]
    public override Color Color
    {
        get { return Color.green; }
    }

    public override void Initialize()
    {
     
    }

    protected override NodeState UpdateInternal(float dt)
    {
        var techInfos = BattleDataCenter.Instance.cachedTechInfo;
        // The list is scanned in order. An empty cache gives Success for any TechId.
        foreach(var techInfo in techInfos)
        {
            if(techInfo.TechKey == TechId)
            {
                return NodeState.Fail;
            }
        }

        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        CheckTech copy = new CheckTech(TechId);
        
        copy.TechId = TechId;

        return copy;
    }
}
