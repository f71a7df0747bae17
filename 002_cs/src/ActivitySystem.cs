/*
 * Keeps every activity keyed by id and syncs their state with the server. InitActivitySys builds
 * one Locked Activity per config entry, once. On MSG_CREATEMAP_INIT_AWAKE the system requests
 * activity info, and a successful reply updates the matching activities and broadcasts
 * MSG_ACTIVITY_UPDATE_UI for the UI. GetAward sends a claim request whose reply updates that one
 * activity the same way. GetPastilleType and IsPastille report which categories hold Unlocked
 * activities.
 */
using UnityEngine;

using System.Collections.Generic;
using Network;
using cs;
using dataconfig;
using Framework;

public class ActivitySystem : Framework.IInitializeable
{
    /// <summary>
    /// Keyed by act_id, so a duplicate id in the config makes Dictionary.Add throw.
    /// </summary>
    private Dictionary<string, Activity> _activities = new Dictionary<string, Activity>();

    public Dictionary<string, Activity> ActivitiesDic
    {
        get { return _activities; }
    }

    public List<Activity> ActivitiesList
    {
        // Returns a new list on each call, so callers can sort it without changing the dictionary.
        // The Activity objects themselves are shared.
        get { return new List<Activity>(_activities.Values); }
    }
    /// <summary>
    /// Paired with UnInitialize, which removes the same listener so the system is not called after
    /// teardown.
    /// </summary>
    public void Initialize()
    {
        Messenger.AddListener("MSG_CREATEMAP_INIT_AWAKE", PullActivityInfo);
    }

    public void UnInitialize()
    {
        Messenger.RemoveListener("MSG_CREATEMAP_INIT_AWAKE", PullActivityInfo);
    }


    private bool m_isInitialize = false;
    public void InitActivitySys()
    {
        // The guard makes repeated calls no-ops, so the config is read only once.
        if (m_isInitialize == false)
        {
            List<activityConfig> configs = ResBinData.Instance.GetActConfigArray().items;
            for (int i = 0; i < configs.Count; i++)
            {
                Activity activity = new Activity(configs[i]);
                activity.m_status = ActivityStatus.Locked;
                _activities.Add(activity.m_actId, activity);
            }
            m_isInitialize = true;
        }
    }

    /// <summary>
    /// Ids missing from the dictionary only log an error. InitActivitySys must therefore have run
    /// before info arrives, or server states are dropped.
    /// </summary>
    private void OnActivitiesRefresh(List<ActivityInfo> infos)
    {
        for (int i = 0; i < infos.Count; i++)
        {
            string id = infos[i].id;
            if (_activities.ContainsKey(id))
                _activities[id].UpdateState(infos[i]);
            else
                Logger.LogError("this activity is error");
        }
    }

    /// <summary>
    /// Dictionary enumeration order decides which type wins when several types have Unlocked
    /// activities. With none Unlocked, 1 is returned.
    /// </summary>
    public int GetPastilleType()
    {
        foreach (var item in _activities)
        {
            if (item.Value.m_status == ActivityStatus.Unlocked)
            {
                return item.Value.m_actType;
            }
        }
        return 1;
    }

    public bool IsPastille(EnmActConType type)
    {
        foreach (var item in _activities)
        {
            if ((int)type == item.Value.m_actType && item.Value.m_status == ActivityStatus.Unlocked)
            {
                return true;
            }
        }
        return false;
    }
    public void PullActivityInfo()
    {
        CSGetActivityInfoReq msg = new CSGetActivityInfoReq();
        GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_GET_ACTIVITY_INFO_REQ, msg, OnActivityInfoPulled, string.Empty);
    }


    public void CDKey()
    {
        CSReedemCodeReq msg = new CSReedemCodeReq();
        msg.Code = "00000000";
        GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_REEDEM_CODE_REQ, msg, CDKeyCallBack, string.Empty);
    }
    public void CDKeyCallBack(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg,byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSReedemCodeRes res = PackCodec.Deserialize<CSReedemCodeRes>(RecvMsg);
            if (res != null)
            {
            }
        }
    }
    #region Callback Functions

    public void OnActivityInfoPulled(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSGetActivityInfoRes res = PackCodec.Deserialize<CSGetActivityInfoRes>(RecvMsg);
            // A successful reply without activities still broadcasts below, so listeners refresh
            // from the current state.
            if (res != null && res.activities != null)
            {
                OnActivitiesRefresh(res.activities);                
            }
            Messenger.Broadcast("MSG_ACTIVITY_UPDATE_UI");
        }
    }


    public void GetAward(string id)
    {
        CSGetActivityAwardReq msg = new CSGetActivityAwardReq();
        msg.id = id;
        GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_GET_ACTIVITY_AWARD_REQ, msg, OnAwardGeted, string.Empty);
    }

    public void OnAwardGeted(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSGetActivityAwardRes res = PackCodec.Deserialize<CSGetActivityAwardRes>(RecvMsg);
            // Unlike the info reply, this broadcast happens only when the reply holds an activity,
            // even if that id is unknown.
            if (res != null && res.activity != null)
            {
                string id = res.activity.id;
                if (_activities.ContainsKey(id))
                    _activities[id].UpdateState(res.activity);
                else
                    Logger.LogError("this activity is error");
                Messenger.Broadcast("MSG_ACTIVITY_UPDATE_UI");
            }
        }
    }
    #endregion
}
