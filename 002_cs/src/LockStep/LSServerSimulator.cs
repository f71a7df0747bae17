/*
 * Simulates a lock-step server inside the client by batching commands into frames and feeding them
 * straight to LockStepManager. Start resets the static state and launches a coroutine that
 * advances a timer once per physics step. When the timer passes the fixed frame length, the
 * coroutine stamps the buffered frame with the next key-frame id, hands it to
 * LockStepManager.HandleFrameData, archives it and opens a fresh buffer. Receive appends
 * serialized commands to the buffer not yet sent, so each command lands in the next emitted frame.
 * Pause and Resume only gate the timer; Stop drops the buffers and makes later Receive calls do
 * nothing.
 */
using cs;
using Framework;
using System.Collections;
using UnityEngine;

namespace LockStep
{
    public static class LSServerSimulator
    {
        private const float LATENCY = 0;
        private const float JITTER = 0;
        private const float FRAME_DELTA_TIME = 0.05f; // 服务器的固定帧长
        private static int s_frameResolution = 1;

        /// <summary>
        /// Every emitted frame in key-frame-id order; it lives from Start until Stop nulls it.
        /// </summary>
        private static System.Collections.Generic.List<LSFrame> s_frameList;
        private static LSFrame s_bufferFrame;

        private static bool s_isRunning;
        private static int s_keyFrameId;
        private static float s_timer;
        private static LockStepManager s_lockStepMgr;

        private static bool s_paused;
        /// <summary>
        /// Each Start bumps this value, so a coroutine left over from an earlier Start sees a
        /// mismatch and exits instead of ticking alongside the new one.
        /// </summary>
        private static int s_tickVersion;

        public static void Start()
        {
            s_keyFrameId = 0;
            s_isRunning = true;
            s_lockStepMgr = GameKernel.Get<LockStepManager>();
            s_frameList = new System.Collections.Generic.List<LSFrame>(2000);
            s_bufferFrame = new LSFrame();
            s_timer = 0;
            s_paused = false;

            s_tickVersion++;
            GameKernel.StartMonoCoroutine(Tick());
        }

        public static void Stop()
        {
            s_isRunning = false;
            s_frameList = null;
            s_bufferFrame = null;
            s_paused = false;
        }

        public static void Pause()
        {
            if (s_isRunning)
            {
                s_paused = true;
            }
        }

        public static void Resume()
        {
            if (s_isRunning)
            {
                s_paused = false;
            }
        }

        private static IEnumerator Tick()
        {
            int version = s_tickVersion;
            while (s_isRunning && version == s_tickVersion)
            {
                if (!s_paused)
                {
                    // With a fixedDeltaTime of 0.02 the timer reaches 0.06 on the third step,
                    // which passes 0.05, and 0.01 carries over. At most one frame goes out per
                    // step, and frames average one per 0.05 seconds of fixed time.
                    s_timer += Time.fixedDeltaTime;
                    if (s_timer > FRAME_DELTA_TIME)
                    {
                        // Send runs before the buffer is replaced, so the manager and the archive
                        // hold the same frame object.
                        s_bufferFrame.KeyFrameId = s_keyFrameId;
                        Send(s_bufferFrame);
                        s_frameList.Add(s_bufferFrame);
                        s_bufferFrame = new LSFrame();
                        s_keyFrameId++;

                        s_timer -= FRAME_DELTA_TIME;
                    }
                }
                yield return new WaitForFixedUpdate();
            }
        }

        public static void Receive(byte[] data)
        {
            if (s_isRunning)
            {
                s_bufferFrame.Cmds.Add(data);
            }
        }

        private static void Send(LSFrame frame)
        {
            if (s_isRunning)
            {
                s_lockStepMgr.HandleFrameData(frame);
            }
        }

        private static IEnumerator StartSend(LSFrame frame)
        {
            if (s_isRunning)
            {
                s_lockStepMgr.HandleFrameData(frame);
            }
            yield break;
        }

        private static IEnumerator StartReceive(byte[] data)
        {
            if (s_isRunning)
            {
                s_bufferFrame.Cmds.Add(data);
            }
            yield break;
        }
    }
}
