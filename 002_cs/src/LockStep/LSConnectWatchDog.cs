using System.Collections;
using Framework;
using UnityEngine;

namespace LockStep
{
    /// <summary>
    /// Watches the key frame stream of an online fight: once watching, every frame feeds the dog,
    /// and each WAIT_TIME seconds (real time) without a frame broadcast
    /// MSG_PVP_WAIT_KEY_FRAME_TOO_LONG.
    /// </summary>
    public class LSConnectWatchDog
    {
        public const float WAIT_TIME = 3f;
        private const float CHECK_DELTA_TIME = 0.5f;

        private bool m_isWatching;
        private int m_watchId;
        private float m_lastFeedTime;

        public void StartWatch()
        {
            if (m_isWatching)
            {
                return;
            }
            m_isWatching = true;
            m_lastFeedTime = Time.realtimeSinceStartup;
            GameKernel.StartMonoCoroutine(LoopWatch(++m_watchId));
        }

        public void StopWatch()
        {
            m_isWatching = false;
        }

        public void FeedDog()
        {
            m_lastFeedTime = Time.realtimeSinceStartup;
        }

        IEnumerator LoopWatch(int watchId)
        {
            // A later StartWatch starts a new loop; this one then ends.
            while (m_isWatching && watchId == m_watchId)
            {
                yield return new WaitForSeconds(CHECK_DELTA_TIME);
                if (m_isWatching && watchId == m_watchId && Time.realtimeSinceStartup - m_lastFeedTime > WAIT_TIME)
                {
                    m_lastFeedTime = Time.realtimeSinceStartup;
                    Messenger.Broadcast(MSG_DEFINE.MSG_PVP_WAIT_KEY_FRAME_TOO_LONG);
                }
            }
        }
    }
}
