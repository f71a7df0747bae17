/*
 * Static helpers for the game: version comparison, screen-ratio classification, stream copying,
 * bit-flag decoding, a per-color boost table, color markup for text, localized time strings, an
 * estimated server clock, reflection-based value copying, league and star maths, and number and
 * color formatting. Shared static state is kept in three places: Player, the color boost
 * dictionary, and the pair of server-time fields. SetServerTime must run before GetServerTime,
 * GetTimeDifference or GetServerTimeWithFormat can give server-based values; until then
 * GetServerTime returns only the truncated seconds since startup.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public static class GameTools
{
    public static NetworkPlayer Player;
    /// <summary>
    /// Maps a color id to its boost value. SetBoostForColors fills it and GetBoostForColor reads
    /// it; entries are overwritten but never cleared.
    /// </summary>
    public static Dictionary<int, int> m_colorBoostDictionnary = new Dictionary<int, int>();

    /// <summary>
    /// The getter reads the opponent color from BattleDataCenter, while the setter stores the value
    /// in PlayerPrefsX under the key "EnemyColor".
    /// </summary>
    public static Color EnemyColor
    {
        get
        {
            return BattleDataCenter.Instance.OpponentColor;
        }
        set
        {
            PlayerPrefsX.SetColor("EnemyColor", value);
        }
    }
    #region Version and Screen Verification
    /// <summary>
    /// Returns true only when the given dotted version is strictly greater than the app's version,
    /// comparing major, then minor, then maintenance. For example, app 1.2.3 against server 1.3.0
    /// stops at minor (3 &gt; 2) and returns true. Both strings need at least three numeric parts,
    /// or the parsing throws; any parts after the third are ignored.
    /// </summary>
    public static bool IsSuperiorVersion(string version)
    {
        if (string.IsNullOrEmpty (version) || version.Equals("null"))
        {
            return false;
        }
        if (version == DataCenter.Instance.version.version)
        {
            return false;
        }
        string[] appVersion = DataCenter.Instance.version.version.Split('.');
        
        var appMajor         = int.Parse(appVersion[0]);
        var appMinor         = int.Parse(appVersion[1]);
        var appMaintenance   = int.Parse(appVersion[2]);

        string[] serverVersion = version.Split('.');
        var major = int.Parse(serverVersion[0]);
        var minor = int.Parse(serverVersion[1]);
        var maintenance = int.Parse(serverVersion[2]);

        if (major > appMajor)
            return true;
        else if (major < appMajor)
            return false;
        
        if (minor > appMinor)
            return true;
        else if (minor < appMinor)
            return false;

        if (maintenance > appMaintenance)
            return true;
        else if (maintenance < appMaintenance)
            return false;

        // Reached when all three numbers match but the strings differ, for example "1.2.3" against
        // "1.02.3".
        return false;
    }

    #endregion

    public static bool IsVSMe()
    {
        return BattleDataCenter.Instance.OpponentPlayerId == DataCenter.Instance.player.playerID;
    }

    public static SCREEN_RATIO GetScreenRation()
    {
        // The differences below are signed, so each test means "ratio at or below". Any ratio up
        // to 4:3, portrait screens included, maps to 4:3. Up to 16:10 maps to 16:10, and
        // everything wider maps to 16:9, so RATIO_UNDEFINED is never returned. For example,
        // 1280x800 gives 1.6, which is 16:10, and 1920x1080 gives about 1.778, which is 16:9 by
        // either of the last two branches.
        float ratio = (float)Screen.width / Screen.height;
        SCREEN_RATIO result = SCREEN_RATIO.RATIO_UNDEFINED;
        if (ratio - 4.0f / 3 <= float.Epsilon)
        {
            result = SCREEN_RATIO.RATIO_4_3;
        }
        else if (ratio - 16f / 10 <= float.Epsilon)
        {
            result = SCREEN_RATIO.RATIO_16_10;
        }
        else if (ratio - 16f / 9 <= float.Epsilon)
        {
            result = SCREEN_RATIO.RATIO_16_9;
        }
        else
        {
            result = SCREEN_RATIO.RATIO_16_9;
        }

        return result;
    }

    public static void CopyTo(Stream src, Stream dest)
    {
        // Copies in 4096-byte chunks until Read returns 0. Neither stream is flushed, closed or
        // rewound.
        byte[] bytes = new byte[4096];

        int cnt;

        while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
        {
            dest.Write(bytes, 0, cnt);
        }
    }

    public static List<bool> GetListFromConcatID(int tipsID, int minCount = 2)
    {
        List<bool> items = new List<bool>();
        // bitCount becomes the smallest n with 2^n > tipsID; it is 0 for zero or negative input.
        int bitCount = 0;
        while (Mathf.Pow(2.0f, bitCount) <= tipsID)
        {
            bitCount++;
        }

        // Runs from max(bitCount, minCount) down to 0 and inserts at the front each time, so index
        // k of the result holds bit k. For example, tipsID 5 gives [true, false, true, false], and
        // tipsID 0 with the default minCount gives three false entries.
        for (int i = Math.Max(bitCount, minCount); i > -1; i--)
        {
            int bitValue = (int)Mathf.Pow(2.0f, i);
            if (tipsID >= bitValue)
            {
                items.Insert(0, true);
                tipsID -= bitValue;
            }
            else
            {
                items.Insert(0, false);
            }
        }

        return items;
    }

    public static float iOSVersion
    {
        get
        {
            //"iPhone OS X.X.X", so we need substring
            float version = -1;
            // For example, "iPhone OS 9.3.2" becomes "9". If parsing fails, TryParse overwrites
            // the initial -1, so the result is 0.
            var osString = SystemInfo.operatingSystem.Replace("iPhone OS ", String.Empty);
            float.TryParse(osString.Split('.')[0], out version);
            return version;
        }
    }

    public static int GetBoostForColor (int colorID)
    {
        int rate = 0;

        // When the id is absent, TryGetValue leaves rate at 0, so unknown colors have no boost.
        if (m_colorBoostDictionnary.TryGetValue(colorID, out rate))
            return rate;

        return rate;
    }

    public static void SetBoostForColors (SimpleJSON.JSONArray array)
    {
        if (array != null)
        {
            foreach(SimpleJSON.JSONNode node in array)
            {
                int stainId = node["color"].AsInt;
                int value = node["value"].AsInt;
                // A repeated color id in the array keeps its last value. Ids not in the array keep
                // their earlier values, and a null array changes nothing.
                m_colorBoostDictionnary[stainId] = value;
            }        
        }
    }


    public static string DrawStringColor(string str, STRING_COLOR color)
    {
        if (string.IsNullOrEmpty(str))
        {
            return string.Empty;
        }

        // Any color without a case leaves colorStr empty, giving "[]text[-]".
        string colorStr = string.Empty;
        switch (color)
        {
            case STRING_COLOR.GREEN:
                colorStr = "00FF18";
                break;
            case STRING_COLOR.RED:
                colorStr = "CD0000";
                break;
            case STRING_COLOR.Grey:
                colorStr = "BEBEBE";
                break;
            default:
                break;
        }

        // Produces bracketed markup such as "[CD0000]text[-]", where "[-]" closes the color.
        return string.Format("{0}{1}{2}{3}{4}",
            "[",
            colorStr,
            "]",
            str,
            "[-]");
    }

    /// <summary>
    /// 将秒转化成时间(天
    /// </summary>
    /// <param name="sec"></param>
    /// <returns></returns>
    public static TimeSpan SecondToTime(int sec)
    {
        return TimeSpan.FromSeconds(sec);
    }

    public static string TimeSpanToString(TimeSpan ts)
    {
        ResBinData resBinData = ResBinData.Instance;
        StringBuilder sb = new StringBuilder();
        // Shows at most two adjacent units, starting with the largest nonzero one; the second unit
        // is added only if it is nonzero. For example, 90061 seconds (1 d 1 h 1 min 1 s) yields
        // days and hours only. A zero span yields "0" followed by the seconds word.
        if (ts.Days > 0)
        {
            sb.AppendFormat("{0}{1}", ts.Days, resBinData.GetLanguage("Days"));
            if (ts.Hours > 0)
            {
                sb.AppendFormat("{0}{1}", ts.Hours, resBinData.GetLanguage("Hours"));
            }

        }
        else if (ts.Hours > 0)
        {
            sb.AppendFormat("{0}{1}", ts.Hours, resBinData.GetLanguage("Hours"));
            if (ts.Minutes > 0)
            {
                sb.AppendFormat("{0}{1}", ts.Minutes, resBinData.GetLanguage("Minutes"));
            }
        }
        else if (ts.Minutes > 0)
        {
            sb.AppendFormat("{0}{1}", ts.Minutes, resBinData.GetLanguage("Minutes"));
            if (ts.Seconds > 0)
            {
                sb.AppendFormat("{0}{1}", ts.Seconds, resBinData.GetLanguage("Seconds"));
            }
        }
        else
        {
            sb.AppendFormat("{0}{1}", ts.Seconds, resBinData.GetLanguage("Seconds"));
        }
        return sb.ToString();
    }

    public static string TimeSpanToStringChat(TimeSpan ts)
    {
        ResBinData resBinData = ResBinData.Instance;
        StringBuilder sb = new StringBuilder();

        // Shows only the largest nonzero unit. Anything under a minute is shown as 1 with the
        // "ChatMinutesAfter" text. A negative span whose seconds part is nonzero yields an empty
        // string.
        if (ts.Days > 0)
        {
            sb.AppendFormat("{0}{1}", ts.Days, resBinData.GetLanguage("ChatDaysAge"));
        }
        else if (ts.Hours > 0)
        {
            sb.AppendFormat("{0}{1}", ts.Hours, resBinData.GetLanguage("ChatHoursAge"));
        }
        else if (ts.Minutes > 0)
        {
            sb.AppendFormat("{0}{1}", ts.Minutes, resBinData.GetLanguage("ChatMinutesAge"));
        }
        else if (ts.Seconds >= 0)
        {
            sb.AppendFormat("{0}{1}", 1, resBinData.GetLanguage("ChatMinutesAfter"));
        }
        return sb.ToString();
    }

    public static String SecondsToTimeString(double seconds, String format = "HH:mm:ss")
    {
        if (!String.IsNullOrEmpty(format))
        {
            // Adds the span to DateTime's minimum date, so "HH" wraps at 24 hours: 90000 seconds
            // formats as "01:00:00". Negative seconds make the DateTime constructor throw.
            var datetime = new DateTime(TimeSpan.FromSeconds(seconds).Ticks);
            return datetime.ToString(format);
        }
        else
        {
            return TimeSpanToString(TimeSpan.FromSeconds(seconds));
        }
    }


    public static string GetText(string key)
    {
        return ResBinData.Instance.GetLanguage(key);
    }

    public static string GetText(string key,params object[] args)
    {
        // The localized text acts as the composite format, so its {0}, {1} and so on placeholders
        // take args in order.
        return string.Format(ResBinData.Instance.GetLanguage(key), args);
    }

    public static void CopyValue(object origin, object target)
    {
        // Copies each public field of origin into the writable public property of target with the
        // same name. Fields never copy to fields, and a type mismatch makes SetValue throw.
        var targetProperties = target.GetType().GetProperties();
        var originFields = origin.GetType().GetFields();
        for (int i = 0; i < originFields.Length; i++)
        {
            for (int j = 0; j < targetProperties.Length; ++j)
            {
                if (originFields[i].Name == targetProperties[j].Name && targetProperties[j].CanWrite)
                {
                    targetProperties[j].SetValue(target, originFields[i].GetValue(origin), null);
                }
            }
        }
    }

    /// <summary>
    /// 千古虚无公式
    /// </summary>
    /// <param name="baseValue">基础值</param>
    /// <param name="Pos">1: 1*(1+N*1)  2: (1*1+N)*1  3: 1*1*(1+N)  4: 1*1*1+N</param>
    /// <param name="num">N</param>
    public static float GeneralFormula(float baseValue, int Pos, float num)
    {
        float value = 0;
        // With the factors of 1, cases 1 and 3 both compute baseValue*(1+num), and cases 2 and 4
        // both compute baseValue+num. Every result is truncated toward zero. For example, base 100
        // with num 0.25 gives 125 for cases 1 and 3, and 100 for cases 2 and 4.
        switch (Pos)
        {
            case 1:
                value = (int)(baseValue * (1 + num) * 1); ;
                break;
            case 2:
                value = (int)((baseValue * 1 + num) * 1);
                break;
            case 3:
                value = (int)(baseValue * 1 * (1 + num));
                break;
            case 4:
                value = (int)(baseValue * 1 * 1 + num);
                break;
            default:
                value = (int)baseValue;
                break;
        }
        return value;
    }

    public static Vector3 CSVector3ToVector3(this cs.CSVector3 vec)
    {
        return new Vector3(vec.x, vec.y, vec.z);
    }

    /// <summary>
    /// Server clock in seconds at the last sync, paired with the client's realtime clock at that
    /// moment.
    /// </summary>
    private static int s_nServerTimeBegin = 0;
    private static float s_fClientTimeBegin = 0f;
    public static void SetServerTime(int unServerTime)
    {
        s_nServerTimeBegin = unServerTime;
        s_fClientTimeBegin = Time.realtimeSinceStartup;
    }

    public static int GetServerTime()
    {
        // Extrapolates from the last sync. For example, syncing 1000000 at realtime 50.0 and
        // reading at 62.7 gives (int)12.7 + 1000000 = 1000012.
        return (int)(Time.realtimeSinceStartup - s_fClientTimeBegin) + s_nServerTimeBegin;
    }

    public static DateTime GetTimeWithFormat(int time)
    {
        // Treats time as seconds since the Unix epoch, with the epoch expressed in local time.
        DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by 10^7, the number of ticks in one second.
        long ticks = long.Parse(time + "0000000");
        TimeSpan toNow = new TimeSpan(ticks);
        return dt.Add(toNow);
    }

    public static TimeSpan GetTimeDifference(int time)
    {
        int nowServerTime = GameTools.GetServerTime();
        // Positive when time lies in the past of the estimated server clock, and negative when it
        // lies in the future.
        return GameTools.SecondToTime(nowServerTime - time);
    }

    public static DateTime GetServerTimeWithFormat()
    {
        return GetTimeWithFormat(GetServerTime());
    }

    public static float GetXpPercent(int lv,int xp)
    {
        // Level xp values are cumulative thresholds. For example, a current threshold of 1000, a
        // next of 1500 and xp of 1250 give 0.5. When the next threshold is not higher, the result
        // stays at 1. The result is not clamped, so xp below the current threshold gives a
        // negative value.
        int xpCurTotal = ResBinData.Instance.GetPlayerLevelInfoByLv(lv).xp;
        int xpNextTotal = ResBinData.Instance.GetPlayerLevelInfoByLv(lv+1).xp;
        float percent = 1f;
        if (xpCurTotal < xpNextTotal)
        {
            percent = (float)(xp - xpCurTotal) / (xpNextTotal - xpCurTotal);
        }

        return percent;        
    }
    /// <summary>
    /// get cur league from elo 
    /// </summary>
    /// <param name="elo"></param>
    /// <returns></returns> 0-bronze 1-silver 2-gold 3-diamond
    public static int LeagueFromElo(int elo)
    {
        // Boundaries: below 800, then 800–1199, then 1200–1999, then 2000 and above.
        if (elo < 800)
            return 0;
        else if (elo < 1200)
            return 1;
        else if (elo < 2000)
            return 2;
        else
            return 3;
    }

    public static int StarCount(int elo, int league)
    {
        // Each league has its own base and step. For example, elo 1500 in league 2 gives
        // (1500-1200)/200 = 1. In league 3, elo below 4000 gives 0 after the clamp, and 5000 gives
        // 3. A league outside 0–3 gives 0.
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
            count = (elo - 3500) / 500;
        }
        count = Mathf.Clamp(count, 0, 3);
        return count;
    }

    public static string Format(this int number)
    {
        // "###,###" renders zero as an empty string, hence the "0" special case. Otherwise the
        // comma group separators become spaces, so 1234567 becomes "1 234 567".
        if (number != 0)
            return number.ToString("###,###").Replace(",", " ");
        return "0";
    }

    public static string GetString(this Color color)
    {
        string r, g, b;
        // Each channel is scaled to 0–255, truncated, and written as two lowercase hex digits;
        // alpha is ignored. For example, (1, 0.5, 0) gives "ff7f00".
        int iRed = (int)(color.r * 0xff);
        r = iRed.ToString("x2");

        int iGreen = (int)(color.g * 0xff);
        g = iGreen.ToString("x2");

        int iblue = (int)(color.b * 0xff);
        b = iblue.ToString("x2");

        return (r + g + b);
    }
}
