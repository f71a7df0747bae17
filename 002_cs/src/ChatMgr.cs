/*
 * Singleton manager for chat networking. It sends the player's messages, listens for status
 * pushes, pulls channel history and hands the resulting ChatStructInfo lists to a stored UI
 * callback. Initilize must run before the other calls, because it fetches the network service and
 * the player data they use. Status pushes add to TipNum and, depending on ChannelIndex and
 * UpdateFlag (set by UpdateChatSystemContext), start OnCSPullChatReq. That method keeps a
 * per-channel read position in PlayerPrefs, keyed by player ID. OnCSPullChatRes updates the stored
 * position, builds entries newest first, and either passes them to the callback or keeps them in
 * the list for the channel that is not open.
 */
using cs;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChatMgr
{
    #region Global Variable
    /// <summary>
    /// Created on the first call to Instance and reused after that.
    /// </summary>
    public static ChatMgr instance;
    /// <summary>
    /// Set by GetChatInfo and called by both send replies and pull replies.
    /// </summary>
    public ResFunction m_saveCallBack;
    private Network.BussicnessServer m_netWork;
    public DataCenter m_playerInfo;
    public ChatStructInfo ChatItem;
    /// <summary>
    /// Receives a list of entries and two flags; pull replies pass UpdateFlagScrool for both flags.
    /// </summary>
    public delegate void ResFunction(List<ChatStructInfo> data, bool GridSwitchWorld = false , bool GridSwitchLegion = false);
    #endregion
    #region Get Operation
    /// <summary>
    /// When false, status pushes never start a pull.
    /// </summary>
    public bool UpdateFlag;
    /// <summary>
    /// 0 suppresses pulls, 1 pulls world history and 2 pulls alliance history when pushes arrive;
    /// the pull reply treats 2 as alliance and any other value as world.
    /// </summary>
    public int ChannelIndex;
    /// <summary>
    /// Read positions for the world and alliance channels, loaded from and saved to PlayerPrefs.
    /// </summary>
    private uint worldChannelNum;
    private uint legionChannelNum;
    public bool UpdateFlagScrool;
    
    /// <summary>
    /// Holds alliance entries whose pull reply arrived while the world channel was open.
    /// </summary>
    public List<ChatStructInfo> SociatyChannelList = new List<ChatStructInfo>();
    public List<ChatStructInfo> WorldChannelList = new List<ChatStructInfo>();

    /// <summary>
    /// True until the first successful world pull. That first pull starts 20 messages earlier and
    /// also accepts the player's own messages.
    /// </summary>
    public bool ChatOneTime = true;
    public bool ChatOneTimeLegion = true;


    /// <summary>
    /// Channel of the pull reply currently being handled; the callback in OnCSPullChatReq sets it.
    /// </summary>
    private EnmChatChannel pullChatChannel;
    /// <summary>
    /// Count of unread messages from pushes, capped at 99.
    /// </summary>
    public int TipNum;
    #endregion
    #region InitialMethod
    public static ChatMgr Instance()
    {
        if (instance == null)
        {
            instance = new ChatMgr();
        }
        return instance;
    }

    public void Initilize()
    {
        m_netWork = Framework.GameKernel.Get<Network.BussicnessServer>();
        m_playerInfo = Framework.GameKernel.Get<DataCenter>();
    }
    #endregion
    #region Chat Info Operation

    /// <summary>
    /// Builds a local entry from the current player's data; Time is not set here.
    /// </summary>
    public ChatStructInfo GetChatInfoExam(int buttonType, string text)
    {
        ChatStructInfo chatInfo = new ChatStructInfo();
        chatInfo.PlayerID = m_playerInfo.player.playerID;
        chatInfo.PlayerColor = m_playerInfo.player.colorIndex;
        chatInfo.rankNum = m_playerInfo.player.Rank;
        chatInfo.rankType = m_playerInfo.player.Star;
        chatInfo.index = buttonType;
        chatInfo.LegionIndex = DataCenter.Instance.player.SingalIndex;
        chatInfo.text = text;
        chatInfo.PlayerName = m_playerInfo.player.playerName;
        return chatInfo;

    }

    /// <summary>
    /// Copies the entry into the wire struct with uint casts. buttonType 1 sends to the world
    /// channel and 2 to the alliance channel; any other value leaves ChannelID at its default.
    /// </summary>
    public void GetChatInfo(ResFunction callFunction, int buttonType , ChatStructInfo chatStructInfo)
    {
        CSChatReq req = new CSChatReq();
        CSChatStructInfo structInfo = new CSChatStructInfo();
        structInfo.PlayerID = (uint)chatStructInfo.PlayerID;
        structInfo.PlayerColor = (uint)chatStructInfo.PlayerColor;
        structInfo.RankNum = (uint)chatStructInfo.rankNum;
        structInfo.RankType = (uint)chatStructInfo.rankType;
        structInfo.Index = (uint)chatStructInfo.index;
        structInfo.Text = chatStructInfo.text;
        structInfo.PlayerName = chatStructInfo.PlayerName;
        structInfo.LegionIndex = (uint)chatStructInfo.LegionIndex;
        if (buttonType == 1)
        {
            req.ChannelID = EnmChatChannel.ENM_CHAT_CHANNEL_WORLD;
        }
        else if (buttonType == 2)
        {
            // The alliance broadcast is sent before the request goes out.
            Messenger.Broadcast("MSG_LEGION_CHAT_SEND");
            req.ChannelID = EnmChatChannel.ENM_CHAT_CHANNEL_ALLIANCE;

        }



        req.Msg = chatStructInfo.text;
        // The text travels both in Msg and inside the serialized Body.
        req.Body = Network.PackCodec.Serialize(structInfo);
        this.m_netWork.SendMsg((uint)cs.EnmCmdID.CS_CHAT_REQ, req, new Network.CMsgDelegate(OnGetSeverChatInfo), "GetChatInfo");
        m_saveCallBack = callFunction;
    }

    /// <summary>
    /// On success, rebuilds the sent entry from local player data, the echoed Msg and the current
    /// server time, and passes it to the callback as a one-item list. Timeouts and other codes do
    /// nothing.
    /// </summary>
    void OnGetSeverChatInfo(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {

        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC) {
            CSChatRes res = Network.PackCodec.Deserialize<CSChatRes>(recvMsg);
            ChatStructInfo chatInfo = new ChatStructInfo();
            String Msg = res.Msg;
            chatInfo.text = Msg;
            chatInfo.PlayerID = m_playerInfo.player.playerID;
            chatInfo.PlayerColor = m_playerInfo.player.colorIndex;
            chatInfo.rankNum = m_playerInfo.player.Rank;
            chatInfo.index = ChannelIndex;
            chatInfo.text = Msg;
            chatInfo.PlayerName = m_playerInfo.player.playerName;
            chatInfo.rankType = m_playerInfo.player.Star;
            chatInfo.Time = (uint)GameTools.GetServerTime();
            chatInfo.LegionIndex = m_playerInfo.player.SingalIndex;
            List<ChatStructInfo> tempList = new List<ChatStructInfo>();
            tempList.Add(chatInfo);
            m_saveCallBack(tempList, false,false);
        }

        else if (result == EnmStatusCode.ENM_STATUS_CLIENT_TIMEOUT)
        {
        }

    }


    //推送
    public void OnCSChatStatusPush(SceneEnum sc)
    {

        // Registers the push handler only when the scene is Login.
        if (sc == SceneEnum.Login)
        {

            Framework.GameKernel.Get<Network.BussicnessServer>().AddBroadcastEventHander((uint)cs.EnmCmdID.CS_CHAT_STATUS_PUSH, new Network.CMsgDelegate(CSChatStatusPushBody));

        }


    }

    private void CSChatStatusPushBody(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        CSChatStatusPush body = Network.PackCodec.Deserialize<CSChatStatusPush>(RecvMsg);
        // Each channel listed in the push adds ChatCount; for example, TipNum 95 plus 10 is capped
        // to 99.
        for (int i = 0; i < body.ChannelID.Count; i++)
        {
            if (body.ChannelID[i] == EnmChatChannel.ENM_CHAT_CHANNEL_WORLD)
            {
                TipNum += body.ChatCount;
                if (TipNum >= 99)
                {
                    TipNum = 99;
                }  


                   

            }

            if (body.ChannelID[i] == EnmChatChannel.ENM_CHAT_CHANNEL_ALLIANCE)
            {
                TipNum += body.ChatCount;
                if (TipNum >= 99)
                {
                    TipNum = 99;
                }
            }


            // With UpdateFlag set, channel 0 skips pulling, 1 pulls on world pushes and 2 pulls on
            // alliance pushes.
            if (ChannelIndex == 0 && UpdateFlag == true)
            {
                continue;
            }
            else if (ChannelIndex == 1 && UpdateFlag == true)
            {
                if (body.ChannelID[i] == EnmChatChannel.ENM_CHAT_CHANNEL_WORLD)
                {
                    OnCSPullChatReq(EnmChatChannel.ENM_CHAT_CHANNEL_WORLD);
                }
            }
            else if (ChannelIndex == 2 && UpdateFlag == true)
            {
               
                if (body.ChannelID[i] == EnmChatChannel.ENM_CHAT_CHANNEL_ALLIANCE)

                {
                    OnCSPullChatReq(EnmChatChannel.ENM_CHAT_CHANNEL_ALLIANCE);
                }

            }
        }
    }

    public void OnCSPullChatReq(EnmChatChannel ChatChannel)
    {
        CSPullChatReq req = new CSPullChatReq();
        req.ChannelID = ChatChannel;
        if (ChatChannel == EnmChatChannel.ENM_CHAT_CHANNEL_WORLD)
        {
            // The first world pull steps back 20 from the saved position so recent history is
            // fetched again: a saved 35 becomes 15, and a saved 12 becomes 0. Later pulls start at
            // the saved position.
            if (ChatOneTime)
            {
                if (string.IsNullOrEmpty(PlayerPrefs.GetString(DataCenter.Instance.player.playerID.ToString() + "ChatWorld")))
                {
                    worldChannelNum = 0;
                }
                else
                {
                    worldChannelNum = uint.Parse(PlayerPrefs.GetString(DataCenter.Instance.player.playerID.ToString() + "ChatWorld"));
                }
                if (worldChannelNum > 20)
                {
                    worldChannelNum -= 20;
                }
                else
                {
                    worldChannelNum = 0;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(PlayerPrefs.GetString(DataCenter.Instance.player.playerID.ToString() + "ChatWorld")))
                {
                    worldChannelNum = 0;
                }
                else
                {
                    worldChannelNum = uint.Parse(PlayerPrefs.GetString(DataCenter.Instance.player.playerID.ToString() + "ChatWorld"));
                }
            }

            req.ChatNum = worldChannelNum;
            // Each request remembers its channel, and its response restores it before it is
            // handled, so overlapping world and alliance pulls keep their own channel.
            pullChatChannel = EnmChatChannel.ENM_CHAT_CHANNEL_WORLD;
        }

        else if (ChatChannel == EnmChatChannel.ENM_CHAT_CHANNEL_ALLIANCE)
        {
            // The alliance position uses the same rules under its own key and its own first-pull
            // flag.
            if (ChatOneTimeLegion)
            {
                if (string.IsNullOrEmpty(PlayerPrefs.GetString(DataCenter.Instance.player.playerID.ToString() + "ChatLegion")))
                {
                    legionChannelNum = 0;
                }
                else
                {
                    legionChannelNum = uint.Parse(PlayerPrefs.GetString(DataCenter.Instance.player.playerID.ToString() + "ChatLegion"));
                }
                if (legionChannelNum > 20)
                {
                    legionChannelNum -= 20;
                }
                else
                {
                    legionChannelNum = 0;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(PlayerPrefs.GetString(DataCenter.Instance.player.playerID.ToString() + "ChatLegion")))
                {
                    legionChannelNum = 0;
                }
                else
                {
                    legionChannelNum = uint.Parse(PlayerPrefs.GetString(DataCenter.Instance.player.playerID.ToString() + "ChatLegion"));
                }
            }

            req.ChatNum = legionChannelNum;
            pullChatChannel = EnmChatChannel.ENM_CHAT_CHANNEL_ALLIANCE;
        }
        // The channel is captured for this request so its reply is handled as that channel.
        EnmChatChannel pendingChannel = pullChatChannel;
        this.m_netWork.SendMsg((uint)cs.EnmCmdID.CS_PULL_CHAT_REQ, req, new Network.CMsgDelegate((c, s, r, recv, sent) =>
        {
            pullChatChannel = pendingChannel;
            OnCSPullChatRes(c, s, r, recv, sent);
        }), "GetChatInfo");

    }



    private void OnCSPullChatRes(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {


            CSPullChatRes pullRes = Network.PackCodec.Deserialize<CSPullChatRes>(RecvMsg);
            if (pullChatChannel == EnmChatChannel.ENM_CHAT_CHANNEL_ALLIANCE)
            {
                // Adds the number of entries received, then takes the server's ChatNum unless it
                // is lower. For example, 15 + 20 = 35; a server ChatNum of 40 stores 40, while 30
                // stores 0.
                legionChannelNum += (uint)pullRes.Body.Count;
                if (pullRes.ChatNum < legionChannelNum)
                { legionChannelNum = 0; }
                else
                { legionChannelNum = pullRes.ChatNum; }
                PlayerPrefs.SetString(DataCenter.Instance.player.playerID.ToString() + "ChatLegion", legionChannelNum.ToString());
            }
            else if (pullChatChannel == EnmChatChannel.ENM_CHAT_CHANNEL_WORLD)
            {
                worldChannelNum += (uint)pullRes.Body.Count;
                if (pullRes.ChatNum < worldChannelNum)
                { worldChannelNum = 0; }
                else
                { worldChannelNum = pullRes.ChatNum; }
                PlayerPrefs.SetString(DataCenter.Instance.player.playerID.ToString() + "ChatWorld", worldChannelNum.ToString());

            }
            // Decoding has two levels: each Body item is a ChatInfoType, whose own Body is a
            // CSChatStructInfo.
            List<ChatInfoType> serilazeInfo = new List<ChatInfoType>();
            for (int i = 0; i < pullRes.Body.Count; i++)
            {
                serilazeInfo.Add(Network.PackCodec.Deserialize<ChatInfoType>(pullRes.Body[i]));
            }
            List<ChatStructInfo> temlList = new List<ChatStructInfo>();
            for (int i = 0; i < serilazeInfo.Count; i++)
            {
                ChatStructInfo chatInfo = new ChatStructInfo();
                CSChatStructInfo body = Network.PackCodec.Deserialize<CSChatStructInfo>(serilazeInfo[i].Body);

                // During a channel's first pull, any entry with a nonzero PlayerID is accepted,
                // including the player's own. Otherwise the last branch accepts only other
                // players' entries. PlayerID 0 is always skipped.
                if (ChatOneTime && body.PlayerID != 0 && pullChatChannel == EnmChatChannel.ENM_CHAT_CHANNEL_WORLD)
                {
                    chatInfo.PlayerID = (int)body.PlayerID;
                    chatInfo.PlayerColor = (int)body.PlayerColor;
                    chatInfo.rankNum = (int)body.RankNum;
                    chatInfo.rankType = (int)body.RankType;
                    chatInfo.index = (int)body.Index;
                    chatInfo.LegionIndex = (int)body.LegionIndex;
                    if (serilazeInfo[i].Msg != null)
                    {
                        chatInfo.text = serilazeInfo[i].Msg;
                    }
                    else
                    {
                        // Only this branch sets null Msg to an empty string; the others leave text
                        // unset.
                        chatInfo.text = String.Empty;
                    }
                    if (serilazeInfo[i].RecvTS != 0)
                    {
                        chatInfo.Time = serilazeInfo[i].RecvTS;
                    }
                    if (body.PlayerName != null)
                    {
                        chatInfo.PlayerName = body.PlayerName;
                    }

                    if(body.PlayerName != null)
                    {
                        // Only entries with a PlayerName are added. Inserting at the front
                        // reverses the reply order, so the last entry received comes first.
                        temlList.Insert(0, chatInfo);

                    }
                    // The list is capped at 500 by trimming its tail, which drops the entries that
                    // came earliest in the reply.
                    if (temlList.Count > 500)
                    {
                        temlList.RemoveRange(500, temlList.Count - 500);
                    }
                }
                else if (ChatOneTimeLegion && body.PlayerID != 0 && pullChatChannel == EnmChatChannel.ENM_CHAT_CHANNEL_ALLIANCE)
                {
                    chatInfo.PlayerID = (int)body.PlayerID;
                    chatInfo.PlayerColor = (int)body.PlayerColor;
                    chatInfo.rankNum = (int)body.RankNum;
                    chatInfo.index = (int)body.Index;
                    chatInfo.LegionIndex = (int)body.LegionIndex;
                    chatInfo.rankType = (int)body.RankType;
                    if (serilazeInfo[i].Msg != null)
                    {
                        chatInfo.text = serilazeInfo[i].Msg;
                    }
                    if (serilazeInfo[i].RecvTS != 0)
                    {
                        chatInfo.Time = serilazeInfo[i].RecvTS;
                    }
                    if (body.PlayerName != null)
                    {
                        chatInfo.PlayerName = body.PlayerName;
                    }

                    if (body.PlayerName != null)
                    {
                        temlList.Insert(0, chatInfo);
                    }
                    if (temlList.Count > 500)
                    {
                        temlList.RemoveRange(500, temlList.Count - 500);
                    }


                }
                else if ((int)body.PlayerID != DataCenter.Instance.player.playerID && body.PlayerID != 0)
                {
                    chatInfo.PlayerID = (int)body.PlayerID;
                    chatInfo.PlayerColor = (int)body.PlayerColor;
                    chatInfo.rankNum = (int)body.RankNum;
                    chatInfo.index = (int)body.Index;
                    chatInfo.rankType = (int)body.RankType;
                    chatInfo.LegionIndex = (int)body.LegionIndex;
                    if (serilazeInfo[i].Msg != null)
                    {
                        chatInfo.text = serilazeInfo[i].Msg;
                    }
                    if (serilazeInfo[i].RecvTS != 0)
                    {
                        chatInfo.Time = serilazeInfo[i].RecvTS;
                    }
                    if (body.PlayerName != null)
                    {
                        chatInfo.PlayerName = body.PlayerName;
                    }

                    if (body.PlayerName != null)
                    {
                        temlList.Insert(0, chatInfo);
                    }
                    if (temlList.Count > 500)
                    {
                        temlList.RemoveRange(500, temlList.Count - 500);
                    }


                }
            }

            // Clears the first-pull flag for the channel that just replied successfully.
            if (pullChatChannel == EnmChatChannel.ENM_CHAT_CHANNEL_WORLD)
            {
                ChatOneTime = false;
            }

            if (pullChatChannel == EnmChatChannel.ENM_CHAT_CHANNEL_ALLIANCE)
            {
                ChatOneTimeLegion = false;
            }
            // A response for the channel that is not open is kept in that channel's list, which
            // the next update of that channel shows.
            if (pullChatChannel != (ChannelIndex == 2 ? EnmChatChannel.ENM_CHAT_CHANNEL_ALLIANCE : EnmChatChannel.ENM_CHAT_CHANNEL_WORLD))
            {
                (pullChatChannel == EnmChatChannel.ENM_CHAT_CHANNEL_WORLD ? WorldChannelList : SociatyChannelList).AddRange(temlList);
                return;
            }
            // A reply for the open channel goes straight to the stored callback.
            m_saveCallBack(temlList, UpdateFlagScrool, UpdateFlagScrool);
            
        }
        else if (result == EnmStatusCode.ENM_STATUS_CLIENT_TIMEOUT)
        {
            // Timeouts are logged; other failure codes are ignored.
            Logger.LogError("Res failed! StatusCode: " + result, LogLevel.Normal, "NONE");
        }
    }

    /// <summary>
    /// Records which channel is open and whether pushes should start pulls.
    /// </summary>
    public void UpdateChatSystemContext(bool updateFlag, int index)
    {
        this.UpdateFlag = updateFlag;
        this.ChannelIndex = index;
    }

    #endregion
}
