/// <summary>
/// Base class for a unit part: it keeps the container it belongs to and gives empty virtual Start,
/// Over and Update hooks. PartsContainer sets Container before calling Start, calls Over on removal
/// and calls Update on every tick.
/// </summary>
public class Part : IPart
{
    protected IPartsContainer m_container;
    
    public Part()
    {

    }

    public IPartsContainer Container
    {
        get
        {
            return m_container;
        }
        set
        {
            m_container = value;
        }
    }

    public virtual void Start()
    {

    }

    public virtual void Over()
    {

    }

    public virtual void Update(float dt)
    {

    }
}
