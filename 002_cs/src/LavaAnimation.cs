/*
 * Animates lava visuals. LavaAnimablePart places its part at a random point on a ring around its
 * start spot and pauses its sprite animation for a short random delay. It repeats once a period
 * has passed and its child sprite has almost faded out, and it spins an optional child.
 * LavaAnimation turns its child on and off as the lava enters or leaves a widened view area,
 * keeping a shared count of visible lavas for the volcano ambiance.
 */
using System.Collections;
using UnityEngine;

public class LavaAnimablePart : MonoBehaviour
{
    public const float RandomRangeDelay = 0;
    public const float RandomRangeDelayMax = 0.4f;
    public const float RandomRangeX = .5f;
    public const float RandomRangeY = .5f;

    public const float PeriodDuration = .8f;

    public Transform child;

    public float RandomMoveCoefficient = 1;
    private float m_timer;
    private bool m_initialised;
    private Vector3 m_initialPosition;
    private exSprite m_spriteChild;
    private SpriteAnimable m_spriteAnimable;

    void OnEnable()
    {
        // The start position is captured only once, so repeated enables scatter around the
        // original spot and never drift.
        if (!m_initialised)
        {
            m_initialPosition = transform.localPosition;
            m_initialised = true;

            m_spriteChild = transform.GetChild(0).GetComponent<exSprite>();
            m_spriteAnimable = GetComponent<SpriteAnimable>();
        }

        m_timer = 0;
        StartCoroutine(SetRandomPosition());
    }

    IEnumerator SetRandomPosition()
    {
        // The radius is picked between 0.5 and RandomMoveCoefficient; with the default of 1 this
        // is 0.5 to 1 units on the x–z plane.
        float rayon = Random.Range(RandomRangeX, RandomMoveCoefficient);

        float angle = Random.Range(0, Mathf.PI * 2);
        transform.localPosition = m_initialPosition + new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * rayon;

        m_spriteAnimable.enabled = false;
        yield return new WaitForSeconds(Random.Range(RandomRangeDelay, RandomRangeDelayMax));
        m_spriteAnimable.enabled = true;
    }

    void Update()
    {
        m_timer += Time.deltaTime;

        if (m_timer > PeriodDuration)
        {
            // The part jumps only while its sprite is nearly transparent (alpha below 0.05), so
            // the move is not seen; otherwise the timer keeps running.
            if (m_spriteChild.color.a < 0.05)
            {
                m_timer = 0;
                StartCoroutine(SetRandomPosition());
            }
        }

        // The child spins three full turns per second of timer and restarts its angle on each
        // reset.
        if (child != null)
            child.transform.localRotation = Quaternion.Euler(30, 45, m_timer * 360 * 3);
    }
}

public class LavaAnimation : MonoBehaviour
{
    static int s_visibleLavas;
    GameObject child;
    bool m_isOnScreen;

    void Awake()
    {
        child = transform.GetChild(0).gameObject;
        // Each instance's Awake sets the shared count back to 0.
        s_visibleLavas = 0;
    }

    private void Update()
    {
        if (MatchBattleGamePlay.Instance == null || ClassicGameplay.Instance.State == ClassicGameplay.GameState.Ready)
            return;

        var viewportPoint = Camera.main.WorldToViewportPoint(transform.position);
        // The visible area is widened: x in [-0.2, 1) and y in [-0.5, 1.1) of the viewport count
        // as on screen.
        if (viewportPoint.x < -.2f || viewportPoint.x >= 1 || viewportPoint.y >= 1.1f || viewportPoint.y < -.5f)
        {
            // The count changes only on a transition, so it is not incremented or decremented
            // twice for the same lava.
            if (m_isOnScreen)
            {
                m_isOnScreen = false;
                child.SetActive(false);

                s_visibleLavas--;
                Volcano.Instance.UpdateLavaAmbiance(s_visibleLavas);
            }
        }
        else
        {
            if (!m_isOnScreen)
            {
                m_isOnScreen = true;

                s_visibleLavas++;
                Volcano.Instance.UpdateLavaAmbiance(s_visibleLavas);

                child.SetActive(true);
            }
        }
    }
}
