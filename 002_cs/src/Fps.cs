/*
 * Shows the average frames per second, refreshed about once a second, in a UI text that persists
 * across scenes, and exposes the value in a static property.
 */
using UnityEngine;

public class Fps : MonoBehaviour
{
    public UnityEngine.UI.Text m_FPS;
    public static float FPS { get; private set; }

    float _accum = 0.0f;
    int _frames = 0;
    float _timeLeft;
    float _updateInterval = 1.0f;

    void Start()
    {
        if (!m_FPS)
        {
            enabled = false;
            return;
        }
        _timeLeft = _updateInterval;
        DontDestroyOnLoad(this);
    }

    void Update()
    {
        _timeLeft -= Time.deltaTime;
        // Per-frame rate scaled by timeScale; 60 frames of 1/60 s each average to 60.
        _accum += Time.timeScale / Time.deltaTime;
        ++_frames;

        if (_timeLeft <= 0)
        {
            Fps.FPS = _accum / _frames;
            string format = System.String.Format("{0:F2}FPS", Fps.FPS);
            m_FPS.text = format;
            _timeLeft = _updateInterval;
            _accum = 0.0f;
            _frames = 0;
        }
    }
}
