/*
 * Plain knockback data that PartBullet fills: scaled direction, start position, phase, remaining
 * time.
 */
using UnityEngine;
using LockStep;

public class PushUnit
{
    #region Attributes

    public enum PushState
    {
        Push,
        Back
    }

    public Vector3 Direction;
    public Vector3 InitialPosition;
    public PushState State;
    public float Timer;

    #endregion
}
