/*
 * Extends the turret component with warning and attack circles, a warning-range offset and
 * death-shake settings, and creates a TowerAoe unit as its logic.
 */
using UnityEngine;

public class TowerAoeMonoBehavior : TurretMonoBehavior
{
    public GameObject BaseRotationObj;
    public GameObject RotationObj;
    public GameObject[] ColorObj;
    public GameObject ObjWarningCircle;
    public GameObject ObjAttackCircle;

	[Header("用来计算炮塔的警告范围的偏移量")]
    public float WarningOffset = 10;
    [Header("炮塔死亡震动时间")]
    public float ShakeTime = 0.3f;
    [Header("炮塔死亡震动强度")]
    public float ShakeForce = 2;

    protected override Unit CreateUnit()
    {
        return new TowerAoe();
    }
}
