/*
 * Counts down seconds against Time.realtimeSinceStartup. Create initializes a timer, optionally
 * starts it, and registers it with TimeProSystem from GameKernel. Update computes the remaining
 * time as the origin minus the real time elapsed since Start or Reset, and calls the time-over
 * callback once when it reaches zero. Destroy unregisters the timer and drops the callback.
 */
using System;
using UnityEngine;
using Framework;

/// <summary>
/// 倒计时
/// </summary>
public class TimeProgress
{
    System.Action m_timeOver;

    /// <summary>
    /// Used only as the divisor in GetProPercent.
    /// </summary>
    float m_maxSec;
    float m_originSec;    
    /// <summary>
    /// Elapsed time is measured from here, so time spent paused or skipped in battle still counts
    /// once Update runs again.
    /// </summary>
    float m_startTime;

    //定义成公有时，用m_curSec取值，用update更新，这样在全局生命周期外的可以取到
    private float _curSec;

    public float m_curSec
    {
        get { return _curSec; }
    }

    bool m_isStart;
    bool m_isOver;
    bool m_isPause;
    bool m_isStartImmediately;
    /// <summary>
    /// When true, Update does nothing while ClassicGameplay.IsGamePlaying is set.
    /// </summary>
    bool m_isForbidInBattleScene;

    public bool m_isDebug = false;

    /// <summary>
    /// Init always returns true, so the timer is registered and returned.
    /// </summary>
    public static TimeProgress Create(float originTime, float maxTime, System.Action timeOver, bool isForbidInBattleScene = true, bool isStartImmediately = true)
    {
        TimeProgress pro = new TimeProgress();
        if (pro != null && pro.Init(originTime, maxTime, timeOver, isForbidInBattleScene, isStartImmediately))
        {
            TimeProSystem tps = GameKernel.Get<TimeProSystem>();

            tps.AddTimePro(pro);

            return pro;
        }

        return null;
    }

    /// <summary>
    /// Nulls the caller's reference and drops the callback only when TimeProSystem is found;
    /// otherwise nothing changes.
    /// </summary>
    public static void Destroy(ref  TimeProgress pro)
    {
        if (pro != null)
        {
            TimeProSystem tps = GameKernel.Get<TimeProSystem>();
            if (tps != null)
            {
                tps.RemoveTimePro(pro);

                pro.m_timeOver = null;

                pro = null;
            }
        }
    }

    bool Init(float curTime, float maxTime, System.Action timeOver,bool isForbidInBattleScene , bool isStartImmediately)
    {
        m_originSec = curTime;
        m_maxSec = maxTime;
        m_timeOver = timeOver;
        m_isForbidInBattleScene = isForbidInBattleScene;
        m_isStartImmediately =isStartImmediately;
        // m_curSec reports the origin value even before the timer starts.
        _curSec = curTime;

        if (m_isStartImmediately)
        {
            Start();
        }

        return true;
    }

    public void Update()
    {
        if (!m_isStart)
        {
            return;
        }
        if (m_isOver)
        {
            return;
        }
        if (m_isPause)
        {
            return;
        }
        if (ClassicGameplay.IsGamePlaying == true && m_isForbidInBattleScene == true)
        {
            return;
        }
        float time = 0.0f;
        time = Time.realtimeSinceStartup;


        // For example, origin 60, a start at 100.0 and a current time of 112.5 give 47.5 seconds
        // left.
        float deltaTime = time - m_startTime;

        if (m_isDebug)
        {
            Debug.Log(string.Format("TimeProgress CurrentTime = {0}", time));
            Debug.Log(string.Format("TimeProgress m_startTime = {0}", m_startTime));
            Debug.Log(string.Format("TimeProgress delatTime = {0}", deltaTime));
        }
        

        _curSec = m_originSec - deltaTime;
        // Over clears m_isStart, so the callback fires once until Start or Reset runs.
        if (_curSec <= 0)
        {
            _curSec = 0;

            Over();
        }        
    }

    public void Start()
    {
        m_isStart = true;
        m_isOver = false;
        m_isPause = false;
        m_startTime = Time.realtimeSinceStartup;
    }

    void Over()
    {
        m_isStart = false;
        m_isOver = true;

        if (m_timeOver != null)
        {
            m_timeOver();
        }
    }

    /// <summary>
    /// Ends the timer early; the callback runs only when isInvoke is true.
    /// </summary>
    public void HandOver(bool isInvoke)
    {
        m_isStart = false;
        m_isOver = true;

        if (isInvoke && m_timeOver != null)
        {
            m_timeOver();
        }
    }

    public void Pause()
    {
        m_isPause = true;
    }

    public void Resume()
    {
        m_isPause = false;
    }

    /// <summary>
    /// Keeps m_maxSec and the pause flag as they are. m_curSec keeps its old value until the next
    /// Update.
    /// </summary>
    public void Reset(float resetTime)
    {
        m_isStart = true;
        m_startTime = Time.realtimeSinceStartup;
        m_isOver = false;
        m_originSec = resetTime;
    }

    public override string ToString()
    {
        // Rounds up, so 4.2 seconds left displays as 5.
        return GameTools.TimeSpanToString(TimeSpan.FromSeconds(Mathf.Ceil(_curSec)));
    }

    public string ToStringWithFormat1()
    {
        // Shows minutes and seconds only, so 3725 seconds becomes "02:05".
        TimeSpan curTime = TimeSpan.FromSeconds(Mathf.Ceil(_curSec));
        return string.Format("{0:00}:{1:00}", curTime.Minutes, curTime.Seconds);
    }

    public string ToStringWithFormat2()
    {
        TimeSpan curTime = TimeSpan.FromSeconds(Mathf.Ceil(_curSec));
        // The same 3725 seconds becomes "01:02:05"; whole days are not shown.
        return string.Format("{0:00}:{1:00}:{2:00}", curTime.Hours, curTime.Minutes, curTime.Seconds);
    }

    public float GetProPercent()
    {
        // For example, 30 of 60 seconds gives 0.5. With m_maxSec 0, the float division gives
        // Infinity, or NaN when no time is left.
        float percent = _curSec / m_maxSec;

        return percent;
    }
}
