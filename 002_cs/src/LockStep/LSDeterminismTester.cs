/*
 * Static entry points write PVP diagnostic logs as text and CSV files under the app's persistent
 * data folder, through one MonoBehaviour instance registered in Awake. Each Log method checks
 * IsLogPVP, then Prepared, which runs Init lazily on the first call. Init subscribes to two
 * Messenger events, wipes and recreates the log folder and opens six writers. Energy gains arrive
 * by message and accumulate in counters, and logic-update ticks write them out as one CSV row per
 * elapsed second. OnDestroy unsubscribes, clears the instance and, while IsLogPVP is set, flushes
 * and closes each writer that was opened.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.CodeDom.Compiler;

namespace LockStep
{
    public class LSDeterminismTester : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy; while it is null, every static logging method
        /// returns without writing.
        /// </summary>
        private static LSDeterminismTester s_instance;

        private TextWriter m_stateHashWriter;

        private TextWriter m_cmdResWriter;

        private TextWriter m_PkgWriter;

        private TextWriter m_udpReceiveDataWriter;

        private TextWriter m_energyGetWriter;

        /// <summary>
        /// An IndentedTextWriter is used so the indent argument of LogLogicBehaviour can nest
        /// entries.
        /// </summary>
        private IndentedTextWriter m_logicBehaWriter;

        /// <summary>
        /// Checked before every write, and in OnDestroy before the writers are flushed and closed.
        /// </summary>
        public static bool IsLogPVP = true;

        /// <summary>
        /// Set only when Init finishes without error, so a failed Init is attempted again on the
        /// next logging call.
        /// </summary>
        private bool m_isInit = false;

        /// <summary>
        /// Time.realtimeSinceStartup captured at the end of Init; UDP rows and energy rows log
        /// times relative to it.
        /// </summary>
        private float m_timeSinceStart;

        public static void LogGameStateHash(int frameIndex, int hash)
        {
            if (!IsLogPVP)
                return;
            if (!Prepared())
                return;
			StringBuilder s_builder = Utility.GetLogBuilder();
            s_instance.m_stateHashWriter.WriteLine("{0}, {1}", frameIndex, hash);
        }

        /// <summary>
        /// A negative indent is applied before the line is written, a positive one after, so an
        /// opening entry and its closing entry line up.
        /// </summary>
        public static void LogLogicBehaviour(string logInfo, int indent = 0)
        {
            if (!IsLogPVP)
                return;
            if (!Prepared())
                return;
            // Example: ("open", 1) writes at level 0 and moves to 1; ("close", -1) first moves
            // back to 0, then writes at level 0.
            if (indent < 0)
            {
                s_instance.m_logicBehaWriter.Indent += indent;
            }
            s_instance.m_logicBehaWriter.WriteLine(logInfo);
            if (indent > 0)
            {
                s_instance.m_logicBehaWriter.Indent += indent;
            }
        }

        public static void LogCmdTime(float timeSinceBattle, float cmdResTime)
        {
            if (!IsLogPVP)
                return;
            if (!Prepared())
                return;
            s_instance.m_cmdResWriter.WriteLine("{0},{1}", timeSinceBattle, cmdResTime);
        }

        public static void LogPkgNums(float timeSinceBattle, int pkgNums)
        {
            if(!IsLogPVP)
                return;
            if (!Prepared())
                return;
            s_instance.m_PkgWriter.WriteLine("{0},{1}", timeSinceBattle, pkgNums);
        }

        public static void LogUdpData(float time, uint conv, uint sn)
        {
            if (!IsLogPVP)
                return;
            if(!Prepared())
                return;
            // The logged time is relative to Init; a time of 105.5 with a start of 100 is written
            // as 5.5.
            s_instance.m_udpReceiveDataWriter.WriteLine("{0},{1},{2}", time - s_instance.m_timeSinceStart, conv, sn);
        }

        /// <summary>
        /// Does not call Prepared, so it can be true before Init has run; callers can use it to
        /// skip building log strings.
        /// </summary>
        public static bool NeedLogLogicBehaviour
        {
            get { return s_instance != null && IsLogPVP; }
        }

        private void Awake()
        {
            // If more than one instance awakes, the last one becomes the target of all static
            // calls.
            s_instance = this;
        }

        private void OnDestroy()
        {
            s_instance = null;
            // Unsubscribing first stops energy and update callbacks from reaching writers that are
            // about to be closed.
            Messenger.RemoveListener<EnergyType, bool, int>("MSG_PVP_ENERGY_GAIN", EnergyGain);
            Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
            if (IsLogPVP)
            {
                if (m_stateHashWriter != null)
                {
                    m_stateHashWriter.Flush();
                    m_stateHashWriter.Close();
                    m_stateHashWriter = null;
                }

                if (m_cmdResWriter != null)
                {
                    m_cmdResWriter.Flush();
                    m_cmdResWriter.Close();
                    m_cmdResWriter = null;
                }

                if(m_PkgWriter != null)
                {
                    m_PkgWriter.Flush();
                    m_PkgWriter.Close();
                    m_PkgWriter = null;
                }

                if(m_udpReceiveDataWriter != null)
                {
                    m_udpReceiveDataWriter.Flush();
                    m_udpReceiveDataWriter.Close();
                    m_udpReceiveDataWriter = null;
                }

                if (m_logicBehaWriter != null)
                {
                    m_logicBehaWriter.Flush();
                    m_logicBehaWriter.Close();
                    m_logicBehaWriter = null;
                }
                if (m_energyGetWriter != null)
                {
                    m_energyGetWriter.Flush();
                    m_energyGetWriter.Close();
                    m_energyGetWriter = null;
                }
            }
        }

        /// <summary>
        /// Returns false at the first failing step; writers opened before that step stay assigned
        /// and are closed by OnDestroy.
        /// </summary>
        private bool Init()
        {
            string path = Application.persistentDataPath + "/DeterminismTest/";
            // Listeners are added here rather than in Awake, so energy and update messages are
            // handled only after the first logging call.
            Messenger.AddListener<EnergyType, bool, int>("MSG_PVP_ENERGY_GAIN", EnergyGain);
            Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
            try
            {
                // The whole folder is deleted, so logs from any earlier run are removed before new
                // files are created.
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            catch (System.Exception e)
            {
                Logger.LogError(e.ToString());
                return false;
            }
            try
            {
                Directory.CreateDirectory(path);
            }
            catch (System.Exception e)
            {
                Logger.LogError(e.ToString());
                return false;
            }
            try
            {
                // Hash, command, package and UDP file names carry the player ID and room ID; the
                // behaviour log carries only the player ID and the energy log neither.
                m_stateHashWriter = new StreamWriter(string.Format(path + "pvp_hash_log_{0}_{1}.txt", DataCenter.Instance.player.playerID,
                        BattleDataCenter.Instance.RoomId), false, Encoding.UTF8);
            }
            catch (System.Exception e)
            {
                Logger.LogError(e.ToString());
                return false;
            }

            try
            {
                m_cmdResWriter = new StreamWriter(string.Format(path + "pvp_cmd_res_log_{0}_{1}.csv", DataCenter.Instance.player.playerID,
                        BattleDataCenter.Instance.RoomId), false, Encoding.UTF8);
                // Each CSV writer gets its header row right after it is opened, ahead of any data
                // rows.
                m_cmdResWriter.WriteLine("Time(s),ResTime(ms)");
            }
            catch (System.Exception e)
            {
                Logger.LogError(e.ToString());
                return false;
            }

            try
            {
                m_PkgWriter = new StreamWriter(string.Format(path + "pvp_pkg_num_log_{0}_{1}.csv", DataCenter.Instance.player.playerID,
                        BattleDataCenter.Instance.RoomId), false, Encoding.UTF8);
                m_PkgWriter.WriteLine("Time(s), PkgNum");
            }
            catch (System.Exception e)
            {
                Logger.LogError(e.ToString());
                return false;
            }

            try
            {
                m_udpReceiveDataWriter = new StreamWriter(string.Format(path + "pvp_kcp_data_log_{0}_{1}.csv", DataCenter.Instance.player.playerID,
                        BattleDataCenter.Instance.RoomId), false, Encoding.UTF8);
                m_udpReceiveDataWriter.WriteLine("Time(s), Conv, SN");
            }
            catch (System.Exception e)
            {
                Logger.LogError(e.ToString());
                return false;
            }

            try
            {
                // The StreamWriter is wrapped, so flushing or closing m_logicBehaWriter in
                // OnDestroy also covers the underlying file.
                m_logicBehaWriter = new IndentedTextWriter(new StreamWriter(
                        string.Format(path + "pvp_logic_behaviour_log_{0}.txt", DataCenter.Instance.player.playerID),
                        false, Encoding.UTF8));
            }
            catch (System.Exception e)
            {
                Logger.LogError(e.ToString());
                return false;
            }

            try
            {
                m_energyGetWriter = new StreamWriter(path + "pvp_energy_log.csv", false, Encoding.UTF8);
                // Header columns: time, then kill, assist and buff energy for the local player,
                // then the same three for the opponent, matching the order UpdateEnergyGet writes.
                m_energyGetWriter.WriteLine(string.Format("Time, {0}杀兵能量, {1}助攻能量, {2}Buff能量, {3}杀兵能量, {4}助攻能量, {5}Buff能量", DataCenter.Instance.player.playerName,
                    DataCenter.Instance.player.playerName, DataCenter.Instance.player.playerName, BattleDataCenter.Instance.OpponentPlayerName, BattleDataCenter.Instance.OpponentPlayerName, BattleDataCenter.Instance.OpponentPlayerName));
            }
            catch (System.Exception e)
            {
                Logger.LogError(e.ToString());
                return false;
            }

            // This line is written at indent level zero, before any LogLogicBehaviour call can add
            // entries.
            m_logicBehaWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            m_timeSinceStart = Time.realtimeSinceStartup;
            m_isInit = true;
            return true;
        }

        /// <summary>
        /// Returns false when no instance exists or Init fails; otherwise initialises on first use
        /// and returns true.
        /// </summary>
        private static bool Prepared()
        {
            if (s_instance == null)
                return false;
            bool ret = true;
            if(!s_instance.m_isInit)
            {
                ret = s_instance.Init();
                
            }
            return ret;
        }
        #region energy gain
        public enum EnergyType
        {
            Kill,
            Assist,
            Buff,
        }
        /// <summary>
        /// Called for each MSG_COREPLAY_LOGIC_UPDATE message with that step's delta time.
        /// </summary>
        private void LogicUpdate(float dt)
        {
            UpdateEnergyGet(dt);
        }
        private void UpdateEnergyGet(float dt)
        {
            // Example with dt of 0.4: the timer reads 0.4, 0.8, then 1.2, which writes a row and
            // resets to zero, dropping the 0.2 remainder, so rows are at least one second apart.
            m_enegyTimer += dt;
            if(m_enegyTimer >= 1.0f)
            {
                m_enegyTimer = 0.0f;
                m_energyGetWriter.WriteLine(string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}", 
                    Time.realtimeSinceStartup - m_timeSinceStart, 
                    m_playerKillEnergy,
                    m_playerAssistEnergy,
                    m_playerBuffEnergy,
                    m_opponentKillEnergy,
                    m_opponentAssistEnergy,
                    m_opponentBuffEnergy));
                // Counters are cleared after each row, so every row holds only the energy gained
                // since the previous row.
                m_playerKillEnergy = 0;
                m_playerAssistEnergy = 0;
                m_playerBuffEnergy = 0;
                m_opponentKillEnergy = 0;
                m_opponentAssistEnergy = 0;
                m_opponentBuffEnergy = 0;
            }
        }

        /// <summary>
        /// Adds the amount to one of six counters chosen by side and energy type; the switches have
        /// no default, so any other enum value is ignored.
        /// </summary>
        private void EnergyGain(EnergyType type, bool isPlayer, int amount)
        {
            if(isPlayer)
            {
                switch(type)
                {
                    case EnergyType.Assist:
                        m_playerAssistEnergy += amount;
                        break;
                    case EnergyType.Kill:
                        m_playerKillEnergy += amount;
                        break;
                    case EnergyType.Buff:
                        m_playerBuffEnergy += amount;
                        break;
                }
            }
            else
            {
                switch(type)
                {
                    case EnergyType.Assist:
                        m_opponentAssistEnergy += amount;
                        break;
                    case EnergyType.Kill:
                        m_opponentKillEnergy += amount;
                        break;
                    case EnergyType.Buff:
                        m_opponentBuffEnergy += amount;
                        break;
                }
            }
        }
        /// <summary>
        /// Per-window energy totals, filled by EnergyGain and emptied each time UpdateEnergyGet
        /// writes a row.
        /// </summary>
        private int m_playerKillEnergy = 0;
        private int m_playerAssistEnergy = 0;
        private int m_playerBuffEnergy = 0;
        private int m_opponentKillEnergy = 0;
        private int m_opponentAssistEnergy = 0;
        private int m_opponentBuffEnergy = 0;
        /// <summary>
        /// Accumulates logic-update delta time toward the one-second row interval.
        /// </summary>
        private float m_enegyTimer = 0.0f;
        #endregion
    }
}
