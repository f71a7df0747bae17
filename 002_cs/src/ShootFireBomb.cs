/*
 * Straight-flying fire bomb whose logic lives in a PartBullet. Each logic tick moves the bullet by
 * Velocity, records the position for rendering and runs a range attack until LifeTime drops below
 * zero. Update draws the bomb between the last two recorded positions.
 */
using UnityEngine;

public class ShootFireBomb : MonoBehaviour, IBullet, IPartsContainerHolder
{
    public float Speed = 20.0f;
    public float DamageRadius = 2.0f;
    public float LifeTime = 5.0f;


    private MemoryValue<Vector3> RenderPosition = new MemoryValue<Vector3>();
    private bool m_isWorking = true;
    private Color m_myColor;
    private Color m_theirColor;

    /// <summary>
    /// Each instance owns its parts; Bullet looks the PartBullet up on every access.
    /// </summary>
    private IPartsContainer m_partsContainer = new PartsContainer();
    public IPartsContainer PartsContainer
    {
        get { return m_partsContainer; }
    }
    public PartBullet Bullet { get { return this.PartsContainer.GetPart<PartBullet>(); } }

    /// <summary>
    /// Adding the part here lets Initialize use Bullet; the tick subscription also starts before
    /// Initialize runs.
    /// </summary>
    void Awake()
	{
        this.PartsContainer.AddPart<PartBullet>();
        Messenger.AddListener<float>(MSG_DEFINE.MSG_COREPLAY_LOGIC_UPDATE, LogicUpdate);
    }

	/// <summary>
	/// Example: Speed 20 moves the bomb 1 unit on a 0.05 tick and about 100 units over the default
	/// 5 second life. A zero direction normalizes to zero, so the bomb would not move.
	/// </summary>
	public void Initialize(Unit source, Unit target, int attackIndex, Vector3 direction)
	{
		Bullet.Initial(transform.position, source, target, attackIndex, this);
        Bullet.DamageRange = (FInt)DamageRadius;
        Bullet.Velocity = direction.normalized * Speed;

        transform.rotation = Quaternion.LookRotation(-Bullet.Velocity);

        // Viewer-relative colors: a bomb from the controlled player's faction takes the player
        // color as its own.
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
    }

    void SetColor(Transform parent)
    {
        int childCount = parent.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = parent.GetChild(i);
            MeshRendererColor meshColor = child.GetComponent<MeshRendererColor>();
            if (meshColor != null)
            {
                meshColor.SetColor(m_myColor, m_theirColor);
            }
            SetColor(child);
        }
    }

	private void LogicUpdate (float dt)
	{
        LifeTime -= dt;
        Bullet.Position += Bullet.Velocity * dt;

        RenderPosition.Value = Bullet.Position;

        if (LifeTime < 0.0f)
        {
            DestroySelf();
        }
        else
        {

            // Attacks on every tick while alive; a hit does not end the flight.
            Bullet.DoRangeAttack(false);
        }
	}

    void Update()
    {
        // The interpolation alpha blends the previous and current logic positions so motion looks
        // smooth between ticks.
        transform.position = Vector3.Lerp(RenderPosition.PreValue, RenderPosition.CurValue, BattleRenderManager.InterpolationAlpha);
    }

    /// <summary>
    /// Removing the listener right away stops ticks before the deferred Destroy completes.
    /// </summary>
    public void DestroySelf()
    {
        m_isWorking = false;
        Destroy(gameObject);
        Messenger.RemoveListener<float>(MSG_DEFINE.MSG_COREPLAY_LOGIC_UPDATE, LogicUpdate);
    }

    public bool IsWorking()
    {
        return m_isWorking;
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<float>(MSG_DEFINE.MSG_COREPLAY_LOGIC_UPDATE, LogicUpdate);
       
    }
}
