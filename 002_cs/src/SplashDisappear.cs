/*
 * Counts up after Initialize; once LifeTime seconds pass, it queues an AnimationDestroy on the
 * object and disables itself. Initialize re-enables it for reuse.
 */
using UnityEngine;

public class SplashDisappear : MonoBehaviour
{
    float m_timer = 0f;
    public float LifeTime = 15.0f;
    public void Initialize()
    {
        m_timer = 0f;
        this.enabled = true;
    }

    void Update()
    {
        m_timer += Time.deltaTime;
        if (m_timer > LifeTime)
        {
            m_timer = float.MaxValue;
            Animable.AddAnimation(gameObject, new AnimationDestroy(1.0f));
            this.enabled = false;
        }
    }
}
