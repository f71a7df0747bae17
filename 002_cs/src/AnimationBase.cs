/// <summary>
/// The base for Animable's animations: Update runs once CurrentTimer reaches StartTimer and returns
/// true to keep running, and Copy clones the settings.
/// </summary>
public abstract class AnimationBase
{
    public float CurrentTimer;

    public float StartTimer;

    public abstract bool Update(Animable animable);

    public abstract AnimationBase Copy();

    protected AnimationBase()
    {
    }

    protected AnimationBase(float startTimer)
    {
        StartTimer = startTimer;
    }
}
