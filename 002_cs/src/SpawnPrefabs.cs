/*
 * Gameplay action that loads a prefab from a Resources path and instantiates it, unrotated, at the
 * spawn point found by SpawnTagName. If the instance has a child named SpawnPoints, that child is
 * registered with GameplayHelper as a spawn-point parent. It reports Success after one update, and
 * each run spawns another instance.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.ComponentModel;//this two line is needed for Browsable

[CategorizeClass("Micro/Gameplay")]
[System.Serializable()]//This command is needed to serialize this class
public class SpawnPrefabs : BehaviorNode
{

    [Order(1)]
    public string PathName;
    [Order(2)]
    public string SpawnTagName;
    [Order(3)]
    public bool CurrentCapturePoint;

    public SpawnPrefabs()
    {

    }

    public SpawnPrefabs(string pathName, string spawnTagName, bool currentCapturePoint)
    {
        PathName = pathName;
        // The spawn tag is taken from the passed argument.
        SpawnTagName = spawnTagName;
        CurrentCapturePoint = currentCapturePoint;
    }

    [XmlIgnore]
    public override Vector2 EditorSize { get { return new Vector2(200, 80); } }

    protected override NodeState UpdateInternal(float dt)
    {
        Vector3 destination = new Vector3();

        destination = GameplayHelper.GetSpawnPoint(SpawnTagName).position;

        Object prefab = Resources.Load(PathName);
        // The as-cast yields null when the loaded object isn't a GameObject, and the check below
        // then skips registration.
        GameObject squad = UnityEngine.Object.Instantiate(prefab, destination, Quaternion.identity) as GameObject;

        if (squad)
        {
            Transform spawnPointRoot = squad.transform.FindChild("SpawnPoints");
            if (spawnPointRoot != null)
            {
                GameplayHelper.AddSpawnPointParent(spawnPointRoot);
            }
        }


        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SpawnPrefabs(PathName, SpawnTagName, CurrentCapturePoint);
    }
}
