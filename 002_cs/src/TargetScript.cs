/*
 * Spawns copies of the arrow and circle prefabs as children and shows them. Each is hidden once
 * the time since the last ResetTimer passes its own limit. Showing them again needs both Enable
 * and ResetTimer, because with an expired timer Update hides them on the next frame.
 */
using UnityEngine;

public class TargetScript : MonoBehaviour
{
    public GameObject Arrow;
    public GameObject Circle;

    public float TimerMaxArrow = 0.1f;
    public float TimerMaxCircle = 0.1f;

    private GameObject m_arrow;
    private GameObject m_circle;

    private bool m_enabled;

    private float m_timer;

    private void Awake()
    {
        m_arrow = GameObject.Instantiate(Arrow) as GameObject;
        m_circle = GameObject.Instantiate(Circle) as GameObject;

        m_arrow.transform.parent = transform;
        m_circle.transform.parent = transform;

        m_enabled = true;

        Enable();
    }

    public void ResetTimer()
    {
        m_timer = 0.0f;
    }

    /// <summary>
    /// With the 0.1 s defaults both markers hide in the first frame whose accumulated time passes
    /// 0.1 s.
    /// </summary>
    public void Update()
    {
        m_timer += Time.deltaTime;

        if (m_enabled && m_timer > TimerMaxArrow)
        {
            m_arrow.SetActive(false);
        }

        if (m_enabled && m_timer > TimerMaxCircle)
        {
            m_circle.SetActive(false);
        }
    }

    public void Disable()
    {
        m_circle.SetActive(false);
        m_arrow.SetActive(false);
    }

    public void Enable()
    {
        m_circle.SetActive(true);
        m_arrow.SetActive(true);
    }
}
