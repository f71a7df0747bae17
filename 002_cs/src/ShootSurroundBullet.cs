/*
 * A blade that orbits its source unit. Its offset first grows along its velocity until it reaches
 * RoundRadius, and both the velocity and the offset turn every tick. It stops on its first
 * successful range attack or when LifeTime runs out. DestroySelf swaps in the explosion effect and
 * returns the object to PoolManager one second later through the core coroutine manager.
 * Initialize resets the orbit and subscription so that pooled instances can be reused.
 */
using System.Collections;
using UnityEngine;

public class ShootSurroundBullet : MonoBehaviour,IBullet,IPartsContainerHolder {

    public float Speed = 20f;
    public float DamageRadius = 2f;
    public float LifeTime = 200f;
    public float RoundRadius = 10f;

    public GameObject objBulletEffect;
    public GameObject objExplodeEffect;

    MemoryValue<Vector3> RenderPosition = new MemoryValue<Vector3>();
    /// <summary>
    /// Awake overrides this initialiser to false, so the bullet is inactive until Initialize.
    /// </summary>
    private bool m_isWorking = true;
    private Vector3 m_round = Vector3.zero;

    private Color m_myColor;
    private Color m_theirColor;
    
    IPartsContainer m_partsContainer = new PartsContainer();

    public IPartsContainer PartsContainer
    {
        get
        {
            return m_partsContainer;
        }
    }

    public PartBullet Bullet { get { return PartsContainer.GetPart<PartBullet>(); } }

    void Awake ()
    {
        this.PartsContainer.AddPart<PartBullet>();
        m_isWorking = false;
    }

    public void Initialize(Unit source,Unit target,int attackIndex, Vector3 direction) {
        Bullet.Initial(transform.position,source,target,attackIndex,this);
        Bullet.DamageRange = DamageRadius;
        Bullet.Velocity = direction.normalized * Speed;
        m_isWorking = true;
        m_round = Vector3.zero;

        // Removing before adding prevents a double subscription when a pooled instance is
        // initialised again.
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);

        if (source.Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            m_myColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            m_theirColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);

        }
        else
        {
            m_myColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            m_theirColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }

        


        SetColor(transform);

        objBulletEffect.SetActive(true);
        objExplodeEffect.SetActive(false);
    }

    void SetColor(Transform parent)
    {
        int children = parent.childCount;
        for (int i = 0; i < children; i++)
        {
            Transform child = parent.GetChild(i);
            MeshRendererColor meshRendererColor = child.GetComponent<MeshRendererColor>();
            if (meshRendererColor != null)
            {
                meshRendererColor.SetColor(m_myColor, m_theirColor);
            }
            SetColor(child);
        }
    }

    void LogicUpdate(float dt)
    {
        if (!m_isWorking)
        {
            return;
        }
        // The radius grows only while it is shorter than RoundRadius. For example, at Speed 20 it
        // passes 10 after about half a second and then stops growing.
        if (m_round.sqrMagnitude < RoundRadius * RoundRadius)
        {
            m_round += Bullet.Velocity * dt;
        }
        // The turn is dt * Speed * 5 degrees per tick. For example, Speed 20 with dt 0.1 gives 10
        // degrees.
        float changeAngle = dt * Speed * 5f;

        Bullet.Velocity = Quaternion.Euler(0, changeAngle, 0) * Bullet.Velocity;
        m_round = Quaternion.Euler(0, changeAngle, 0) * m_round;
        // The position is recomputed from the source every tick, so the orbit follows the unit as
        // it moves.
        Bullet.Position = Bullet.Source.Position + m_round;
        RenderPosition.Value = Bullet.Position;
        transform.LookAt(Bullet.Source.Position);

        LifeTime -= dt;
        if (LifeTime < 0f)
        {
            DestroySelf();
            return;
        }
        // The first tick on which DoRangeAttack reports true ends the bullet.
        if (Bullet.DoRangeAttack(false))
        {
            DestroySelf();
        }
    }

    void Update()
    {
        transform.position = Vector3.Lerp(RenderPosition.PreValue, RenderPosition.CurValue, BattleRenderManager.InterpolationAlpha);
    }

    public void DestroySelf()
    {
        m_isWorking = false;
        m_round = Vector3.zero;
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);        
        objBulletEffect.SetActive(false);
        objExplodeEffect.SetActive(true);
        // The object is left in place for one second so that the explosion effect can play, and it
        // is then despawned to the pool rather than destroyed.
        CorePlayManager.CoroutineMgr.RunCoroutine(DespawnLater());
    }

    System.Collections.Generic.IEnumerator<float> DespawnLater(float delay = 1f)
    {
        yield return CorePlayManager.CoroutineMgr.WaitForSeconds(delay);
        PoolManager.Despawn(gameObject);
    }

    public bool IsWorking()
    {
        return m_isWorking;
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }
}
