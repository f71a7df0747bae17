/*
 * Holds one activity's configured text, award lists and threshold, plus the progress and status
 * the server reports for it. The constructor copies the config fields, and UpdateState turns a
 * server record into currentValue and a status. CompareTo orders activities for display: Unlocked
 * first, Completed last, then by the config order field. GetAward passes this activity's id to
 * ActivitySystem.
 */
using UnityEngine;
using System.Collections.Generic;
using dataconfig;
using Framework;

public class Activity : System.IComparable<Activity>
{
    public string m_actId;

    /// 活动类型
    public int m_actType;
    
    public string m_typeNameKey;
    public string m_titleKey;

    public string m_contentKey;

    public string m_boardImg;

    public int conditionId;
    public int tresholdValue;

    /// <summary>
    /// Starts at 0 and changes only in UpdateState.
    /// </summary>
    public int currentValue;

    public List<int> awardTypes;
    public List<int> awardKeys;
    public List<int> awardNums;

    /// <summary>
    /// ActivitySystem sets this to Locked when it creates the activity, and UpdateState replaces
    /// it.
    /// </summary>
    public ActivityStatus m_status;

    private activityConfig m_config;

    public Activity(activityConfig config)
    {
        m_config = config;

        m_actId = config.act_id;
        m_actType = config.act_type;
        m_typeNameKey = config.act_type_name;
        m_titleKey = config.title;
        m_contentKey = config.content;
        m_boardImg = config.act_board_img;

        conditionId = config.con_id;
        tresholdValue = config.con_value;

        currentValue = 0;
        awardTypes = config.reward_type;
        awardKeys = config.reward_key;
        awardNums = config.reward_count;
    }

    /// 排序
    /// 参考：http://msdn.microsoft.com/en-us/library/system.icomparable.compareto.aspx
    public int CompareTo(Activity other)
    {
        // Example: a Locked activity compared with an Unlocked one returns 1, so the Locked one
        // sorts after it. Two Locked activities fall through to the config order.
        if (other.m_status == ActivityStatus.Unlocked && m_status != ActivityStatus.Unlocked)
        {
            return 1;
        }
        else if (other.m_status != ActivityStatus.Unlocked && m_status == ActivityStatus.Unlocked)
        {
            return -1;
        }
        else if (other.m_status != ActivityStatus.Completed && m_status == ActivityStatus.Completed)
        {
            return 1;
        }
        else if (other.m_status == ActivityStatus.Completed && m_status != ActivityStatus.Completed)
        {
            return -1;
        }
        else
        {
            return m_config.order.CompareTo(other.m_config.order);
        }
    }

    public void UpdateState(cs.ActivityInfo info)
    {
        currentValue = info.value;

        // Reaching the threshold exactly counts: a value of 5 against a threshold of 5 gives
        // Unlocked.
        if (info.value >= tresholdValue)
        {
            m_status = ActivityStatus.Unlocked;
        }
        else
        {
            m_status = ActivityStatus.Locked;
        }

        // Checked last, so a claimed record becomes Completed whatever its value.
        if (info.state == 1)//if info.state ==1 已领取
        {
            m_status = ActivityStatus.Completed;
        }
    }

    public void GetAward()
    {
        GameKernel.Get<ActivitySystem>().GetAward(this.m_actId);
    }

}
