/*
 * Keeps a shadow placed each frame in one of two ways. With StayAsOrigin it is held at ground
 * level under its parent, using world or local coordinates depending on the flags. Otherwise it
 * fades in from transparent to its initial alpha over StartAlphaTime. It can also widen with
 * distance, is held at the world height recorded in Awake, and takes InitialRotation plus the
 * current yaw.
 */
using UnityEngine;

public class ShadowBehavior : MonoBehaviour {
    public bool StayAsOrigin;
    public bool BiggerWithDistance;
    public bool FollowFromGround;
    public Vector3 InitialRotation = new Vector3();

    public float StartAlphaTime = 1.5f;

    private float m_height;
    private float m_time;
    private Color m_initialColor;
    private MeshRenderer m_renderer;

    void Awake()
    {
        m_height = transform.position.y;
        m_renderer = GetComponent<MeshRenderer>();
        if (m_renderer != null && m_renderer.material.HasProperty("_Color"))
        {
            m_initialColor = m_renderer.material.color;
        }
    }

    void LateUpdate() {
        // Used for widening: a local y of -40 gives y = 40 and an x/z scale of 40/80 + 1 = 1.5.
        float y = -transform.localPosition.y;

        if (StayAsOrigin) {
            if (FollowFromGround)
            {
                transform.position = new Vector3(transform.parent.position.x, 0, transform.parent.position.z);
            }
            else if (transform.parent != null)
            {
                // Offsetting by minus the parent's world y puts the shadow at world height 0 when
                // the parent is unrotated and unscaled.
                transform.localPosition = new Vector3(transform.localPosition.x, -transform.parent.position.y, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            }
        } else {
            if (m_renderer)
            {
                m_time += Time.deltaTime;
                // Mathf.Lerp clamps its factor, so once m_time passes StartAlphaTime the alpha
                // stays at the initial value.
                m_renderer.material.color = new Color(m_initialColor.r, m_initialColor.g, m_initialColor.b, Mathf.Lerp(0f,m_initialColor.a, m_time/ StartAlphaTime));
            }
		    if (BiggerWithDistance) {						
			    transform.localScale = new Vector3(y / 80 + 1, transform.localScale.y, y / 80 + 1);
		    }
		    
		    transform.position = new Vector3(transform.position.x, m_height, transform.position.z);
	        transform.rotation = Quaternion.Euler(InitialRotation+Vector3.up * transform.rotation.eulerAngles.y);
        }
    }
}
