/*
 * Drops one dead mark through SoldiersManager at ground height once the TimeSplash countdown ends,
 * or at once when BigExplosion is set. Initialize restores the Awake countdown and replays the
 * sprite animation for reuse.
 */
using UnityEngine;

public class DeadSplash:MonoBehaviour
{
    public bool BigExplosion = false;
	public GameObject SplashPrefab;
    public float TimeSplash = 0.1f;
    float m_originalSplashTimer;
    
	float m_splashTimer = 0f;
	bool m_splashDone = false;
	
	Color m_color;
    void Awake()
    {
        m_originalSplashTimer = TimeSplash;
    }
    
	public void Initialize(Color color, float splashTimer = 0f)
	{
		m_color = color;
		
		m_splashDone = false;
        
        TimeSplash = m_originalSplashTimer;
        BigExplosion = false;
        
		m_splashTimer = splashTimer;
		GetComponent<exSpriteAnimation>().PlayDefault();
	}
	
	void Update()
	{
        TimeSplash -= Time.deltaTime;
        if (TimeSplash < 0 || BigExplosion)
		{
			if (!m_splashDone)
			{
				// Set first so later frames, which still pass the check above, add no second mark.
				m_splashDone = true;
				Vector3 pos = transform.position;
				pos.y = 0.1f;
				SoldiersManager.Instance.AddDeadMark(pos, Random.Range(3, 5), BigExplosion, m_color, m_splashTimer);
			}
		}
	}
}
