/*
 * Shows PVP network debug figures: the room id once at start, then Messenger updates for command
 * response time and network data reports, each also logged to LSDeterminismTester against the
 * current logic time.
 */
using UnityEngine;
using LockStep;

public class PvpNetworkDebugPanel : MonoBehaviour
{
    public UILabel CmdResTimeLable;
    public UILabel PkgNumLabel;
    public UILabel PkgSizeAvgLabel;
    public UILabel PkgSizePeakLabel;
    public UILabel RoomId;

    void Start()
    {
        Messenger.AddListener<int>("MSG_PVP_DEBUG_CMD_RES_TIME_UPDATE", OnCmdResTimeUpdate);

        ulong id = BattleDataCenter.Instance.RoomId;
        RoomId.text = id.ToString();

        // UDP or TCP is chosen from UseUdp here and again in OnDestroy, so the flag must not
        // change in between or the listener stays registered.
        if(GlobalsVariables.Debug.UseUdp)
        {
            Messenger.AddListener<int, int, int>("MSG_NETWORK_UDP_DATAREPORT", OnNetWordReport);
        }
        else
        {
            Messenger.AddListener<int, int, int>("MSG_NETWORK_TCP_DATAREPORT", OnNetWordReport);
        }
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<int>("MSG_PVP_DEBUG_CMD_RES_TIME_UPDATE", OnCmdResTimeUpdate);
        if (GlobalsVariables.Debug.UseUdp)
        {
            Messenger.RemoveListener<int, int, int>("MSG_NETWORK_UDP_DATAREPORT", OnNetWordReport);
        }
        else
        {
            Messenger.RemoveListener<int, int, int>("MSG_NETWORK_TCP_DATAREPORT", OnNetWordReport);
        }
    }

    void OnCmdResTimeUpdate(int time)
    {
        CmdResTimeLable.text = time.ToString();

        LSDeterminismTester.LogCmdTime(CorePlayManager.Instance.LogicTime, time);
    }

    void OnNetWordReport(int size, int count, int maxSize)
    {
        PkgNumLabel.text = size.ToString();
        PkgSizeAvgLabel.text = count.ToString();
        PkgSizePeakLabel.text = maxSize.ToString();
        // Logging is skipped when no CorePlayManager exists; the labels are still updated.
        if (CorePlayManager.Instance != null)
        {
            LSDeterminismTester.LogPkgNums(CorePlayManager.Instance.LogicTime, size);
        }
    }
}
