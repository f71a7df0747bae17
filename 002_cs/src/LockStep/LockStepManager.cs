/*
 * Drives the client side of lock-step play by collecting server key frames into a map indexed by
 * client frame number. Start picks one of three sources: the in-process simulator, a UDP PvP
 * server after its login succeeds, or the business server. Each source ends in HandleFrameData,
 * which keeps the first copy of each frame. The first frame stored triggers a broadcast and, on a
 * real network, a watchdog plus a once-a-second scan that requests missing frame ranges. Outgoing
 * commands get a sequence id and go either to the simulator or to the server, tagged with the
 * server frame they target. Stop must run before ResetState clears the simulation flag that picks
 * which handlers to remove.
 */
using cs;
using Framework;
using Network;
using ProtoBuf;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LockStep
{
    public class LockStepManager : IInitializeable
    {
        const int MAX_FRAME_COUNTS = 500 * 12; // size of frame list
        public const float SERVER_FRAME_RATE = 20;
        public const float SERVER_DELTA_TIME = 1 / SERVER_FRAME_RATE;

        /// <summary>
        /// A client key-frame index equals the server key-frame id times SERVER_FPS_TO_CLIENT_FPS,
        /// with integer truncation. At the default 20/20 the ratio is 1; at a client rate of 60 it
        /// is 3, so server frame 4 maps to client frame 12.
        /// </summary>
        public static float CLIENT_FRAME_RATE = 20;
        public static float CLIENT_DELTA_TIME { get { return 1 / CLIENT_FRAME_RATE; } }
        public static int SERVER_FPS_TO_CLIENT_FPS { get { return (int)(CLIENT_FRAME_RATE / SERVER_FRAME_RATE); } }
        public static int CLIENT_FPS_TO_SERVER_FPS { get { return (int)(SERVER_FRAME_RATE / CLIENT_FRAME_RATE); } }

        public static LockStepManager Instance { get; private set; }

        public bool WillSimulateServer = true;
        public bool IsSimulateNetwork { get { return m_isSimulateNetwork; } }
        /// <summary>
        /// The highest client frame index reached with no gap from frame 0. ResetState sets it to
        /// -1, and each consistency scan recomputes it.
        /// </summary>
        public int MaxAvailableFrameIndex { get; private set; }
        public bool IsWorking { get { return State == LockStepState.Working; } }
        public LockStepState State { get; private set; }

        /// <summary>
        /// Idle means stopped. Logining waits for the UDP login result, and Working accepts
        /// commands and frames.
        /// </summary>
        public enum LockStepState
        {
            Idle,
            Logining,
            Working
        }

        bool m_isQueryServerState;
        bool m_isCheckFrameConsistency;
        bool m_firstKeyFrameRecived; // 在ResetState中进行重置，因此没有分开m_isSimulateNetwork的处理
        bool m_isSimulateNetwork;
        LSConnectWatchDog m_connctWatchDog = new LSConnectWatchDog();
        /// <summary>
        /// Holds frames keyed by client frame index and gives HandleFrameData its duplicate check.
        /// </summary>
        Dictionary<int, LSFrame> m_keyFrameDic = new Dictionary<int, LSFrame>(MAX_FRAME_COUNTS);
        /// <summary>
        /// Holds the same keys as the dictionary in arrival order; each consistency scan sorts it.
        /// </summary>
        List<int> m_keyFrameIndexList = new List<int>(MAX_FRAME_COUNTS);
        EnmPVPStatus m_pvpServerState;
        /// <summary>
        /// The same request object is refilled for every outgoing command.
        /// </summary>
        CSCmdPVPReq m_pvpReq = new CSCmdPVPReq();

        int m_debug_cmdSequenceId;
        /// <summary>
        /// Maps a command sequence id to the real time it was sent. Only network sends add entries,
        /// and Debug_CmdIsExecuted removes them.
        /// </summary>
        Dictionary<int, float> m_debug_cmdResTimeDic = new Dictionary<int, float>();

        #region Init / release
        public void Initialize()
        {
            Instance = this;
            ResetState();
            Messenger.AddListener<bool>(MSG_DEFINE.MSG_NETWORK_UDP_LOGIN_RESULT, OnUdpServerLoginResult);
        }

        public void UnInitialize()
        {
            Instance = null;
            ResetState();
            Messenger.RemoveListener<bool>(MSG_DEFINE.MSG_NETWORK_UDP_LOGIN_RESULT, OnUdpServerLoginResult);
        }

        /// <summary>
        /// Start is ignored unless the state is Idle, so a second Start while logging in or working
        /// has no effect.
        /// </summary>
        public void Start(bool simulateServer)
        {
            if (State != LockStepState.Idle)
            {
                return;
            }
            m_isSimulateNetwork = simulateServer;

            // ResetState clears m_isSimulateNetwork, so the simulated branch sets the flag again
            // afterwards.
            ResetState();
            if (simulateServer)
            {
                LSServerSimulator.Start();
                m_isSimulateNetwork = true;
                State = LockStepState.Working;
            }
            else
            {
                // The UDP path stays in Logining until OnUdpServerLoginResult reports success; the
                // business-server path starts working at once.
                if (GlobalsVariables.Debug.UseUdp)
                {
                    var pvpServer = GameKernel.Get<Network.PvpServer>();
                    pvpServer.Login();
                    pvpServer.AddBroadcastEventHander((uint)cs.EnmCmdID.CS_LSFRAME_PUSH, OnKeyFrameReceived);
                    State = LockStepState.Logining;
                }
                else
                {
                    var bsServer = GameKernel.Get<BussicnessServer>();
                    bsServer.AddBroadcastEventHander((uint)cs.EnmCmdID.CS_LSFRAME_PUSH, OnKeyFrameReceived);
                    State = LockStepState.Working;
                }

                Messenger.AddListener(MSG_DEFINE.MSG_PVP_WAIT_KEY_FRAME_TOO_LONG, OnWaitKeyFrameTooLong);
            }
        }

        public void Stop()
        {
            // The simulated path added no broadcast handler, so only the network paths remove one.
            if (!m_isSimulateNetwork)
            {
                if (GlobalsVariables.Debug.UseUdp)
                {
                    var pvpServer = GameKernel.Get<Network.PvpServer>();
                    pvpServer.RemoveBroadcastEventHander((uint)cs.EnmCmdID.CS_LSFRAME_PUSH, OnKeyFrameReceived);
                    pvpServer.Logout();
                }
                else
                {
                    var bsServer = GameKernel.Get<BussicnessServer>();
                    bsServer.RemoveBroadcastEventHander((uint)cs.EnmCmdID.CS_LSFRAME_PUSH, OnKeyFrameReceived);
                }
            }
            Messenger.RemoveListener(MSG_DEFINE.MSG_PVP_WAIT_KEY_FRAME_TOO_LONG, OnWaitKeyFrameTooLong);
            LSServerSimulator.Stop();
            ResetState();
        }

        private void ResetState()
        {
            MaxAvailableFrameIndex = -1;
            m_isSimulateNetwork = false;
            m_connctWatchDog.StopWatch();
            m_keyFrameDic.Clear();
            m_keyFrameIndexList.Clear();
            m_firstKeyFrameRecived = false;
            StopQueryPvpServerState();
            StopCheckFrameConsistency();
            m_debug_cmdResTimeDic.Clear();
            m_debug_cmdSequenceId = 0;

            State = LockStepState.Idle;
        }

        /// <summary>
        /// Only a pending UDP login reacts to the result. Failure runs the full Stop, which logs
        /// out and returns to Idle.
        /// </summary>
        private void OnUdpServerLoginResult(bool isSucceed)
        {
            if (State != LockStepState.Logining)
            {
                return;
            }

            if (isSucceed)
            {
                State = LockStepState.Working;
            }
            else
            {
                Stop();
            }
        }
        #endregion

        #region SendCmd
        public void SendCommand(LSCommand cmd)
        {
            if (cmd == null)
            {
                return;
            }
            if (!IsWorking)
            {
                Logger.LogWarning("You're trying to send Cmd when LockStepManager is stopped!");
                return;
            }

            // add sequence id
            int seqId;
            // Ids count up from 0 after each reset, so they are unique within one session.
            seqId = m_debug_cmdSequenceId++;
            cmd.SequenceId = seqId;
            byte[] cmdData = LSCommand.SerializeToBytes(cmd);

            if (m_isSimulateNetwork)
            {
                LSServerSimulator.Receive(cmdData);
            }
            else
            {
                m_pvpReq.Cmd = cmdData;
                // Turns the client's next key-frame index back into a server frame id, e.g. 12 / 3
                // = 4 at a ratio of 3.
                m_pvpReq.FrameIndex = CorePlayManager.Instance.NextKeyFrameIndex / SERVER_FPS_TO_CLIENT_FPS;
                m_debug_cmdResTimeDic.Add(seqId, Time.realtimeSinceStartup);
                if(GlobalsVariables.Debug.UseUdp)
                {
                    GameKernel.Get<PvpServer>().SendMsg((uint)cs.EnmCmdID.CS_CMD_PVP_REQ, m_pvpReq, OnSendCommand);
                }
                else
                {
                    GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_CMD_PVP_REQ, m_pvpReq, OnSendCommand);
                }
            }
        }

        void OnSendCommand(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
            }
            else
            {
                Logger.LogError("SendCommand fail. statusCode: " + result);
            }
        }
        #endregion

        #region Handle key frame
        /// <summary>
        /// The push carries a wrapper whose Body is a second serialized LSFrame, so the message is
        /// decoded twice.
        /// </summary>
        void OnKeyFrameReceived(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
        {
            if (!IsWorking)
            {
                Logger.LogWarning("LockStepManager is not working, but still get key frame push!");
                return;
            }
            CSLSFramePush push = Network.PackCodec.Deserialize<CSLSFramePush>(RecvMsg);
            LSFrame frame = Network.PackCodec.Deserialize<LSFrame>(push.Body);

            HandleFrameData(frame);
        }

        void StartWatchNetwork()
        {
            m_connctWatchDog.StartWatch();
            StartCheckFrameConsistency();
        }

        public LSFrame GetKeyFrame(int index)
        {
            if (m_keyFrameDic.ContainsKey(index))
            {
                return m_keyFrameDic[index];
            }
            return null;
        }

        /// <summary>
        /// The watchdog is fed before the duplicate check, so a repeated or pulled frame still
        /// counts as traffic. For a repeated frame only the copy stored first is kept.
        /// </summary>
        public void HandleFrameData(LSFrame frame)
        {
            m_connctWatchDog.FeedDog();

            int clientFrameIndex = frame.KeyFrameId * SERVER_FPS_TO_CLIENT_FPS;
            if (m_keyFrameDic.ContainsKey(clientFrameIndex))
            {
                return;
            }
            m_keyFrameDic.Add(clientFrameIndex, frame);
            m_keyFrameIndexList.Add(clientFrameIndex);

            // Runs once per session because ResetState clears the flag. Network monitoring starts
            // only after real traffic exists, which also keeps the index list non-empty when the
            // first scan runs.
            if (!m_firstKeyFrameRecived)
            {
                m_firstKeyFrameRecived = true;
                Messenger.Broadcast(MSG_DEFINE.MSG_LOCKSTEP_FIRST_FRAME_RECEIVED);
                if (!IsSimulateNetwork)
                {
                    StartWatchNetwork();
                }
            }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so callers see later frames and any change they
        /// make affects this manager.
        /// </summary>
        public Dictionary<int, LSFrame> GetAllKeyFrams()
        {
            return m_keyFrameDic;
        }

        /// <summary>
        /// The flag keeps a second loop from starting. StopCheckFrameConsistency only clears it,
        /// and the loop exits at its next wake-up, up to a second later.
        /// </summary>
        void StartCheckFrameConsistency()
        {
            if (m_isCheckFrameConsistency)
            {
                return;
            }
            m_isCheckFrameConsistency = true;
            GameKernel.StartMonoCoroutine(LoopCheckFrameConsistency());
        }

        void StopCheckFrameConsistency()
        {
            m_isCheckFrameConsistency = false;
        }

        IEnumerator LoopCheckFrameConsistency()
        {
            const float CHECK_DELTA_TIME = 1f;

            while (m_isCheckFrameConsistency)
            {
                DoCheckFrameConsistency();

                yield return new WaitForSeconds(CHECK_DELTA_TIME);
            }
        }

        /// <summary>
        /// With a ratio of 1 and sorted indices [0,1,2,5,6], the first loop walks 0, 1 and 2 and
        /// stops at 5, so the maximum is 2. The second loop leaves endIndex on 5, giving a progress
        /// delta of 3. Server frames 3 to 4 are then requested. With [0,1,2] the delta is 0 and
        /// nothing is requested.
        /// </summary>
        void DoCheckFrameConsistency()
        {
            m_keyFrameIndexList.Sort();

            // Starting at minus one ratio step means only a list that begins at index 0 can
            // advance the maximum.
            MaxAvailableFrameIndex = -1 * SERVER_FPS_TO_CLIENT_FPS;
            int beginIndex = 0; // 最早的有效帧号
            int endIndex = m_keyFrameIndexList.Count - 1;
            for (; beginIndex < m_keyFrameIndexList.Count; ++beginIndex)
            {
                int delta = m_keyFrameIndexList[beginIndex] - MaxAvailableFrameIndex;
                if (delta > SERVER_FPS_TO_CLIENT_FPS)
                {
                    break;
                }
                MaxAvailableFrameIndex = m_keyFrameIndexList[beginIndex];
            }

            // Walks down from the top while neighbours are within one step, stopping on the first
            // index of the highest unbroken run.
            for (; endIndex > beginIndex; --endIndex)
            {
                if (endIndex - 1 > 0)
                {
                    int delta = m_keyFrameIndexList[endIndex] - m_keyFrameIndexList[endIndex - 1];
                    if (delta > SERVER_FPS_TO_CLIENT_FPS)
                    {
                        break;
                    }
                }
            }
            int progressDelta = m_keyFrameIndexList[endIndex] - MaxAvailableFrameIndex;
            if (progressDelta >= SERVER_FPS_TO_CLIENT_FPS)
            {
                Logger.LogWarning(string.Format("Found frames gap: {0} to {1}", MaxAvailableFrameIndex, m_keyFrameIndexList[endIndex]));
                // The range runs from the server frame after the last contiguous one to the frame
                // before the top run. It can include frames already held, which HandleFrameData
                // ignores.
                int startFrame = MaxAvailableFrameIndex / SERVER_FPS_TO_CLIENT_FPS + 1;
                int endFrame = m_keyFrameIndexList[endIndex] / SERVER_FPS_TO_CLIENT_FPS - 1;
                PullFrames(startFrame, endFrame);
            }
        }

        void PullFrames(int start, int end)
        {
            CSGetFrameReq req = new CSGetFrameReq();
            req.BegFrameID = start;
            req.EndFrameID = end;
            if (GlobalsVariables.Debug.UseUdp)
            {
                GameKernel.Get<PvpServer>().SendMsg((uint)cs.EnmCmdID.CS_GET_FRAME_REQ, req, OnPullFrames);
            }
            else
            {
                GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_GET_FRAME_REQ, req, OnPullFrames);
            }
        }

        // 通知此事件时表示可能已经断线了，下面启动检查逻辑，以正确进入结算或超时逻辑处理
        void OnWaitKeyFrameTooLong()
        {
            // The reply decides between ending the fight and pulling frames.
            GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_QUERY_PVP_STATUS_REQ, new CSQueryPVPStatusReq(), OnCheckIsGameOver);
        }

        void OnCheckIsGameOver(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                CSQueryPVPStatusRes res = Network.PackCodec.Deserialize<CSQueryPVPStatusRes>(RecvMsg);
                EnmPVPStatus state = res.Status;
                // 服务端状态为结算说明战斗已经结束了
                if (state == EnmPVPStatus.ENM_PVP_STATUS_END || state == EnmPVPStatus.ENM_PVP_STATUS_NONE)
                {
                    Messenger.Broadcast(MSG_DEFINE.MSG_PVP_FIGHT_END_IN_SERVER);
                }
                else
                {
                    // Requests frames starting at the server frame that matches the client's next
                    // key frame, passing -1 as the end id.
                    PullFrames(CorePlayManager.Instance.NextKeyFrameIndex / SERVER_FPS_TO_CLIENT_FPS, -1);
                }
            }
            else
            {
                Logger.LogError("Query PvP Server State failed: " + result);
            }
        }

        void OnPullFrames(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                CSGetFrameRes res = Network.PackCodec.Deserialize<CSGetFrameRes>(RecvMsg);
                // Each body entry is one serialized LSFrame, stored through the same path as
                // pushed frames.
                var iter = res.Body.GetEnumerator();
                while (iter.MoveNext())
                {
                    LSFrame frame = Network.PackCodec.Deserialize<LSFrame>(iter.Current);
                    HandleFrameData(frame);
                }
            }
            else
            {
                Logger.LogError("OnPullFrames failed: " + result);
            }
        }
        #endregion

        #region Query PVP Server State
        /// <summary>
        /// The state reads INIT until the first successful reply arrives. The loop then polls every
        /// two seconds until StopQueryPvpServerState clears the flag.
        /// </summary>
        public void StartQueryPvpServerState()
        {
            if (m_isQueryServerState)
            {
                return;
            }
            m_pvpServerState = EnmPVPStatus.ENM_PVP_STATUS_INIT;
            m_isQueryServerState = true;
            GameKernel.StartMonoCoroutine(LoopQueryPvpServerState());
        }

        public void StopQueryPvpServerState()
        {
            m_pvpServerState = EnmPVPStatus.ENM_PVP_STATUS_INIT;
            m_isQueryServerState = false;
        }

        IEnumerator LoopQueryPvpServerState()
        {
            const float QUERY_DELTA_TIME = 2f;
            while (m_isQueryServerState)
            {
                GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_QUERY_PVP_STATUS_REQ, new CSQueryPVPStatusReq(), OnQueryPvpServerState);

                yield return new WaitForSeconds(QUERY_DELTA_TIME);
            }
        }

        void OnQueryPvpServerState(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                CSQueryPVPStatusRes res = Network.PackCodec.Deserialize<CSQueryPVPStatusRes>(RecvMsg);
                // Only successful replies change the cached state that GetPvPServerState returns.
                m_pvpServerState = res.Status;
                Logger.Log(string.Format("PVP server state recived: {0}", m_pvpServerState));
            }
            else
            {
                Logger.LogError("Query PvP Server State failed: " + result);
            }
        }

        public EnmPVPStatus GetPvPServerState()
        {
            return m_pvpServerState;
        }
        #endregion

        #region Debug function
        /// <summary>
        /// Ids with no recorded send time are ignored, including simulated-mode commands and ids
        /// already reported.
        /// </summary>
        public void Debug_CmdIsExecuted(int cmdSeqId)
        {
            if (!m_debug_cmdResTimeDic.ContainsKey(cmdSeqId))
            {
                return;
            }
            // The elapsed time runs from send to execution and is reported in milliseconds, e.g.
            // 0.1234 s becomes 123.
            float time = Time.realtimeSinceStartup - m_debug_cmdResTimeDic[cmdSeqId];
            m_debug_cmdResTimeDic.Remove(cmdSeqId);
            Messenger.Broadcast<int>(MSG_DEFINE.MSG_PVP_DEBUG_CMD_RES_TIME_UPDATE, Debug_GetTimeInMilliSec(time));
        }

        public int Debug_GetTimeInMilliSec(float time)
        {
            return (int)(time * 1000);
        }
        #endregion

    }
}
