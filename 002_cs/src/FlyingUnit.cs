/// <summary>
/// Abstract Unit subtype whose protected constructor lets only derived classes construct it.
/// </summary>
public abstract class FlyingUnit : Unit
{
    protected FlyingUnit() { }
}
