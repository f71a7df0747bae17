/*
 * A shield sprite that follows Owner on each logic-update tick and destroys itself once Owner is
 * null. While the Idle animation plays, the alpha of the visual and the shadow fades toward 0.5
 * when on line and toward 0 otherwise. SetIsOnLine sets that flag and plays the start or end sound
 * only when it changes.
 */
using UnityEngine;

public class PsychoShield : MonoBehaviour
{
    /// <summary>
    /// Despite the name, this is a rate: alpha changes by this much per second, so going from 0 to
    /// 0.5 takes one second.
    /// </summary>
    public float AlphaFadeTime = 0.5f;

    public MercenaryVersion3FiveBullet Owner;
    public GameObject Shadow;
    public GameObject Visual;

    private bool m_destroyed;
    private SpriteAnimable m_spriteAnimator;
    private float m_curentAlpha = 0f;
    private bool m_onLine = false;
    private Material m_shadowSprite;
    private exSprite m_visualSprite;

    void Awake()
    {
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    // Use this for initialization
    void Start()
    {
        m_shadowSprite = Shadow.gameObject.renderer.material;
        m_visualSprite = Visual.GetComponent<exSprite>();
        m_spriteAnimator = GetComponent<SpriteAnimable>();
    }

    void LogicUpdate(float dt)
    {
        if (Owner == null)
        {
            Destroy(gameObject);
            return;
        }

        transform.position = Owner.Position;

        if (m_spriteAnimator != null && m_spriteAnimator.GetCurrentAnimation() != null && m_spriteAnimator.GetCurrentAnimation().Name == "Idle")
        {
            if (m_onLine)
            {
                m_curentAlpha = Mathf.Clamp(m_curentAlpha + AlphaFadeTime * dt, 0f, 0.5f);
            }
            else
            {
                m_curentAlpha = Mathf.Clamp(m_curentAlpha - AlphaFadeTime * dt, 0f, 0.5f);
            }
            m_visualSprite.color = new Color(m_visualSprite.color.r, m_visualSprite.color.g, m_visualSprite.color.b, m_curentAlpha);
            m_shadowSprite.color = new Color(m_shadowSprite.color.r, m_shadowSprite.color.g, m_shadowSprite.color.b, m_curentAlpha);
        }
        else
        {
            // Outside Idle, the alpha value is reset to 0.5 without touching the sprites, so the
            // next Idle tick starts from full.
            m_curentAlpha = 0.5f;
        }
    }

    public void PlayAnimation(string bump)
    {
        // Once RemoveMe has run, calls are ignored.
        if (m_destroyed)
        {
            return;
        }

        // Only the Bump animation plays the impact sound.
        if (bump == "Bump")
        {
            AudioController.Play("Fight_Merc_PsychoCanons_ShieldImpact");
        }
        m_spriteAnimator.PlayAnimation(bump);
    }

    public void SetIsOnLine(bool onLine)
    {
        if (onLine != m_onLine)
        {
            if (onLine)
            {
                AudioController.Play("Fight_Merc_PsychoCanons_StartShield");
            }
            else
            {
                AudioController.Play("Fight_Merc_PsychoCanons_ShieldEnd");
            }
        }
        m_onLine = onLine;
    }

    public bool IsOnLine()
    {
        return m_onLine;
    }

    public void RemoveMe()
    {
        m_destroyed = true;
        Destroy(gameObject);
    }
}
