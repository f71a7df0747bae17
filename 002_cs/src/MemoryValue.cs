/// <summary>
/// Keeps the latest value and the one before it, for interpolating between logic steps. The first
/// set after construction or Reset writes the value to both, so they start out equal; each later
/// set moves the current value into PreValue.
/// </summary>
public class MemoryValue<T>
    where T : struct
{
    private T m_curValue;
    private T m_preValue;
    private bool m_isFirstSet = true;

    public T Value
    {
        set
        {
            if (m_isFirstSet)
            {
                m_isFirstSet = false;
                m_preValue = value;
            }
            else
            {
                m_preValue = m_curValue;
            }
            m_curValue = value;
        }
    }
    public T CurValue
    {
        get { return m_curValue; }
    }
    public T PreValue
    {
        get { return m_preValue; }
    }

    public void Reset()
    {
        m_isFirstSet = true;
    }
}
