using UnityEngine;
using dataconfig;

/// <summary>
/// Payload of MSG_BATTLE_UNIT_KILLED: the dead unit, and who killed it (teamType and faction are the
/// killer's).
/// </summary>
public class UnitKilledMsg
{
    public BattleUnit UnitInfo;
    public string name;
    public int UnitIndex;
    public bool IsLeader;
    public CorePlayPlayerTag PlayerTag;
    public Vector3 position;
    public AttackerStamp AtckerStamp;
    public BattleUnit KillerInfo;
    public int killerFactionId;
    public UnitTeamType teamType;
}
