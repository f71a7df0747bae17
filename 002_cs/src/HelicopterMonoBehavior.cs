/*
 * Holds inspector-set tuning values and scene references for one hive helicopter, read by the
 * Helicopter unit, and creates that unit through the factory hook.
 */
using System;
using UnityEngine;
public class HelicopterMonoBehavior : UnitMonoBehaviour {
    public float RandomShootAreaWidth;
    public float RandomShootAreaHeight;
    public float RandomDyingAreaWidth;
    public float RandomDyingAreaHeight;

    public AnimationCurve BombTrajectoryY;

    [Header("Object References")]
    public exSprite VisualSprite;
    public exSprite PropellerSprite;
    public Transform FlyingObjectsParent;
    public Transform ShellParent;
    public GameObject Shadow;
    public string TextureName;
    public string[] PropellerTextureNames;

    [Header("Shoot")]
    public float ShootDistanceMax = 9f;
    public float DamagingAreaRadius = 3.5f;
    public float DistanceShootInDirection = 9f;

    [Header("Move")]
    public float SpeedCoeff = 1f;
    public float FlyingSpeedLoading = 2f;
    public float FlyingSpeedLoaded = 5f;
    public float FlyingSpeedFallingDeath = 3f;
    public float FallingSpeed = 2.5f;
    
    /// <summary>
    /// Curve percent after a drop at which the pass counts as finished.
    /// </summary>
    public float PercentReload = 0.9f;
    public float SmoothCoefficient = 12f;
    [Tooltip("0 : La recharge est très lente ; Infinity : La recharge va très vite")]
    public float ProgressCircleSpeed = 8.34f;
    public float GoingDownReloadingSpeed = 8f;
    /// <summary>
    /// Chain spacing, squared for follower speed control and scaled by ID for the drop distance.
    /// </summary>
    public float DistanceBetweenHelicopters = 7f;
    /// <summary>
    /// Seconds per chain position before an eased speed change snaps to its target.
    /// </summary>
    public float DelayBetweenHelicopters = 0.4f;
    public float DelayBeforeShooting = 0.2f;
    public float BeforeShootingSpeed = 4f;
    public float DistanceShoot = 1.75f;

    [Header("Animation Design")]
    public float FlyingHeightVariationFrequency = 10;
    public float RandomHeightAmplitude = 1.5f;
    public float MaxFlyingHeight = 5.5f;
    public float SelfRotationSpeed = 0.5f;
    public float SelfRotationAmplitude = 45f;
    public float BonusRotationAmplitudeLaunchingBomb = 10f;
    public float BombAnimationDuration = 0.25f;
    public float LaunchingHeightGain = 15;
    public float SpeedComingBackToHeight = 40;

    /// <summary>
    /// Each behaviour gets its own Helicopter instance.
    /// </summary>
    protected override Unit CreateUnit()
    {
        return new Helicopter();
    }

}
