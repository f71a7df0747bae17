/// <summary>
///部队拆分时的候选，按匹配因子排序
/// </summary>
public class SplitCandidate : System.IComparable<SplitCandidate> 
{
	/// <summary>
	///记录的兵种ID
	/// </summary>
	public int m_id;
	
	/// <summary>
	///每个兵种的匹配因子去寻找最优解
	/// </summary>
	public float m_matchingFactor;

    /// <summary>
    /// Stores a unit type id with its matching factor for ranking split options.
    /// </summary>
    public SplitCandidate(int id, float matchingFactor)
	{
		m_id = id;

		m_matchingFactor = matchingFactor;
    }

    /// <summary>
    /// Returns 0 for equal factors; ascending sort puts the lowest factor
    /// first.
    /// </summary>
    public int CompareTo(SplitCandidate other) 
	{
	    if (m_matchingFactor > other.m_matchingFactor)
	    {
            return 1;
        }

	    return m_matchingFactor.CompareTo(other.m_matchingFactor);
	}    
}
