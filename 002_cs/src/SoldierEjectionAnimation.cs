/*
 * Three-phase animation that throws a soldier sprite and drops it. The sprite rises along a
 * direction while spinning, holds in the air, then falls until its time runs out and the render is
 * hidden. UpdateInternal is driven with a SoldierRender as its object argument and returns false
 * once finished. Sounds play at construction and when the fall starts. An optional shadow object
 * can be shown, and is destroyed by HideShadow or Dispose.
 */
using UnityEngine;

public class SoldierEjectionAnimation : UnitAnimation
{
    #region Public Variables

    /// <summary>
    /// Neither speed is set by the constructor, so both stay zero unless the caller assigns them.
    /// </summary>
    public float UpSpeed;
    public float FallSpeed;

    #endregion

    #region Constructor

    public SoldierEjectionAnimation(string name, Vector3 direction, float upTime, float airTime, float fallenTime) : base(name)
    {
        AudioController.Play("Fight_Veh_SlagTrap_SoldierEjection");
        m_direction = direction;
        m_upDuration = upTime;
        m_waitingInAir = airTime;
        m_waitingFalling = fallenTime;
        m_timer = 0;
    }

    #endregion

    public override bool Dispose()
    {
        if (m_shadow != null)
        {
            Object.Destroy(m_shadow);
        }
        return false;
    }

    #region Animation Implementation

    private void Init(SoldierRender render)
    {
        m_render = render;
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        // The first update caches the render from objUpdate; an argument that isn't a
        // SoldierRender leaves m_render null.
        if (!m_isInit)
        {
            Init(objUpdate as SoldierRender);
            m_isInit = true;
        }

        m_timer += deltaTime;

        switch (m_state)
        {
            case State.GoingUp:
                // Offset scales with elapsed phase time: UpSpeed 5 at 0.2 s gives 1 unit along
                // m_direction, and rotation reaches -100 degrees.
                m_render.DrawingOffset = m_direction * UpSpeed * m_timer;
                m_render.Rotation = m_timer * -500;
                if (m_timer > m_upDuration)
                {
                    m_render.Rotation = -180;
                    m_state = State.WaitingInAir;
                    m_timer = 0;
                }
                break;
            case State.WaitingInAir:
                if (m_timer > m_waitingInAir)
                {
                    m_render.DrawingOffset = new Vector3(0, m_render.DrawingOffset.y, 0);
                    m_state = State.GoingDown;
                    AudioController.Play("Fight_Veh_SlagTrap_SoldierLanding");
                    m_timer = 0;
                }
                break;
            case State.GoingDown:
                if (m_timer > m_waitingFalling)
                {
                    m_render.DrawingOffset = Vector3.zero;
                    m_render.Hide();
                    return false;
                }

                // The fall is integrated per frame from deltaTime, while the rise scales total
                // phase time.
                m_render.DrawingOffset -= Vector3.up * deltaTime * FallSpeed;
                break;
        }

        return true;
    }

    #endregion

    #region Public Functions

    public void ShowShadow(Vector3 position)
    {
        m_shadow = GameObjectExtension.Instantiate("ShadowCircle", position, Quaternion.Euler(30, 45, 0));
        m_shadow.GetComponent<TweenAlpha>().enabled = true;
        m_shadow.GetComponent<TweenScale>().enabled = true;
    }

    public void HideShadow()
    {
        if (m_shadow != null)
            Object.Destroy(m_shadow);
    }

    #endregion

    #region Data Members

    private enum State
    {
        GoingUp,
        WaitingInAir,
        GoingDown
    }

    private SoldierRender m_render;
    private State m_state = State.GoingUp;
    private bool m_isInit = false;
    private float m_timer = 0.0f;

    private Vector3 m_direction;
    private float m_upDuration;
    private GameObject m_shadow;
    float m_waitingInAir;
    float m_waitingFalling;

    #endregion
}
