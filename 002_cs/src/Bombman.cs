/// <summary>
/// 自爆仔
/// </summary>
public class BombMan : Unit
{
    public BombMan()
    {
    }


    public override float Spacing
    {
        get
        {
            return 2.0f;
        }
    }

    public override float Radius
    {
        get
        {
            return 2.0f;
        }
    }

    public override bool HasDestination
    {
        get { return false; }
    }

    /// <summary>
    /// Empty because BombManMonoBehaviour moves this unit by writing its Position directly;
    /// HasDestination is always false.
    /// </summary>
    public override void LogicUpdate(bool stopMove, float dt)
    {
    }

    public override void Stop()
    {
    }

    public override bool IgnoreCenterOfMass
    {
        get
        {
            return true;
        }
    }

    public override bool IsLivingThing
    {
        get
        {
            return false;
        }
    }

    public override void Initialize()
    {
        // Set before base.Initialize: the bomb cannot be targeted and is not killed on touch.
        KillOnTouch = false;
        Targetable = false;
        base.Initialize();
    }

    protected override void InternalKill()
    {
        base.InternalKill();
        // A killed bomb unit is destroyed at once.
        Destroy();
    }
}
