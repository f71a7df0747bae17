/*
 * Behavior-tree action that spawns a prefab loaded from Resources at either a named scene object
 * or the controlled player's squad. It can parent the new object into NGUI, rename it, send it a
 * message and start an animation on it. It then hands the object to the tree through AddOutObject.
 * NodeDestinationGuid is hidden from the property grid but copied with the other settings.
 */
using UnityEngine;
using System;
using System.ComponentModel;
using System.Xml.Serialization;
[Serializable]
[XmlClassNameMapping("InstantiateAction")]
[CategorizeClass("Micro/Gameplay")]
public class InstantiateAction : BehaviorNode, IOutableBehavior
{
    public string Location;
    public string PrefabName;
    public string DefaultAnimation;
    public bool Parenting;
    public bool OnScreen = false;
    public bool AutoFindSquad=false;

    public Vector3 SpawnOffset = Vector3.zero;

    public string CallMethod;

    public string InstanciateName;

    private string m_nodeDestinationGuid;

    public InstantiateAction()
    {
    }

    [Browsable(false)]
    public string NodeDestinationGuid
    {
        get { return this.m_nodeDestinationGuid; }
        set { this.m_nodeDestinationGuid = value; }
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(280, 230); }
    }
	protected override NodeState UpdateInternal (float dt)
    {
        // Looked up even when AutoFindSquad is set, because parenting uses this object as the
        // parent.
        GameObject location = GameObject.Find(Location);
        Vector3 squadPosition = new Vector3();
        Vector3 position = new Vector3();
        if (this.AutoFindSquad)
        {
            // The squad of the controlled player's faction; its center of mass plus SpawnOffset
            // gives the spawn point.
            Squad squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId);
            squadPosition = squad.CenterOfMass;
            position = squadPosition + this.SpawnOffset;
        }
        else
        {
            // A missing location ends only the non-squad path, and it still returns Success so the
            // tree moves on.
            if (location == null)
            {
                Logger.LogError("can't find " + Location);
                return NodeState.Success;
            }
            position = (location.transform.position) + this.SpawnOffset;
        }


        // When parenting without OnScreen, the offset alone is the spawn position; for example,
        // SpawnOffset (0,1,0) spawns at world (0,1,0).
        if (Parenting && !OnScreen)
        {
            position = this.SpawnOffset;
        }
        // PrefabName must be a Resources path to a GameObject prefab, because the as-cast result
        // is used directly.
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load(PrefabName), position, Quaternion.identity) as GameObject;
        if (!string.IsNullOrEmpty(this.InstanciateName))
        {
            go.name = this.InstanciateName;
        }
        if (Parenting)
        {
            GenericTool.SetParentNGUI(go, location);
            // With OnScreen, the offset instead becomes the local position under the location
            // after parenting.
            if (OnScreen)
            {
                go.transform.localPosition = this.SpawnOffset;
            }
        }
        if (!string.IsNullOrEmpty(this.CallMethod))
        {
            // SendMessage calls a method of this name on the new object's components.
            go.SendMessage(this.CallMethod);
        }
        if (!string.IsNullOrEmpty(DefaultAnimation))
        {
            // The first Animator in the object or its children plays the state named by
            // DefaultAnimation.
            Animator animator = go.GetComponentInChildren<Animator>();
            animator.Play(DefaultAnimation);
        }
        this.AddOutObject(go);

        return NodeState.Success;
    }

    public override void Reset()
    {
	}

    protected override BehaviorNode CopyInternal()
    {
        InstantiateAction pNode = new InstantiateAction();
        pNode.PrefabName = PrefabName;
        pNode.Location = Location;
        pNode.DefaultAnimation = DefaultAnimation;
        pNode.Parenting = Parenting;
        pNode.CallMethod = CallMethod;
        pNode.InstanciateName = InstanciateName;
        pNode.SpawnOffset = SpawnOffset;
        pNode.OnScreen = OnScreen;
        pNode.NodeDestinationGuid = this.NodeDestinationGuid;
        pNode.AutoFindSquad = AutoFindSquad;
        return pNode;
    }
}
