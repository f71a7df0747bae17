/// <summary>
/// Base class of the unit animations
/// </summary>
public abstract class UnitAnimation
{
	#region Field

	public string Name;
	public float WaitOffset;

	#endregion

	#region Methods

	/// <summary>
	/// Constructor of the UnitAnimation class
	/// </summary>
	/// <param name="name">Name of the animation</param>
	/// <param name="waitOffset">Wait offset</param>
	protected UnitAnimation(string name, float waitOffset = 0)
	{
		Name = name;
		WaitOffset = waitOffset;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	/// <param name="unit">the unit to update</param>
	/// <param name="deltaTime">Delta Time.</param>
	public bool Update(object unit, float deltaTime)
	{
		WaitOffset -= deltaTime;
		if (WaitOffset > 0)
		{
			return true;
		}
		return UpdateInternal(unit, deltaTime);
	}

	/// <summary>
	/// Updates the internal.
	/// </summary>
	/// <param name="unit">Update an object.</param>
	/// <param name="deltaTime">Delta time.</param>
	protected abstract bool UpdateInternal(object unit, float deltaTime);

	public virtual bool Dispose()
	{
		return false;
	}

	public virtual bool ApplyEffect(object unit)
	{
		return false;
	}

	#endregion
}
