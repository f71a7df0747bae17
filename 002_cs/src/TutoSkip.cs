/*
 * Lets a tutorial tree offer a skip. A node in Set mode raises the static SkipEnabled flag. A node
 * in Check mode, once the flag is up, moves the player's squad to the "SpawnRetry" point, stops
 * the current tree and returns control to normal play. Because the flag is static, a Set node
 * affects Check nodes in any tree, and nothing here lowers the flag again.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class TutoSkip : BehaviorNode
{
    public enum TutoSkipMode
    {
        Set,
        Check
    }

    [HideInInspector]
    public static bool SkipEnabled = false;

    public TutoSkipMode SkipMode;
	
	public TutoSkip() 
	{
		
	}
	
	protected override NodeState UpdateInternal(float dt)
	{
        if (SkipMode == TutoSkipMode.Set)
        {
            SkipEnabled = true;
            return NodeState.Success;
        }

        // When the flag is down, a Check node just succeeds and the tutorial continues.
        if (SkipEnabled)
        {
            GameObject spawnpoint = GameObject.Find("SpawnRetry");
            Squad squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId);

			Vector3 pos = squad.CenterOfMass;

            foreach (Unit unit in squad.Units)
            {
                // Each unit keeps its offset from the squad's centre of mass, so the formation
                // arrives at the spawn point unchanged.
                Vector3 distance = unit.Position - pos;
                unit.InitializePosition(spawnpoint.transform.position + distance);
            }

            BehaviorTree.CurrentTree.Stop();

			ClassicGameplay.Instance.State = ClassicGameplay.GameState.Playing;

            UI.Instance.SetCameraPosition(pos);
			UI.Instance.InputsGameplay.CanMove = true;
			UI.Instance.InputsGameplay.CanDrawLines = true;

			// Each action is updated once right away and then discarded, which turns off those
			// three camera colliders.
			new CameraColliderEnableAction("CameraPhase1_7", false).Update(dt);
			new CameraColliderEnableAction("CameraPhase1_6", false).Update(dt);
			new CameraColliderEnableAction("CameraPhase1_5", false).Update(dt);

            SoldiersManager.Instance.CurrentSquad.InvulnerableTuto = true;

            Debug.Log("skipt : " + true);

            // Fail is returned after the skip has been applied, so a Check node succeeds only when
            // no skip was requested.
            return NodeState.Fail;
        }

        return NodeState.Success;
    }

    public override void Reset()
    {

    }

    protected override BehaviorNode CopyInternal()
    {
        TutoSkip node = new TutoSkip();
        node.SkipMode = SkipMode;
        return node;
    }
}
