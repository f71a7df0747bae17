using System;
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Repeating timers driven by the kernel's update: each callback runs every interval seconds,
    /// with the seconds since its last run, until it is removed. Unscaled time is used.
    /// </summary>
    public class GlobalTimer : IUpdateable
    {
        private class Timer
        {
            public float interval;
            public float elapsed;
            public Action<float> callback;
        }

        private List<Timer> m_timers = new List<Timer>();

        public void SetTimer(float interval, Action<float> callback)
        {
            Timer timer = new Timer();
            timer.interval = interval;
            timer.callback = callback;
            m_timers.Add(timer);
        }

        public void RemoveTimer(Action<float> callback)
        {
            m_timers.RemoveAll(t => t.callback == callback);
        }

        public void Update()
        {
            float dt = Time.unscaledDeltaTime;
            // A snapshot, so callbacks may set or remove timers while they run.
            Timer[] timers = m_timers.ToArray();
            for (int i = 0; i < timers.Length; i++)
            {
                Timer timer = timers[i];
                timer.elapsed += dt;
                if (timer.elapsed >= timer.interval && m_timers.Contains(timer))
                {
                    float elapsed = timer.elapsed;
                    timer.elapsed = 0f;
                    timer.callback(elapsed);
                }
            }
        }
    }
}
