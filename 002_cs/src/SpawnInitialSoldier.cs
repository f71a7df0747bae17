/*
 * PVE spawn action that summons summonNum soldiers of unitId at the position of a named scene
 * object through CorePlayManager. It then activates the reserveManager, summonManager and
 * enegryBoard children of EnegrySystem and succeeds.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
[XmlClassNameMapping("SpawnInitialSoldier")]
[CategorizeClass("PVE/Spawn")]
public class SpawnInitialSoldier : BehaviorNode
{
    public string objName;
    public int unitId;
    public int summonNum;

    public SpawnInitialSoldier(string objname, int unitid, int summonnum)
    {
        objName = objname;
        unitId = unitid;
        summonNum = summonnum;
    }

    public SpawnInitialSoldier()
    {

    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(260, 80); }
    }


    protected override NodeState UpdateInternal(float dt)
    {
        // objName must name an active scene object, because its transform is read without a check.
        GameObject obj = GameObject.Find(objName);
        CorePlayManager.Instance.SummonInitialSoldier(obj.transform.position, unitId, summonNum);
        // Transform.Find reaches inactive children, so these panels can be switched on through the
        // active EnegrySystem parent.
        GameObject.Find("EnegrySystem").transform.Find("reserveManager").gameObject.SetActive(true);
        GameObject.Find("EnegrySystem").transform.Find("summonManager").gameObject.SetActive(true);
        GameObject.Find("EnegrySystem").transform.Find("enegryBoard").gameObject.SetActive(true);
        return NodeState.Success;
    }

    public override void Reset()
    {

    }

    protected override BehaviorNode CopyInternal()
    {
        // The copy is made field by field from the parameterless constructor.
        SpawnInitialSoldier pNode = new SpawnInitialSoldier();
        pNode.objName = objName;
        pNode.unitId = unitId;
        pNode.summonNum = summonNum;
        return pNode;
    }
}
