using UnityEngine;

/// <summary>
/// RootLoading is a behavior that sits in the root scenes and is the single loading
/// sign presented to the user during loading.
/// What we do is load it and make it Don'tDestroyOnLoad, so that it lives through
/// the rest of the game. No matter what happens, the loading sign never goes away.
/// </summary>
public class RootLoading : MonoBehaviour
{
    public static RootLoading Instance;

    /// <summary>
    /// Both sign parts are found by name here. If either is missing or inactive, Find returns null
    /// and Update throws.
    /// </summary>
    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        m_wheel = GameObject.Find("loadArrow");
        m_turret = GameObject.Find("TurretDady");
    }
    void OnDestroy()
    {
        Instance = null;
    }

    float m_lastLoadingChange = 0f;
    float m_lastLoadingChangeW = 0f;

    int m_currentIndex = 0;
    int m_currentIndexW = 0;


    GameObject m_wheel;
    GameObject m_turret;

    void Update()
    {



        // Uses real time, so the animation keeps running while timeScale is zero. The wheel cycles
        // 0, -10, -20 degrees every 0.2 s.
        if (Time.realtimeSinceStartup - m_lastLoadingChange > 0.2f)
        {
            m_lastLoadingChange = Time.realtimeSinceStartup;
            m_currentIndex = m_currentIndex + 1;
            float angle = 0f;

            if (m_currentIndex % 3 == 1)
            {
                angle = -10f;
            }
            else if (m_currentIndex % 3 == 2)
            {
                angle = -20f;

            }

            m_wheel.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
        }

        // The turret cycles -15, 0, 15 degrees every 0.6 s, three times slower than the wheel.
        if (Time.realtimeSinceStartup - m_lastLoadingChangeW > 0.6f)
        {
            m_lastLoadingChangeW = Time.realtimeSinceStartup;
            m_currentIndexW = m_currentIndexW + 1;
            float angle = -15f;

            if (m_currentIndexW % 3 == 1)
            {
                angle = 0f;
            }
            else if (m_currentIndexW % 3 == 2)
            {
                angle = 15f;

            }

            m_turret.transform.localRotation = Quaternion.Euler(0f, 0f, angle);
        }
    }
}
