/*
 * Abstract base for logic-driven bullets: the constructor creates a parts container and adds a
 * PartBullet to it, which Bullet and PartsContainer expose, while subclasses supply the per-tick
 * logic and rendering. The working flag starts true and is cleared by DestroySelf.
 */
using UnityEngine;
using LockStep;


public abstract class BaseBullet : IBullet, IPartsContainerHolder,LockStep.IStateHash  {
    #region IBullet interface
    public abstract void RenderStateUpdate(float dt);

    public abstract void LogicUpdate(float dt);
    
    #endregion

    #region IPartsContainerHolder implementation
    public IPartsContainer PartsContainer
    {
        get
        {
            return m_partsContainer;
        }
    }
    #endregion

    protected bool m_isWorking;
    private IPartsContainer m_partsContainer;
    private PartBullet m_bullet;
    public BaseBullet()
    {
        m_isWorking = true;
        m_partsContainer = new PartsContainer();
        // AddPart returns the new part, so it is stored once here instead of being looked up on
        // each access.
        m_bullet = PartsContainer.AddPart<PartBullet>();
    }

    /// <summary>
    /// logic-part : bullet
    /// </summary>
    public PartBullet Bullet
    {
        get
        {
            return m_bullet;
        }
    }

    public virtual void DestroySelf()
    {
        m_isWorking = false;
    }

    public virtual bool IsWorking()
    {
        return m_isWorking;
    }

    public int GetStateHash()
    {
       // The lock-step hash is taken from the bullet part's position alone.
       return m_bullet.Position.GetStateHash();
    }
}
