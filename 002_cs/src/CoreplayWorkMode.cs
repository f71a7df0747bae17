/// <summary>
/// Where CorePlayManager takes its lockstep frames from: the live LockStepManager or a replay.
/// </summary>
public enum CoreplayWorkMode
{
    Normal,
    Replay,
}
