/*
 * Holds the local player's profile: ids, legion data, ranks, experience, VIP state, power and Elo.
 * The setters for level, Xp, vipId and Power post async change messages. colorIndex resolves a
 * color and saves it to player prefs. vipTime starts a once-per-second countdown coroutine that
 * broadcasts a timeout at zero. Elo is mapped to a league from 0 to 4 and, within that league, to
 * a star count from 0 to 3.
 */
using UnityEngine;
using System.Collections;
using Framework;

public class PlayerInfo
{
    public int playerID;				//玩家ID
    public ulong envID;
    public int legionID;				//军团ID
    private int singalIndex;				//群聊序号
    public int legionPosition;			//军团职位
    private int m_level;				//玩家等级
    private int m_rank;				//玩家排行
    private int m_star;
    private int m_pvprank;				//玩家PVP排行
    private int m_pvpstar;
    private int m_Xp;				//玩家经验
    private int _vipId;
    private int _vipTime;
    public bool bHasRoleInfo;
    public string playerName = string.Empty;
    private int m_Power;
    private float m_PowerReduceTime;
    public int PvpElo;
    public int Elo;
    //pvp专用
    private Color _color = Color.gray;
    private int _colorIndex = -1;
    public int LegionID
    {
        set
        {
            legionID = value;
        }
        get
        {
            return legionID;

        }

    }

    public int SingalIndex
    {
        set
        {
            singalIndex = value;
        }
        get
        {
            return singalIndex;

        }

    }

    public int LegionPosition
    {
        set
        {
            legionPosition = value;
        }
        get
        {
            return legionPosition;

        }

    }

    public int colorIndex
    {
        get
        {
            return _colorIndex;
        }
        set
        {
            // An index of -1 selects the neutral color; any other index is resolved through
            // ColorTool, and either way the resulting color is stored under "PlayerColor".
            _colorIndex = value;
            if (_colorIndex != -1)
            {
                _color = ColorTool.GetColorFromIndex(_colorIndex);
                PlayerPrefsX.SetColor("PlayerColor", _color);
            }
            else
            {
                _color = ColorTool.NeutralColor;
                PlayerPrefsX.SetColor("PlayerColor", ColorTool.NeutralColor);
            }
        }
    }
    public Color color
    {
        get { return _color; }
    }

    public int level		//玩家等级
    {
        get { return m_level; }
        set
        {
            m_level = value;
            Messenger.BroadcastAsync<int>("MSG_DATACENTER_LEVEL_CHANGED", value);
        }
    }

    public int Rank		//玩家排行
    {
        get { return m_rank; }
        set { m_rank = value; }
    }

    public int Star
    {
        get { return m_star; }
        set { m_star = value; }
    }

    public int PVPRank		//玩家PVP排行
    {
        get { return m_pvprank; }
        set { m_pvprank = value; }
    }

    public int PVPStar
    {
        get { return m_pvpstar; }
        set { m_pvpstar = value; }
    }

    public int Xp		//玩家经验
    {
        get { return m_Xp; }
        set
        {
            m_Xp = value;
            Messenger.BroadcastAsync<int>("MSG_DATACENTER_XP_CHANGED", value);
        }
    }
    private bool if_countdowning;
    public int vipId		
    {
        get { return _vipId; }
        set
        {
            _vipId = value;
            Logger.Log("vidId===================================================" + value, LogLevel.Debug, "NONE");
            Messenger.BroadcastAsync<int>("MSG_DATACENTER_VIP_CHANGED", value);
        }
    }

    public int vipTime
    {
        get { return _vipTime; }
        set
        {
            _vipTime = value;
            // The if_countdowning flag keeps only one coroutine running; setting vipTime again
            // while it runs just replaces the seconds it is counting down, and a value of 0 or
            // less starts nothing.
            if (_vipTime > 0 && !if_countdowning)
            {
                GameKernel.StartMonoCoroutine(CountdownSecond());
                if_countdowning = true;
            }
        }
    }
    /// <summary>
    /// Lowers _vipTime by one each second until it is no longer positive, then clears the flag so a
    /// later positive vipTime can start a new countdown, and sends the timeout message
    /// synchronously.
    /// </summary>
    IEnumerator CountdownSecond()
    {
        while (_vipTime > 0)
        {
            yield return new WaitForSeconds(1.0f);
            _vipTime--;
        }
        if_countdowning = false;
        Messenger.Broadcast("MSG_DATACENTER_VIP_TIMEOUT");

    }

    public int Power
    {
        get { return m_Power; }
        set
        {
            m_Power = value;
            Messenger.BroadcastAsync<int>("MSG_DATACENTER_POWER_CHANGED", value);
        }
    }

    public float PowerReduceTime
    {
        get { return m_PowerReduceTime; }
        set { m_PowerReduceTime = value; }
    }

    public int PlayerLeagueID
    {
        get { return LeagueFromElo(this.Elo); }
    }

    /// <summary>
    /// Each bound is exclusive: 499 is league 0, 500 is league 1, and 3300 or more is league 4.
    /// </summary>
    public static int LeagueFromElo(int elo)
    {
        if (elo < 500) return 0;
        if (elo < 900) return 1;
        if (elo < 1800) return 2;
        if (elo < 3300) return 3;
        return 4;
    }

    public int GetStarCount()
    {
        // Both league and stars come from Elo, not PvpElo.
        return StarCount(Elo, PlayerLeagueID);
    }

    /// <summary>
    /// Counts steps above a per-league floor, for example league 2 with elo 1650 gives
    /// (1650-1200)/200 = 2. League 4 matches no branch and stays 0. Integer division truncates
    /// toward zero, so elo 350 in league 0 gives 0 and elo 200 gives -2.
    /// </summary>
    public static int StarCount(int elo,int league)
    {
        int count = 0;
        if (league == 0)
        {
            count = (elo - 400) / 100;
        }
        if (league == 1)
        {
            count = (elo - 800) / 100;
        }
        if (league == 2)
        {
            count = (elo - 1200) / 200;
        }
        if (league == 3)
        {
            count = (elo - 1800) / 500;
        }
        // Clamping turns negative counts into 0 and caps high ones at 3, for example league 3 with
        // elo 3299 gives 2 and league 0 with elo 900 would give 5, clamped to 3.
        count = Mathf.Clamp(count, 0, 3);
        return count;
    }

    /// <summary>
    /// Reports the public bHasRoleInfo flag, which this class never sets itself.
    /// </summary>
    public bool IsPlayerInfoExist()
    {
        return bHasRoleInfo;
    }
}
