/*
 * Builds lockstep commands from client input. Each public Create method fills a reused payload
 * object for its command type, serializes it to bytes, and wraps the bytes in one shared LSCommand
 * stamped with the local player id and the command type. The payload objects and the final
 * LSCommand are all single instances held by the helper, so each call overwrites the command
 * returned by the previous call. A caller must therefore consume or copy the result before
 * creating the next one. The extension methods turn Unity vectors into integer vectors scaled by
 * 100, and turn them back.
 */
using cs;
using UnityEngine;


namespace LockStep
{
    /// <summary>
    /// 生成逻辑层使用的指令帮助工具
    /// </summary>
    public class LSCommandHelper
    {
        /// <summary>
        /// Scale for the points of a drawn line. Coordinates are multiplied by 10 and truncated, so
        /// 3.27 becomes 32, which is coarser than the scale of 100 used by ToLSVec3.
        /// </summary>
        public const float DRAW_LINE_PRECISION = 10;
        /// <summary>
        /// Reinitialized from the input line and a spacing on each CreateCmdMoveSquadByLine call,
        /// then read back point by point.
        /// </summary>
        LineNormal m_helperLine = new LineNormal();
        LSCommandMoveLastFormation m_cmd_moveLastFormation = new LSCommandMoveLastFormation();
        LSCommandMoveSquadByPosition m_cmd_moveSquadByPosition = new LSCommandMoveSquadByPosition();
        LSCommandMoveSquadByLine m_cmd_moveSquadByLine = new LSCommandMoveSquadByLine();
        LSCommandSummonUnits m_cmd_summonUnits = new LSCommandSummonUnits();
        LSCommandSummonInitUnits m_cmd_summonInitUnits = new LSCommandSummonInitUnits();
        LSCommandClickClickableObj m_cmd_clickCliableObj = new LSCommandClickClickableObj();
        LSCommandReleaseSkill m_cmd_releaseSkill = new LSCommandReleaseSkill();
        LSCommandClickSoldierBubble m_cmd_clickSolierBubble = new LSCommandClickSoldierBubble();
        LSCommandUpgradePopulationLimit m_cmd_upgradePopulationLimit = new LSCommandUpgradePopulationLimit();

        /// <summary>
        /// Wrapper that every Create method returns; see CreateFinalCmd.
        /// </summary>
        LSCommand m_final_cmd = new LSCommand();


        public LSCommand CreateCmdMoveLastFormation(Vector3 position)
        {
            LSCommandMoveLastFormation cmd = m_cmd_moveLastFormation;
            // The payload is reused, so clearing it first keeps values from the previous call out
            // of this command.
            cmd.Clear();
            cmd.Position = position.ToLSVec3();
            return CreateFinalCmd(EnmLSCommandType.MOVE_LAST_FORMATION, LSCommandMoveLastFormation.SerializeToBytes(cmd));
        }


        public LSCommand CreateCmdMoveSquadByPosition(Vector3 position)
        {
            LSCommandMoveSquadByPosition cmd = m_cmd_moveSquadByPosition;
            cmd.Clear();
            cmd.Position = position.ToLSVec3();

            return CreateFinalCmd(EnmLSCommandType.MOVE_SQUAD_BY_POSITION, LSCommandMoveSquadByPosition.SerializeToBytes(cmd));
        }


        public LSCommand CreateCmdMoveSquadByLine(LineNormal inputLine)
        {
            LSCommandMoveSquadByLine cmd = m_cmd_moveSquadByLine;
            // Without this clear, the x and z lists would keep the points of every earlier line.
            cmd.Clear();

            Squad squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId);
            // Returns null instead of a command when the controlled faction has no squad or the
            // squad is empty, so callers must handle null.
            if (squad == null || squad.Count == 0) return null;

            // Spreads the line over count minus 1 gaps. For example, a length of 20 with 5
            // soldiers gives a spacing of 5. Max(1, ...) avoids dividing by zero for a single
            // soldier, whose spacing is the whole length.
            float avgSegLen = inputLine.Length / Mathf.Max(1, squad.Count - 1);
            m_helperLine.Initialize(inputLine, avgSegLen);

            for (int i = 0; i < m_helperLine.PointCount; i++)
            {
                // Only x and z are sent, as scaled integers; height is dropped.
                cmd.x.Add((int)(m_helperLine.GetPoint(i).Position.x * DRAW_LINE_PRECISION));
                cmd.z.Add((int)(m_helperLine.GetPoint(i).Position.z * DRAW_LINE_PRECISION));
            }

            return CreateFinalCmd(EnmLSCommandType.MOVE_SQUAD_BY_LINE, LSCommandMoveSquadByLine.SerializeToBytes(cmd));
        }


        public LSCommand CreateCmdSummonUnits(EnmCorpsType corpsType, int summonLevel, int num)
        {
            LSCommandSummonUnits cmd = m_cmd_summonUnits;
            cmd.Clear();
            cmd.CorpsType = corpsType;
            cmd.Num = num;
            cmd.CorpsLevel = summonLevel;

            return CreateFinalCmd(EnmLSCommandType.SUMMON_UNITS, LSCommandSummonUnits.SerializeToBytes(cmd));
        }


        public LSCommand CreateCmdSummonInitUnits(Vector3 position, int corpsId, int soldiersNum,bool isNeedMoveSpeedAura)
        {
            LSCommandSummonInitUnits cmd = m_cmd_summonInitUnits;
            cmd.Clear();

            // Writes into the payload's existing Position object instead of assigning a new one.
            cmd.Position.SetFromUnityPos(position);
            cmd.CorpsId = corpsId;
            cmd.SoldiersNum = soldiersNum;
            cmd.IsNeedMoveSpeedAura = isNeedMoveSpeedAura;

            return CreateFinalCmd(EnmLSCommandType.SUMMON_INIT_UNITS, LSCommandSummonInitUnits.SerializeToBytes(cmd));
        }


        public LSCommand CreateCmdClickClickableObj(Vector3 clickWorldPos)
        {
            LSCommandClickClickableObj cmd = m_cmd_clickCliableObj;
            cmd.Clear();

            cmd.WorldPosition.SetFromUnityPos(clickWorldPos);

            return CreateFinalCmd(EnmLSCommandType.CLICK_CLICKABLE_OBJ, LSCommandClickClickableObj.SerializeToBytes(cmd));
        }


        public LSCommand CreateCmdReleaseSkill(int skillId, int skillLevel, Vector3 direction)
        {
            LSCommandReleaseSkill cmd = m_cmd_releaseSkill;
            cmd.Clear();

            cmd.SkillId = skillId;
            cmd.SkillLevel = skillLevel;
            cmd.Direction.SetFromUnityPos(direction);

            return CreateFinalCmd(EnmLSCommandType.RELEASE_SKILL, LSCommandReleaseSkill.SerializeToBytes(cmd));
        }


        public LSCommand CreateCmdClickBubble(Vector3 clickWorldPos)
        {
            LSCommandClickSoldierBubble cmd = m_cmd_clickSolierBubble;
            cmd.Clear();

            cmd.WorldPosition.SetFromUnityPos(clickWorldPos);

            return CreateFinalCmd(EnmLSCommandType.CLICK_SOLDIER_BUBBLE, LSCommandClickSoldierBubble.SerializeToBytes(cmd));
        }


        public LSCommand CreateCmdUpgradePopulationLimit()
        {
            LSCommandUpgradePopulationLimit cmd = m_cmd_upgradePopulationLimit;
            cmd.Clear();

            return CreateFinalCmd(EnmLSCommandType.UPGRADE_POPULATION_LIMIT, LSCommandUpgradePopulationLimit.SerializeToBytes(cmd));
        }


        private LSCommand CreateFinalCmd(EnmLSCommandType cmdType,byte[] data)
        {
            LSCommand cmd = m_final_cmd;
            cmd.Clear();

            // The player id comes from the global data center when the command is built, not from
            // the caller.
            cmd.PlayerId = DataCenter.Instance.player.playerID;
            cmd.CmdType = cmdType;
            cmd.CmdData = data;

            return cmd;
        }
    }


    /// <summary>
    /// 用于将消耗GC的客户端对象转换为逻辑层对象
    /// </summary>
    public static class LSCmdExtensionMethod
    {
        /// <summary>
        /// Allocates a new LSVector3 on each call, unlike SetFromUnityPos, which writes in place.
        /// The cast truncates toward zero, so 1.239 gives 123 and -0.005 gives 0.
        /// </summary>
        public static LSVector3 ToLSVec3(this Vector3 position)
        {
            var res = new LSVector3();

            res.x = (int)(position.x * 100);
            res.y = (int)(position.y * 100);
            res.z = (int)(position.z * 100);

            return res;
        }

        public static void SetFromUnityPos(this LSVector3 target, Vector3 pos)
        {
            target.x = (int)(pos.x * 100);
            target.y = (int)(pos.y * 100);
            target.z = (int)(pos.z * 100);
        }

        /// <summary>
        /// Divides by 100, but detail lost in the integer cast is not recovered: 1.239 comes back
        /// as 1.23.
        /// </summary>
        public static Vector3 ToUnityVec3(this LSVector3 position)
        {
            Vector3 v = new Vector3();

            v.x = position.x / 100.0f ;
            v.y = position.y / 100.0f ;
            v.z = position.z / 100.0f ;

            return v;
        }
    }
}
