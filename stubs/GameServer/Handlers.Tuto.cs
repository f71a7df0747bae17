// Stand-in for the game's servers: the new player's tutorial: the guidance step it reports (20105) and the award of its scripted battle (10607), which lands nowhere.
using System;
using cs;
using Network;

namespace GameServer
{
	public partial class Server
	{
		partial void RegisterTuto()
		{
			Func<Peer, byte[], object> guidance = m_handlers[(uint)EnmCmdID.CS_SET_GUIDANCEID_REQ], award = m_handlers[(uint)EnmCmdID.CS_BATTLE_AWARD_REQ];
			m_handlers[(uint)EnmCmdID.CS_SET_GUIDANCEID_REQ] = (s, body) =>
			{
				object res = guidance(s, body);
				Log("player " + s.Player.Id + " guidance id " + s.Player.GuidanceId);
				return res;
			};
			// The tutorial's battle (GuideBattleGamePlay) lands nowhere (no 10621), so its award has no battle id: won when the
			// base (building 1) fell, as any battle's; no resources, Elo or experience, since nobody was attacked.
			m_handlers[(uint)EnmCmdID.CS_BATTLE_AWARD_REQ] = (s, body) =>
			{
				CSBattleAwardReq req = PackCodec.Deserialize<CSBattleAwardReq>(body);
				if (!string.IsNullOrEmpty(req.BattleId)) return award(s, body);
				int taken = req.BRSD != null ? Math.Min(req.BRSD.UnlockLevel, 4) : 0;
				bool win = req.BuildingInfo.Exists(i => i.BuildingId == 1 && i.BuildingStatus == 1);
				CSBattleAwardRes res = new CSBattleAwardRes { IsWin = win, BattleRank = "DCBAS".Substring(taken, 1), SubRankInfo = new SubRank() };
				Log("tutorial battle of player " + s.Player.Id + " award: " + (win ? "won" : "lost") + ", rank " + res.BattleRank + ", energy "
					+ req.ObtainedEnergy + " got, " + req.LossEnergy + " lost");
				return res;
			};
		}
	}
}
