/*
 * Wraps one achievement's server record and its config row, and keeps the progress counter in step
 * with local PlayerPrefs and the message bus. On construction it takes the larger of the server
 * progress and the cached progress, then listens for messages keyed by the achievement Id so
 * gameplay can add progress. DoAchievement asks the server to complete the current step, and a
 * successful reply replaces the data, reloads the config for the new step index and broadcasts
 * MSG_ACHIEVEMENT_UPDATE with the Id. CompareTo gives the display order used when achievements are
 * sorted.
 */
using UnityEngine;
using System;
using Framework;
using cs;
using dataconfig;
using Network;

public enum AchievementStatus
{
    Locked,
    Unlocked,
    Completed
}

public class Achievement : IComparable<Achievement>
{
    private AchievementConfig _config;
    private AchievementData _data;
    public bool waitToSave = false;
    public bool waitToGet = false;

    public Achievement(AchievementData achievement, AchievementConfig config)
    {
        _data = achievement;
        _config = config;
        // Example: server Store 3 and cached 5 gives 5. This goes through the setter, so it only
        // changes Store, and only sets waitToSave, while the status is Locked.
        store = Mathf.Max(store, GetCache());
        // The message name is the achievement Id itself, so any broadcast of an int under that Id
        // adds to this counter through AddValue.
        Messenger.AddListener<int>(_data.Id, AddValue);
    }

    public AchievementConfig config
    {
        get
        {
            return _config;
        }
    }

    public AchievementData data
    {
        get
        {
            return _data;
        }
    }

    public AchievementStatus status
    {
        get
        {
            // Status is stored as an int: 0 Locked, 1 Unlocked, 2 Completed, in enum order.
            return (AchievementStatus)data.Status;
        }
    }

    public int store 
    {
        get
        {
            return _data.Store;
        }
        set
        {
            // Status 0 is Locked, so progress is frozen once a step is unlocked or completed.
            // Writing the same value does not mark the record for saving.
            if (status == 0 && _data.Store != value)
            {
                _data.Store = value;
                waitToSave = true;
            }
        }
    }

    public string description
    {
        get
        {
            // The localized text receives needValue as {0} and extends as {1}.
            return string.Format(GameTools.GetText(_config.description), _config.needValue, _config.extends);
        }
    }

    public bool isAchievementMeet
    {
        get
        {
            return _data.Store >= _config.needValue;
        }
    }

    public bool isAchievementEnd
    {
        get
        {
            // True only on the last step (Index equals config.count) once that step is Completed
            // (status 2).
            return _data.Index == _config.count && _data.Status == 2;
        }
    }

    public void SetData(AchievementData achievement)
    {
		// The fields are copied into the existing data object instead of replacing it, so other
		// holders of that object see the new values. A null argument changes nothing.
		if(achievement != null) 
        {
            _data.Store = achievement.Store;
            _data.Index = achievement.Index;
            _data.Status = achievement.Status;
            setConfig();
        }
    }

    private void setConfig()
    {
        ResBinData data = ResBinData.Instance;
        // The config row depends on Index, so it must be reloaded whenever the step changes. If no
        // row exists, _config becomes null after the error is logged.
        _config = data.GetAchievementConfig(_data.Id, _data.Index);

        if (_config == null)
        {
            Logger.LogError(string.Format("Achievement error Id:{0}, Index:{1}", _data.Id, _data.Index));
        }
    }

    public void AddValue(int amount)
    {
        // Uses the store setter, so progress is ignored unless the achievement is Locked.
        store = store + amount;
    }

    public void SetCache()
    {
        PlayerPrefs.SetInt(GamePref.UserKey(_data.Id), store);
    }

    public int GetCache()
    {
        // Returns 0 when nothing is cached for this user and Id.
        return PlayerPrefs.GetInt(GamePref.UserKey(_data.Id), 0);
    }

    public void DeleteCache()
    {
        PlayerPrefs.DeleteKey(GamePref.UserKey(_data.Id));
    }

    public void DoAchievement()
    {
        CSCompletetAchievementReq req = new CSCompletetAchievementReq();
        req.Id = _data.Id;
        req.Index = _data.Index;
        
        GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_COMPLETET_ACHIEVEMENT_REQ, req, OnAchievementResult, string.Empty);   
    }

    private void OnAchievementResult(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSCompletetAchievementRes rsp = PackCodec.Deserialize<CSCompletetAchievementRes>(RecvMsg);

			// Only a successful status with an achievement in the reply updates anything.
			// Otherwise the local state stays as it was.
			if(rsp.achievement != null) 
            {
                SetData(rsp.achievement);

                Messenger.Broadcast<string>("MSG_ACHIEVEMENT_UPDATE", _data.Id);

                Logger.Log(ToString());
            }
        }
    }

    #region IComparable members

    /// <summary>
    /// Unlocked achievements sort first and Completed ones sort last. Anything else, or two with
    /// the same status, is ordered by config.order. Example: this Locked, other Unlocked returns 1,
    /// so this goes after it; this Completed, other Locked also returns 1.
    /// </summary>
    public int CompareTo(Achievement other)
    {
        //unlock achievement and complete
        if (other.status == AchievementStatus.Unlocked 
            && status != AchievementStatus.Unlocked)
        {
            return 1;
        }
        else if (other.status != AchievementStatus.Unlocked 
            && status == AchievementStatus.Unlocked)
        {
            return -1;
        }
        else if (other.status != AchievementStatus.Completed 
            && status == AchievementStatus.Completed)
        {
            return 1;
        }
        else if (other.status == AchievementStatus.Completed
            && status != AchievementStatus.Completed)
        {
            return -1;
        }
        else
        {
            return config.order.CompareTo(other.config.order);
        }
    }

    #endregion

    public override string ToString()
    {
        return string.Format("achievement id:{0}, index:{1}, store:{2}, status:{3}", data.Id, data.Index, data.Store, data.Status);
    }

}
