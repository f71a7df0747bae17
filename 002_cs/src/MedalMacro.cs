/*
 * Moves a medal sprite and its shadow. For the first Timer seconds the medal drifts at constant
 * speed; after that it decelerates and the shadow appears. Draw depth follows height so lower
 * medals draw over higher ones. When LevelCreation's DarkMoney is set, the medal is dimmed once
 * and the scoring loops stop.
 */
using UnityEngine;

public class MedalMacro : MonoBehaviour {

    public GameObject Shadow;
    public float Speed = 1;
    public float DirectionX;
    public float SlowSpeedY = 200;
    public float Timer = 0.2f;

    private UISprite m_sprite;
    public UISprite Sprite
    {
        get
        {
            // Looks up the UISprite on first access and caches it.
            if (m_sprite == null)
            {
                m_sprite = this.GetComponent<UISprite>();
            }

            return m_sprite;
        }
    }

    //-----------------------------------------------------------------
    private UISprite m_shadowSprite;
    private float m_currentSpeedFactor = 0; 
	private float	m_timer = 0;
    /// <summary>
    /// Shared by all medals; Start wraps it back to 0 once it reaches 250.
    /// </summary>
    private static int s_medalCountID;

    //-----------------------------------------------------------------
    private bool darken;
	void Start () 
    {
        m_currentSpeedFactor = 1f;
		m_shadowSprite = Shadow.GetComponent<UISprite>();
        if (s_medalCountID >= 250)
        {
            s_medalCountID = 0;
        }
	}
	
	void Update () 
    {
        // Lower positions draw on top, and the shadow is always one below. At y = -50 the sprite
        // gets depth -950 and the shadow -951.
        Sprite.depth = -1000 - (int)transform.localPosition.y;
        m_shadowSprite.depth = -1001 - (int)transform.localPosition.y;
        // darken makes this run once per medal. RGB is halved while alpha is kept.
        if (LevelCreation.Instance.DarkMoney && darken == false)
        {
            Sprite.color = new Color(0.5f, 0.5f, 0.5f, Sprite.color.a);
            darken = true;
            AudioController.Stop("Gui_Macro_Scoring_Prism_Lp");
            AudioController.Stop("Gui_Macro_Scoring_Medal_Lp");
        }
        m_shadowSprite.alpha = Sprite.alpha;
        // Once Timer has passed, m_timer stops advancing, so this branch runs every frame from
        // then on.
        if (m_timer > Timer)
        {
            // The factor starts at 1 and loses 0.95 per second with no floor here, reaching 0
            // after about 1.05 s.
            m_currentSpeedFactor -= Time.deltaTime * 0.95f;
			// Horizontal drift is scaled by 1.5, and the vertical fall uses SlowSpeedY instead of
			// Speed.
			transform.localPosition = new Vector3(transform.localPosition.x + DirectionX * Time.deltaTime* m_currentSpeedFactor * 1.5f
                                            ,transform.localPosition.y - (Time.deltaTime * SlowSpeedY * m_currentSpeedFactor)
                                            ,transform.localPosition.z);
            Shadow.SetActive(true);

            return;
        }

		m_timer += Time.deltaTime;
		transform.localPosition = new Vector3(transform.localPosition.x + DirectionX * Time.deltaTime
												,transform.localPosition.y - Time.deltaTime * Speed
												,transform.localPosition.z);
	}
} 
