/*
 * Reports a tutorial progress step to the server. Each tick sends the numeric value of EventType
 * as GuidanceId in a CSSetGuidanceIdReq with command id 20105, then succeeds at once without
 * waiting for the reply. The reply callback only logs a warning when the status is not success. A
 * failed save therefore neither changes the node's result nor stops the tree.
 */
using UnityEngine;
using System;

[Serializable]
[CategorizeClass("Tuto")]
public class TutoEvent : BehaviorNode
{
    /// <summary>
    /// The explicit values are what get sent as the guidance id, so renumbering a member changes
    /// the step the server stores. The values run from 1 to 24, with no 0.
    /// </summary>
    public enum TutoEventType
    {
        FirstMoveSoldier = 1,
        LeadSoldiers = 2,
        ReachesCheckPoint1 = 3,
        KillsEnemyLeader1 = 4,
        KillsEnemyUnit1 = 5,
        ReachesCheckPoint2 = 6,
        DrawsToChangeTroopPosition = 7,
        PerformsFirstQuickCombo = 8,
        PickUpMedals = 9,
        GoesThroughPass = 10,
        ReachesCheckPoint3 = 11,
        KillsEnemyLeader2 = 12,
        KillsEnemyUnit2 = 13,
        GoesInsideEnemyBase = 14,
        CapturesEnemyBase = 15,
        KillsEnemyLeader3 = 16,
        KillsEnemyUnit3 = 17,
        CallsBackupUnits = 18,
        DrawLineToAdaptToEnemy1 = 19,
        KillsEnemyWave1 = 20,
        DrawLineToAdaptToEnemy2 = 21,
        KillsEnemyWave2 = 22,
        PickUpMedals1 = 23,
        CaptureAndDefendStrategicLocations = 24,
    };

    public TutoEventType EventType;
	
	public TutoEvent() 
	{
		
	}

    private void SaveGuideStep(int step)
    {
        cs.CSSetGuidanceIdReq msg = new cs.CSSetGuidanceIdReq();
        msg.GuidanceId = step;
        Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg(20105u, msg, OnCS_SET_GUIDANCEID_REQ);
    }

    /// <summary>
    /// Runs only after UpdateInternal has already returned Success. The response bytes are not
    /// read.
    /// </summary>
    private void OnCS_SET_GUIDANCEID_REQ(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result != cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        { Debug.LogWarning("CS_SET_GUIDANCEID_REQ failed"); return; }
    }
	
	protected override NodeState UpdateInternal(float dt)
	{
        SaveGuideStep((int)EventType);
		return NodeState.Success;
	}
	
	public override void Reset() {
		
	}

    protected override BehaviorNode CopyInternal()
    {
        TutoEvent node = new TutoEvent();
        node.EventType = this.EventType;
        return node;
    }
}
