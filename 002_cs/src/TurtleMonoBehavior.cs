/*
 * Unity component that holds a turtle's scene references and tuning values: body objects, death
 * effect, door curve and durations, shot settings, and random ranges for the wave animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class TurtleMonoBehavior : UnitMonoBehaviour 
{
    [Header("Turtle object")]
    public List<GameObject> TurtleGameObjects;
    public GameObject TurtleDoorPivot;

    [Header("Turtle movement")]
    public float MoveDetectionRange;

    [Header("Turtle death")]
    public TurtleDeathFx TurtleDeathFxGameObject;

    public AnimationCurve TurtleDoorAnimationCurve;

    /// <summary>
    /// Fields under this header are written from gameplay rather than edited as configuration.
    /// </summary>
    [Header("In game info")]
    public float InGameLife;
    public int InGameIndex;
    public bool Focusable;
    public bool CanBackToDefense = true;

    /// <summary>
    /// Of these shot fields, Turtle reads only BulletSpeed and TurtleDeathFlashDuration.
    /// </summary>
    [Header("Turtle shoot")]
    public int ShootDamage = 1000;
    public float BulletSpeed = 45f;
    public float BulletDistance = 80f;
    public float TimeToCloseDoor = 6;
    public bool StopToShoot = true;

    public float TurtleDeathFlashDuration = 0.2f;

    [Header("Turtle door animation")]
    public float TurtleDoorAnimationOpenDurationMin = 0.1f;
    public float TurtleDoorAnimationOpenDurationMax = 0.5f;
    public float TurtleDoorAnimationCloseDuration = 0.1f;

    [Header("Turtle animation")]
    public float TurtleUpDownMin = 0.3f;
    public float TurtleUpDownMax = 0.5f;
    public float TurtleRightLeftAngleXMin = 4.0f;
    public float TurtleRightLeftAngleXMax = 8.0f;
    public float TurtleRightLeftAngleYMin = 2.0f;
    public float TurtleRightLeftAngleYMax = 5.0f;
    public float TurtleRightLeftAngleZMin = 5.0f;
    public float TurtleRightLeftAngleZMax = 10.0f;
    public float TurtleRightLeftPhasePeriod = 0.3f;

    /// <summary>
    /// Supplies the Turtle logic object that runs alongside this component.
    /// </summary>
    protected override Unit CreateUnit()
    {
        return new Turtle();
    }
}
