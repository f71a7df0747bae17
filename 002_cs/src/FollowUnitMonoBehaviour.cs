/*
 * Each frame, moves this object to the followed unit's position plus a fixed offset, and does
 * nothing while no unit is set.
 */
using UnityEngine;

public class FollowUnitMonoBehaviour : MonoBehaviour
{
    #region Properties

    public Unit UnitToFollow { get; set; }
    public Vector3 Offset { get; set; }

    #endregion

    #region Event Functions

    void Update()
    {
        if (UnitToFollow != null)
        {
            transform.position = UnitToFollow.Position + Offset;
        }
    }

    #endregion        
}
