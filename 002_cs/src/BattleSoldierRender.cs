/*
 * Render side of a battle soldier. It loads the soldier's scene object and its Animation. Each
 * RenderUpdate places that object between the previous and current logic position and rotation,
 * using the render manager's interpolation alpha. BattleSoldier calls Walk, Stop, Hit and Kill
 * from its logic.
 */
using UnityEngine;

public class BattleSoldierRender : UnitRender
{
    protected BattleSoldierMonoBehavior m_soldierMono;
    protected Animation m_animation;
    protected bool m_isKilled;

    public MemoryValue<Vector3> LogicPosition = new MemoryValue<Vector3>();
    public MemoryValue<Quaternion> LogicRotation = new MemoryValue<Quaternion>();

    /// <summary>
    /// The constructor calls the virtual InitSoldierMono, so a subclass's LoadSoldierMono override
    /// runs before that subclass's own constructor body. InitAnimation then needs the loaded
    /// object's Model.
    /// </summary>
    public BattleSoldierRender()
        : base()
    {
        InitSoldierMono();
        InitAnimation();
    }

    public virtual void InitSoldierMono()
    {
        m_soldierMono = LoadSoldierMono();
    }

    public virtual BattleSoldierMonoBehavior LoadSoldierMono()
    {
        return null;
    }

    /// <summary>
    /// Loads the named resource. If the prefab carries a PoolObject it is spawned through
    /// PoolManager; otherwise it is instantiated at the origin. Returns the
    /// BattleSoldierSonMonoBehavior found on the result.
    /// </summary>
    public BattleSoldierMonoBehavior LoadMonoByPrefabName(string name)
    {
        Object assetObject = Resources.Load(name);
        GameObject soldierGameObject;
        if((assetObject as GameObject).GetComponent<PoolObject>() != null)
        {
            soldierGameObject = PoolManager.Spawn(assetObject as GameObject);
        }
        else
        {
            soldierGameObject = Object.Instantiate(assetObject, UnityEngine.Vector3.zero, Quaternion.identity) as GameObject;
        }
        BattleSoldierSonMonoBehavior sonMono = soldierGameObject.GetComponent<BattleSoldierSonMonoBehavior>();
        return sonMono;
    }

    public override void RenderUpdate(float dt)
    {
        if (m_soldierMono == null)
        {
            return;
        }
        // After Kill, the object stays at its last interpolated pose.
        if (m_isKilled)
        {
            return;
        }
        base.RenderUpdate(dt);
        Quaternion rotation = Quaternion.Lerp(LogicRotation.PreValue, LogicRotation.CurValue, BattleRenderManager.InterpolationAlpha);
        Vector3 forward = rotation * Vector3.forward;
        m_soldierMono.transform.rotation = rotation;
        float lerp = BattleRenderManager.InterpolationAlpha;
        // Blends the positions by hand with the same alpha as the rotation: alpha 0 gives PreValue
        // and alpha 1 gives CurValue.
        m_soldierMono.transform.position = LogicPosition.CurValue * lerp + LogicPosition.PreValue * (1 - lerp);
    }

    public void InitAnimation()
    {
        m_animation = m_soldierMono.Model.GetComponent<Animation>();
    }

    public virtual void Walk()
    {

        // Starts the walk clip only when nothing is playing, so calling Walk every tick does not
        // restart it.
        if (m_animation != null && !m_animation.isPlaying)
        {
            m_animation.Play("walk");
        }
    }

    public virtual void Stop()
    {
        if (m_animation != null)
        {
            m_animation.Stop();
        }
    }

    public override void Hide()
    {
        m_soldierMono.gameObject.SetActive(false);
    }

    public override void Show()
    {
        m_soldierMono.gameObject.SetActive(true);
    }

    public virtual void Kill()
    {
        m_isKilled = true;
    }

    public virtual void Hit()
    {
    }
}
