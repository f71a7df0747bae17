/*
 * Singleton that holds PvE replay data; Load creates it and Unload drops it. In normal play,
 * InitInPVENormalMode starts a record, SaveFinalPVEReplayData adds the lock-step key frames and
 * selected mercenaries, and UploadPVEReplayData serializes, zlib-compresses and sends it through
 * DataUploader. In replay mode, InitInPVEReplayMode decompresses a record, indexes its key frames
 * by id for GetKeyFrame, and turns off daily tasks and achievement statistics. Unload turns both
 * back on.
 */
using UnityEngine;
using cs;
using Network;
using System.Collections.Generic;

using Ionic.Zlib;

public class ReplayManager
{
    /// <summary>
    /// Sent with every upload as the replay version.
    /// </summary>
    public const int REPLAY_VERSION = 111 ;

    private static ReplayManager s_instance;
    private Dictionary<int, LSFrame> m_keyFrameDic;
    private int m_maxFrameId;
    private PVEBattleRaplayData m_replayData;

    private ReplayManager() { }

    public static ReplayManager Instance
    {
        get
        {
            // Null before Load and after Unload.
            return s_instance;
        }
    }

    public static void Load()
    {
        s_instance = new ReplayManager();
    }

    public static void Unload()
    {
        s_instance = null;
        // Both systems are turned back on whether or not replay mode was entered.
        if (Framework.GameKernel.Get<DailyTaskSystem>() != null)
            Framework.GameKernel.Get<DailyTaskSystem>().EnableDailyTaskSys(true);
        if (Framework.GameKernel.Get<AchievementManager>() != null)
            Framework.GameKernel.Get<AchievementManager>().StatisticsEnabled(true);
    }

    public int MaxFrameId
    {
        get
        {
            return m_maxFrameId;
        }
    }

    #region Init
    public void InitInPVEReplayMode(byte[] data)
    {
        // Fresh collections on each init, so a second replay does not mix in the frames of the
        // first.
        m_keyFrameDic = new Dictionary<int, LSFrame>();
        // -1 means no key frame has been loaded yet.
        m_maxFrameId = -1;

        LoadPVERelayData(data);

        Framework.GameKernel.Get<DailyTaskSystem>().EnableDailyTaskSys(false);
        Framework.GameKernel.Get<AchievementManager>().StatisticsEnabled(false);
    }

    public PVEBattleRaplayData GetPVEReplayData()
    {
        return m_replayData;
    }

    public void InitInPVENormalMode(CSPullBattlePreviewInfoRes battleConfig, int LevelId)
    {
        m_replayData = new PVEBattleRaplayData();
        m_replayData.LevelId = LevelId;
        m_replayData.BattleConfig = battleConfig;
    }
    #endregion

    public void SaveFinalPVEReplayData()
    {
        // Needs InitInPVENormalMode first, since it adds to that record; every key frame from the
        // lock-step manager is appended in dictionary order.
        var frames = LockStep.LockStepManager.Instance.GetAllKeyFrams();
        foreach (var frame in frames.Values)
        {
            m_replayData.KeyFrameData.Add(frame);
        }

        m_replayData.SelectedSoldiers.AddRange(SummonManager.SelectedMercenaries);
    }

    public void UploadPVEReplayData()
    {
        var dataBytes = PackCodec.Serialize(m_replayData);
        // The lengths are floats so the rate uses real division: 1000 bytes compressed to 250
        // gives 75%.
        var origLength = (float)dataBytes.Length;

        var compressedBytes = ZlibStream.CompressBuffer(dataBytes);
        var compressedLength = (float)compressedBytes.Length;

        var logSB = Utility.GetLogBuilder();
        logSB.AppendFormat("Upload ReplayData, battleID:{0},playerID:{1},version:{2},dataOrigLengh:{3}b,dataCompressedLengh:{4}b,compress rate:{5}%",
            BattleDataCenter.Instance.BattleId, DataCenter.Instance.player.playerID, REPLAY_VERSION, origLength, compressedLength, ((origLength - compressedLength)*100 / origLength));
        Debug.Log(logSB.ToString());
        DataUploader.UploadReplayData(BattleDataCenter.Instance.BattleId, DataCenter.Instance.player.playerID, REPLAY_VERSION, compressedBytes);
    }

    public void Debug_SaveFinalData(byte[] zipData, string battleId)
    {
    }

    public void LoadPVERelayData(byte[] zipData)
    {
        var dataBytes = ZlibStream.UncompressBuffer(zipData);
        // The record is first decompressed with zlib and then deserialized, the reverse of the
        // upload path.
        m_replayData = PackCodec.Deserialize < cs.PVEBattleRaplayData >(dataBytes);
        for (var i = 0; i < m_replayData.KeyFrameData.Count; i++)
        {
            var frame = m_replayData.KeyFrameData[i];
            // Dictionary.Add throws on a repeated KeyFrameId.
            m_keyFrameDic.Add(frame.KeyFrameId, frame);
            if (m_maxFrameId < frame.KeyFrameId)
            {
                m_maxFrameId = frame.KeyFrameId;
            }
        }
    }

    /// <summary>
    /// Returns null for frame ids that have no key frame.
    /// </summary>
    public LSFrame GetKeyFrame(int frameId)
    {
        if (m_keyFrameDic.ContainsKey(frameId))
        {
            return m_keyFrameDic[frameId];
        }

        return null;
    }
}
