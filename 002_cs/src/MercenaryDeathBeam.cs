/*
 * Animates a light beam and its shadow. They widen and fade in over fadeIn seconds, the beam
 * wobbles in width until fadeOut, and then both fade out. Start plays the BeamOut animation unless
 * ReviveOnly is set. PlayReviveAnimation plays BeamIn, and the two getters expose part 1 of those
 * animations.
 */
using UnityEngine;

public class MercenaryDeathBeam : MonoBehaviour
{
	public bool Revive;
    public bool ReviveOnly;
	
	public GameObject LightRay;
	public GameObject Shadow;
	
	public float fadeIn;
	public float fadeOut;
	public float StartMercOutAnimation;
	public float MercOutAnimationDuration;
	public float StartMercInAnimation;
	public float MercInAnimationDuration;
	public float StartReviveTime;
	
	private Vector3 startLightRayScale;
	private Vector3 startShadowScale;
	
    SpriteAnimable m_animator;
    /// <summary>
    /// Fetches the SpriteAnimable on first use and caches it.
    /// </summary>
    public SpriteAnimable Animator
    {
        get
        {
            if (m_animator == null)
            {
                m_animator = this.GetComponent<SpriteAnimable>();
            }

            return m_animator;
        }
    }

	private float m_timer = 0;
	private float m_beamYScale = 0;
    //-----------------------------------------------------------------
	// Use this for initialization
	void Start ()
	{
        if (!ReviveOnly)
        {
            Animator.PlayAnimation("BeamOut");            
        }
		
		// Without Revive, fadeOut is forced to 0.9 s whatever the inspector value.
		if(!Revive)
		{
			fadeOut = 0.9f;
		}
		
		// Captured before Update changes them; all later scaling is relative to these values.
		startLightRayScale = LightRay.transform.localScale;
		startShadowScale = Shadow.transform.localScale;
		

	}
	
	// Update is called once per frame
	void Update ()
	{
		m_timer += Time.deltaTime;
		
		if(m_timer < fadeIn)
		{
			// Width and alpha both rise linearly from 0 to 1 over fadeIn. With fadeIn 0.5, at 0.25
			// s the beam is at half width and alpha 0.5.
			LightRay.transform.localScale = new Vector3(startLightRayScale.x*m_timer*(1/fadeIn), startLightRayScale.y,startLightRayScale.z);
			LightRay.renderer.material.SetColor("_Color", new Color(1,1,1, m_timer*(1/fadeIn)));
			
			Shadow.transform.localScale = new Vector3(startShadowScale.x*m_timer*(1/fadeIn), startShadowScale.y,startShadowScale.z);
			Shadow.renderer.material.SetColor("_Color", new Color(1,1,1, m_timer*(1/fadeIn)));
		}
		
		if(m_timer > fadeIn && m_timer < fadeOut)
		{
			// Width wobbles by ±0.2 around the start width at 50 radians per second; the shadow is
			// not changed here.
			LightRay.transform.localScale = new Vector3(startLightRayScale.x+0.2f*Mathf.Sin(m_timer*50), startLightRayScale.y,startLightRayScale.z);
		}
		
		if(m_timer > fadeOut )
		{
			// Alpha drops by 5 per second. With fadeOut 0.9 it is 0.5 at 1.0 s and 0 at 1.1 s.
			LightRay.renderer.material.SetColor("_Color", new Color(1,1,1, 1 - (m_timer-fadeOut)*5));
			Shadow.renderer.material.SetColor("_Color", new Color(1,1,1, 1 - (m_timer-fadeOut)*5));
		}

	}

    public void PlayReviveAnimation()
    {
        Animator.PlayAnimation("BeamIn");
    }

	public SpritePartAnimable GetOutPart()
	{		
		// Takes part index 1 of the named animation; GetInPart uses the same index for BeamIn.
		return Animator.GetAnimationPart("BeamOut", 1);
	}

	public SpritePartAnimable GetInPart()
	{		
		return Animator.GetAnimationPart("BeamIn", 1);
	}

	

}
