/*
 * A lazily created singleton that handles the two robot data messages. GetRobotInfosSeverReq sends
 * 30001 and, on a successful reply, stores the decoded 30002 message in NetRobotDir before running
 * the caller's callback. SetRobotInfosReq sends a 30003 request and shows a success or failure
 * tip. Initilize must run first, because it fetches from GameKernel the network, player data and
 * buildings services that the requests use.
 */
using System.Collections.Generic;
using Framework;
using ProtoBuf;

using Network;
/// <summary>
/// A1 AI功能总管理器
/// </summary>
public class RobotMgr
{
    public static RobotMgr instance;

    public delegate void ResFunction();//请求代理

    /// <summary>
    /// RobotDataSetting reads this flag: any value other than Save makes it take the robot type
    /// from IndexType.
    /// </summary>
    public FlagShow flagShow;           //游戏内设置开关

    /// <summary>
    /// Last RobotType decoded or encoded by RobotDataSetting, reused whenever flagShow is not Save.
    /// </summary>
    public int IndexType;   //机器人类型的记录

    private BussicnessServer m_netWork;//网络通讯

    public DataCenter m_playerInfo;  //机器人数据

    public BuildingsManager m_playerBuildgs; //机器人建筑的数据

    public ResFunction m_saveCallBack;//请求回调函数

    /// <summary>
    /// Keyed by command id, this holds at most the latest successful 30002 reply.
    /// </summary>
    public Dictionary<uint, IExtensible> NetRobotDir = new Dictionary<uint, IExtensible>();

    //游戏数据监测类型枚举
    public enum FlagShow
    {
        //默认不显示
        Default = 0,

        EidtShow = 1,

        //在设置界面中点击了保存按钮，类型确定
        Save = 2
    }

    #region 单例模式

    /// <summary>
    /// The instance is created on first call; Initilize is not run here.
    /// </summary>
    public static RobotMgr Instance()
    {
        if (instance == null)
        {
            instance = new RobotMgr();
        }
        return instance;
    }
    #endregion

    #region 类初始化
    //class初始化，初始化部分数据
    public void Initilize()
    {
        m_netWork = GameKernel.Get<BussicnessServer>();
        m_playerInfo = GameKernel.Get<DataCenter>();
        m_playerBuildgs = GameKernel.Get<BuildingsManager>();
    }
    #endregion

    #region 信令30001处理

    /// <summary>
    /// 获取机器人数据30001
    ///  前端-->后台
    /// </summary>
    /// <param name="CallFunction"></param>
    public void GetRobotInfosSeverReq(ResFunction CallFunction)
    {
        cs.GetRobotInfoReq Send = new cs.GetRobotInfoReq();

        Send.PlayerID = m_playerInfo.player.playerID;
        
        // Only one callback is kept, so a second request made before the reply replaces the first
        // callback.
        m_saveCallBack = CallFunction;
        m_netWork.SendMsg((uint)cs.EnmCmdID.GET_ROBOT_INFO_REQ, Send, OnGetSeverRobotInfosRes);

    }

    /// <summary>
    /// 获取机器人数据回复30002
    /// </summary>
    private void OnGetSeverRobotInfosRes(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            // The dictionary is cleared before adding, so Add never meets a duplicate key. On
            // failure the old reply stays and the callback is not run.
            NetRobotDir.Clear();
            UnityEngine.Logger.Log("Player defence layoutData Saved Succeed");
            cs.GetRobotInfoRes recv = PackCodec.Deserialize<cs.GetRobotInfoRes>(recvMsg);
            NetRobotDir.Add((uint)cs.EnmCmdID.GET_ROBOT_INFO_RES, recv);
            m_saveCallBack();
        }
        else
        {
            UnityEngine.Logger.LogError("Res failed! StatusCode: " + result);
        }
    }
    #endregion

    #region 信令30003处理

    /// <summary>
    /// 保存机器人数据30003
    ///  前端-->后台
    /// </summary>
    public void SetRobotInfosReq(cs.SetRobotInfoReq req)
    {
        // The request is sent as given, and its reply only produces a tip; nothing is stored.
        m_netWork.SendMsg((uint)cs.EnmCmdID.SET_ROBOT_INFO_REQ, req, OnSetSeverRobotInfosRes);
    }

    /// <summary>
    /// 保存机器人数据回复
    /// </summary>
    private void OnSetSeverRobotInfosRes(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            MessageTips.CreateNormalTips("保存成功", null);
            UnityEngine.Logger.Log("Player defence layoutData Saved Succeed");
        }
        else
        {
            MessageTips.CreateNormalTips("保存失败", null);
            UnityEngine.Logger.LogError("Res failed! StatusCode: " + result);
        }
    }
    #endregion
}
