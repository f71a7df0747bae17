/*
 * Pops a level label with a quick scale tween after StartDelay. It then brightens the label's
 * outline colour from black to white over Duration seconds and snaps it back to black.
 */
using UnityEngine;

public class LevelUpLabelFeedback : MonoBehaviour
{
    public float StartDelay;
    public float Duration;
    public Vector3 From;
    public Vector3 To;

    private float m_effectTimer;
    private int m_level;

    private Vector3 m_labelColor = Vector3.zero;
    private Vector3 m_objColor = Vector3.one;

    float m_timer=0f;

	// Use this for initialization
    //-----------------------------------------------------------------
	void Start () {
        TweenScale ts = this.GetComponent<TweenScale>();
        ts.delay = StartDelay;
        ts.from = From;
        ts.to = To;
        // The tween always lasts 0.1 s; Duration only controls the colour.
        ts.duration = 0.1f;
        ts.enabled = true;
        m_timer = 0f;
	}

    //-----------------------------------------------------------------
    void Update()
    {
        m_timer += Time.deltaTime;
        if (m_timer > StartDelay)
        {
            m_effectTimer += Time.deltaTime;
            Vector3 col;

            // Equivalent to m_effectTimer < Duration. With Duration 1 the outline is mid grey at
            // 0.5 s.
            if (m_effectTimer / 2.0f < (Duration / 2.0f))
            {
                col = Vector3.Lerp(m_labelColor, m_objColor, m_effectTimer * 1.0f / Duration);
            }
            else
            {
                // Reads the level from the label text once. If the text does not parse, m_level
                // stays 0, the read is retried every frame, and "0" is written back.
                if (m_level == 0)
                {
                    int.TryParse(this.GetComponent<UILabel>().text, out m_level);
                }
                // Past Duration the factor is zero or less, and Lerp clamps it, so the outline
                // stays black.
                col = Vector3.Lerp(m_labelColor, m_objColor, 1f - (m_effectTimer * 1.0f) / Duration);
                this.GetComponent<UILabel>().text = string.Empty + m_level;

            }
            this.GetComponent<UILabel>().effectColor = new Color(col.x, col.y, col.z, 1f);
        }
    }
}
