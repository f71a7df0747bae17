/*
 * Behavior-tree node that builds a dictionary from five boolean flags, with one fixed integer key
 * and value 1 for each enabled flag. It hands the dictionary to the SkillManager component under
 * skillSystem/skillManager and then activates that object. It succeeds in one update and keeps no
 * state.
 */
using UnityEngine;

using System;
using System.Xml.Serialization;
using System.Collections.Generic;
[Serializable]
[XmlClassNameMapping("SetSkillAvailableIcon")]
[CategorizeClass("PVE/Spawn")]
public class SetSkillAvailableIcon : BehaviorNode
{
    public bool GatlinSkillAvailable = false;
    public bool DrumSkillAvailable = false;
    public bool ShieldSkillAvailable = false;
    public bool NONOSkillAvailable = false;
    public bool BombSkillAvailable = false;
    public SetSkillAvailableIcon(bool gatlinSkillAvailable, bool drumSkillAvailable, bool shieldSkillAvailable, bool nONOSkillAvailable, bool bombSkillAvailable)
    {
        GatlinSkillAvailable = gatlinSkillAvailable;
        DrumSkillAvailable = drumSkillAvailable;
        ShieldSkillAvailable = shieldSkillAvailable;
        NONOSkillAvailable = nONOSkillAvailable;
        BombSkillAvailable = bombSkillAvailable;
    }
    public SetSkillAvailableIcon()
    {

    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(200, 120); }
    }


    protected override NodeState UpdateInternal(float dt)
    {
        // The five keys are distinct, so Add never meets a duplicate. With only the drum and bomb
        // flags set the dictionary is {205: 1, 206: 1}; with no flags set it is empty but still
        // assigned.
        Dictionary<int, int> availableSkills = new Dictionary<int, int>();
        if (GatlinSkillAvailable)
        {
            availableSkills.Add(202, 1);
        }
        if (DrumSkillAvailable)
        {
            availableSkills.Add(205, 1);
        }

        if (ShieldSkillAvailable)
        {
            availableSkills.Add(204, 1);
        }
        if (NONOSkillAvailable)
        {
            availableSkills.Add(201, 1);
        }
        if (BombSkillAvailable)
        {
            availableSkills.Add(206, 1);
        }
        // GameObject.Find only returns active objects, so skillSystem must be active, while
        // Transform.Find also locates an inactive skillManager child.
        GameObject skillManagerObject = GameObject.Find("skillSystem").transform.Find("skillManager").gameObject;

        SkillManager skillManager = skillManagerObject.GetComponent<SkillManager>();

        // The data is assigned before the object is switched on, so it is in place by the time the
        // manager becomes active.
        skillManager.CustomData = availableSkills;
        GameObject.Find("skillSystem").transform.Find("skillManager").gameObject.SetActive(true);
       
        return NodeState.Success;
    }

    public override void Reset()
    {

    }

    protected override BehaviorNode CopyInternal()
    {
        SetSkillAvailableIcon pNode = new SetSkillAvailableIcon();
        pNode.GatlinSkillAvailable = GatlinSkillAvailable;
        pNode.DrumSkillAvailable = DrumSkillAvailable;
        pNode.ShieldSkillAvailable = ShieldSkillAvailable;
        pNode.NONOSkillAvailable = NONOSkillAvailable;
        pNode.BombSkillAvailable = BombSkillAvailable;
        return pNode;
    }
}
