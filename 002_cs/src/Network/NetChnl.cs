/*
 * Keeps a reconnecting TCP session to one server. Callers queue protobuf requests with SendMsg,
 * and Update, called once per frame, then reads replies, expires timeouts, drives the connection
 * state machine and flushes the queue. Requests wait in m_PeddingCache until the state is
 * e_connected. Those that expect a reply then sit in m_SendingCache until their reply is matched
 * back to the callback by sequence id; replies with sequence id 0 go to broadcast handlers
 * instead. When the link drops, unanswered requests return to the front of the pending queue, and
 * a non-empty queue triggers the next connect. After a reconnect, the stored login request is sent
 * again and its reply decides between a forced update, a new secret key or a full login.
 */
using System;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using Network;
using Framework;
using cs;

namespace Network
{
	/// <summary>tcp通道，封装了一组socket链接，断线自动重连，重连后发送之前发过但尚未受到回复的消息
	/// 此通道上支持普通消息，单独消息，以及互斥消息。
	/// 单独消息指的是该消息不会被合并，无需体现返回值。例如心跳，以及重连检测使用的两条特殊消息
	/// 排他消息指的是该消息向服务器发送后，其回包返回前，不会发送其他的任何消息以保证两条消息间无依赖关系
	/// </summary>
	public class NetChnl
	{
		/// <summary>
		/// 网络连接当前状态状态
		/// </summary>
		public enum ConnectState
		{
			/// <summary>
			/// The default value, so a new channel sits here, ignored by UpdateAllState, until
			/// SetAddress moves it to e_closed; messages sent before that just wait in the pending
			/// queue.
			/// </summary>
			e_disabled,			//网络已被设置为开关
			e_closed,			//连接处于关闭状态
			e_connecting,		//连接中
			e_connected,		//连接已打开
			/// <summary>
			/// Entered instead of e_closed when the link breaks while NetworkTipsUI is showing;
			/// nothing reconnects until the user clicks.
			/// </summary>
			e_waitingForUserConnect,    //提示是否重新连接
		};
		/// <summary>
		/// OnConnectFail calls m_BrokenCallback once the failure count exceeds this, that is on the
		/// fourth failed connect in a row.
		/// </summary>
		private const int MAX_RECONNECT_TIME = 3; //失败时，tcpchnl对象自动重连次数
		private ConnectState m_state; //当前网络连接状态
		private string m_strIP;//IP
		private int m_nPort = 0;//端口
		/// <summary>
		/// Static, so every NetChnl instance draws its ids from this one counter.
		/// </summary>
		private static uint m_uSeqId = 0; //当前消息序列号
		private int m_reConnectTimes = 0; //当前失败重连次数
		private TCPChnl m_Chnl = new TCPChnl();//TCP通道
		/// <summary>
		/// Messages not yet written to the socket, including unanswered ones moved back here after
		/// a disconnect.
		/// </summary>
		private PackCacheQueue m_PeddingCache = new PackCacheQueue();//普通包缓存
		/// <summary>
		/// Messages already written that still await a reply, looked up by sequence id when it
		/// arrives.
		/// </summary>
		private PackCacheQueue m_SendingCache = new PackCacheQueue();//已发出包缓存
		private Broadcast m_BroadcastHelper = new Broadcast();//广播管理
		private ConnectionCallback m_BrokenCallback;//连接断开时的UI反馈
		/// <summary>
		/// Per-message timeout given to MsgInfoPool.New, and also the cap on recorded reply
		/// latency.
		/// </summary>
		private const float TIME_OUT = 10f; //10s超时
		private PackCodec m_PackCodec = new PackCodec();//网络封装解包
		private ProtoBuf.IExtensible m_reloginMsg;//自动重连时的登陆包
		private ConnectionCallback m_ReconnectCallback;//自动重连成功后的反馈
		private bool m_bEnabled = true;//是否开启网络连接
		private ReceiveCallback m_onRecMsg;//收到包监听
		private CmdPack m_CmdPack = new CmdPack();//发送消息的组包
		private string LOG_TAG = Predefine.LOG_FILETER_TCP;

		/// <summary>
		/// Per-frame statistics: command name to latency bucket, with the key "All" holding the
		/// last command seen; rebuilt on each HandleRecvData call.
		/// </summary>
		private Dictionary<string, object> m_tData_ID = new Dictionary<string, object>();
		private Dictionary<string, object> m_tData_Time = new Dictionary<string, object>();

		/// <summary>
		/// 日志前缀设置
		/// </summary>
		public string LogTag
		{
			set
			{
				LOG_TAG = value;
				m_PackCodec.LogTag = value;
				m_Chnl.LogTag = value;
			}
		}

		/// <summary>
		/// 网络初始化
		/// </summary>
		public void Initialize(ConnectionCallback brokenCallback, ConnectionCallback reconnectCallback, ReceiveCallback onRecMsg)
		{
			m_BrokenCallback = brokenCallback;
			m_ReconnectCallback = reconnectCallback;
			m_onRecMsg = onRecMsg;
			m_Chnl.Initialize();
			Messenger.AddListener("MSG_READY_RELOGIN", onMSG_READY_RELOGIN);
		}

		/// <summary>
		/// 网络反初始化
		/// </summary>
		public void UnInitialize()
		{
			Messenger.RemoveListener("MSG_READY_RELOGIN", onMSG_READY_RELOGIN);
			m_Chnl.UnInitialize();
		}

		/// <summary>
		/// 网络收发开关
		/// </summary>
		public void Enable(bool b)
		{
			UnityEngine.Logger.Log("enable:" + b.ToString(), UnityEngine.LogLevel.Normal, LOG_TAG);
			// While false, Update returns at once and CanSendMsg rejects every send. Setting true
			// does not connect by itself; the state machine in Update does, once something is
			// pending.
			m_bEnabled = b;
			if (!m_bEnabled)
			{
				Disconnect();
			}
		}

		/// <summary>
		/// 与服务器主动断开
		/// </summary>
		public void Disconnect()
		{
			// After closing the socket, OnConnectBroken requeues unanswered messages and, if the
			// channel was connected or connecting, changes the state.
			m_Chnl.Disconnect();
			OnConnectBroken();
		}

		/// <summary>
		/// 网络通道的加密串
		/// </summary>
		public void SetSecretKey(byte[] key)
		{
			m_PackCodec.SetSecretKey(key);
			// Listeners hear about every key change, including the null key set before a relogin.
			Messenger.Broadcast<byte[]>("MSG_NETWORK_SECRET_KEY_CHANGED", key);
		}

		/// <summary>
		/// 广播事件注册
		/// </summary>
		public void AddBroadcastEventHander(uint cmdId, CMsgDelegate callback)
		{
			m_BroadcastHelper.AddBroadcastEventHander(cmdId, callback);
		}

		/// <summary>
		/// 广播事件注销
		/// </summary>
		public void RemoveBroadcastEventHander(uint cmdId, CMsgDelegate callback)
		{
			m_BroadcastHelper.RemoveBroadcastEventHander(cmdId, callback);
		}

		/// <summary>
		/// 设置服务器IP和端口
		/// </summary>
		public void SetAddress(string srv, int port)
		{
			m_strIP = srv;
			m_nPort = port;
			UnityEngine.Logger.Log("set address: " + m_strIP + "|" + m_nPort, UnityEngine.LogLevel.Normal, LOG_TAG);
			// Only the first call leaves e_disabled; a later address change does not reconnect,
			// and the new values are used on the next e_connecting transition.
			if (m_state == ConnectState.e_disabled)
			{
				SetState(ConnectState.e_closed);
			}
		}
		
		/// <summary>
		/// 入队列
		/// </summary>
		public uint SendMsg(uint cmdID, ProtoBuf.IExtensible pbBuf, CMsgDelegate callback, string LogInfo = "")
		{
			// Rejection returns 0; issued ids start at 1, so callers can tell the two apart.
			if (!CanSendMsg(cmdID))
			{
				return 0;
			}

			MsgInfo msginfo = CreateMsgInfo(cmdID, pbBuf, callback, LogInfo);
			uint uSeqId = msginfo.uSeqId;

			System.Text.StringBuilder logBuilder = Utility.GetLogBuilder();
			logBuilder.AppendFormat("push,[seq:{0}][{1}][{2}]"
				, msginfo.uSeqId
				, (EnmCmdID)msginfo.CmdId
				, LogInfo);
			UnityEngine.Logger.Log(logBuilder, UnityEngine.LogLevel.Normal, LOG_TAG);

			// Queued even while disconnected; the non-empty queue is what makes UpdateAllState
			// start a connect from e_closed.
			m_PeddingCache.Push_Prior(msginfo, Predefine.LOG_FILETER_TCP);
			// Goes out immediately only when connected and no exclusive message is outstanding;
			// otherwise a later Update sends it.
			SendPedding();

			return uSeqId;
		}

		/// <summary>
		/// 取消等待中的发送
		/// </summary>
		/// <param name="cmdID"></param>
		public void CancelSendMsg(uint cmdID)
		{
			m_PeddingCache.Cancel(cmdID, Predefine.LOG_FILETER_TCP);
			m_SendingCache.Cancel(cmdID, Predefine.LOG_FILETER_TCP);
		}

		/// <summary>
		/// 主工作
		/// </summary>
		public bool Update()
		{
			if (!m_bEnabled)
			{
				return false;
			}
			// Replies are handled before the timeout scan, so a reply that arrives this frame is
			// matched rather than counted as timed out.
			HandleRecvData();
			HandleTimeout();
			UpdateAllState();
			m_Chnl.Update();
			return true;
		}

		//处理接受数据
		private void HandleRecvData()
		{
			Queue q = m_Chnl.GetRecvMsgQueue();
			int nCount = q.Count;
			float currentTime = 0;

			if (nCount > 0)
			{
				UnityEngine.Logger.Log("receive package time", UnityEngine.LogLevel.Normal, LOG_TAG);
				currentTime = UnityEngine.Time.realtimeSinceStartup;
			}
			//num 统计相关
			//------------------------------------
			m_tData_ID.Clear();
			m_tData_Time.Clear();

			for (int i = 0; i < nCount; i++)
			{
				byte[] RecvMsg = (byte[])q.Dequeue();
				CSPKG pkg = m_PackCodec.UnPackData(RecvMsg);
				// Packets the codec cannot unpack are dropped without reaching m_onRecMsg or any
				// callback.
				if (pkg== null)
				{
					continue;
				}

				if (m_onRecMsg != null)
				{
					m_onRecMsg(RecvMsg);
				}

				CSPKGBody_S2C Body = null;
				if (pkg.Body != null)
				{
					Body = PackCodec.Deserialize<CSPKGBody_S2C>(pkg.Body);
				}
				uint uCmdId = pkg.Head.CmdID;
				uint uSeqId = pkg.Head.MsgSeqID;
				byte[] BodyBytes = null;
				if (Body != null)
				{
					BodyBytes = Body.Body;
				}
				if (Body != null && Body.CommonData != null)
				{
                    //datacenter
					Messenger.Broadcast<CSPKGBody_S2C_Common>("MSG_DATACENTER_NETWORK_MODIFY", Body.CommonData);
				}

				// A non-zero sequence id marks a reply to one of this channel's requests; 0 marks
				// a server push, dispatched by command id.
				if (uSeqId != 0)
				{
					MsgInfo msginfo = m_SendingCache.PopSeqID(uSeqId);
					if (msginfo != null)
					{
						//网络时间判定 分组
						//------------------------------------------
						float spendTime = msginfo.GetSpendTime(currentTime) * 1000;
						if(spendTime>TIME_OUT * 1000)
						{
							spendTime = TIME_OUT * 1000;
						}
						string strType;
						if (spendTime < 50)
						{
							strType = "[0000ms,0050ms)";
						}
						else
						{
							strType = string.Format("[{0:D4}ms,{1:D4}ms)", ((int)spendTime / 50) * 50, (((int)spendTime + 50) / 50) * 50);
						}

						// Dictionary writes overwrite, so with several replies in one frame only
						// the last latency per command, and the last command under "All", survive.
						m_tData_ID[((EnmCmdID)(int)uCmdId).ToString()] = strType;
						m_tData_ID["All"] = ((EnmCmdID)(int)uCmdId).ToString();
						m_tData_Time[strType] = ((EnmCmdID)(int)uCmdId).ToString();
						m_tData_Time["All"] = strType;
						//------------------------------------------

						msginfo.HandleCallBack((EnmStatusCode)(int)pkg.Head.RetCode, BodyBytes);
						MsgInfoPool.Delete(msginfo);
					}
					else
					{
						System.Text.StringBuilder logBuilder = Utility.GetLogBuilder();
						logBuilder.AppendFormat("can't find send package by sequence received. seq_id:{0}, cmd_id:{1}",
							uSeqId, ((EnmCmdID)uCmdId).ToString());

						UnityEngine.Logger.LogError(logBuilder, UnityEngine.LogLevel.Normal, LOG_TAG);
					}
					// Runs for every reply, matched or not, so server error codes are handled even
					// when no request waits for them.
					GameKernel.Get<NetErrorHandler>().HandlerTCPError((EnmCmdID)uCmdId, (int)pkg.Head.RetCode, pkg.Head.ErrMessage);
				}
				else
				{
					m_BroadcastHelper.DispatchMsg(uCmdId, BodyBytes);
				}
			}

			//------------------------------------
			if (m_tData_ID.Count > 0)
			{
				TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.Proto_SpendTime_ID.ToString(), m_tData_ID);
				TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.Proto_SpendTime_TIME.ToString(), m_tData_Time);
			}
			//------------------------------------
		}
		//未发送的统一计时，未受到回复的统一计时
		private float lastProcessTime = 0;
		//处理超时
		private void HandleTimeout()
		{
			float currentTime = Time.realtimeSinceStartup;
			// Limits the scan to once per second; with lastProcessTime starting at 0 the first
			// scan runs once the app has been up for a second.
			if (currentTime - lastProcessTime < 1f)
			{
				return;
			}
			lastProcessTime = currentTime;
			// 检查等待返回包的超时
			if (m_SendingCache.CheckAllTimeoutWithoutGiveupMsg())
			{
				OnConnectBroken();
			}
			else
			{
				// 检查等待发送的包超时
				m_PeddingCache.GiveupTimeoutMsgWithTimeout(true);
				// 检查没有收到返回包的超时
				m_SendingCache.GiveupTimeoutMsgWithTimeout(true);
			}
		}

		//各种网络状态的处理
		private void UpdateAllState()
		{
			switch (m_state)
			{
				case ConnectState.e_waitingForUserConnect:
					{
						// Waits for the user's answer; e_closed then reconnects on a later frame
						// if messages are pending.
						if (NetworkTipsUI.CheckClicked())
						{
							SetState(ConnectState.e_closed);
						}
						break;
					}
				case ConnectState.e_connecting:
					{
						// The socket wrapper has finished its attempt: closed means it failed,
						// anything else means the link is up.
						if (!m_Chnl.IsConnecting())
						{
							if (m_Chnl.IsClosed())
							{
								OnConnectFail();
							}
							else
							{
								SetState(ConnectState.e_connected);
								// Queues the stored login request as soon as the link is up; with
								// no login registered it does nothing.
								SendReogin();
							}
						}
						break;
					}
				case ConnectState.e_closed:
					{
						// A closed channel reconnects only when something is waiting to be sent.
						if (!m_PeddingCache.IsEmpty())
						{
							SetState(ConnectState.e_connecting);
						}
						break;
					}
				case ConnectState.e_connected:
					{
						if (m_Chnl.IsClosed())
						{
							OnConnectBroken();
						}
						else
						{
							SendPedding();
						}
						break;
					}
			}
		}

		//发送消息
		private void SendPedding()
		{
			// Needs e_connected, a non-empty queue and no exclusive message awaiting its reply.
			if (CanSendPedding())
			{
				MsgInfo msginfo = m_PeddingCache.Pop();
				while (msginfo != null)
				{
					msginfo.Send(m_CmdPack, m_PackCodec, m_Chnl, LOG_TAG);

					// NoRes messages expect no reply, so they are not tracked and go straight back
					// to the pool.
					if (!SaveToSending(msginfo))
					{
						MsgInfoPool.Delete(msginfo);
					}

					// An exclusive message ends this batch; CanSendPedding then blocks all sends
					// until its reply removes it from m_SendingCache.
					if (msginfo.bExclusive)
					{
						break;
					}
					msginfo = m_PeddingCache.Pop();
				}
			}
		}

		//设置网络状态，如果断掉：如果支持重连则弹出重连框：如果是直接重连则尝试connect
		private void SetState(ConnectState state)
		{
			UnityEngine.Logger.Log("SetState:" + state, UnityEngine.LogLevel.Normal, LOG_TAG);
			// The state is stored before the side effects, so OnConnectBroken, reached again
			// through Disconnect, sees e_closed and does not change state again.
			m_state = state;
			switch (m_state)
			{
				case ConnectState.e_closed:
					Disconnect();
					break;
				case ConnectState.e_connected:
					m_reConnectTimes = 0;
					break;
				case ConnectState.e_connecting:
					m_Chnl.Connect(m_strIP, m_nPort);
					break;
				case ConnectState.e_waitingForUserConnect:
					NetworkTipsUI.ShowTimeout();
					break;
			}
		}

		//登陆消息监听
		private void onMSG_READY_RELOGIN()
		{
			// Disables the channel and drops the stored login request, so a later reconnect does
			// not resend it.
			Enable(false);
			m_reloginMsg = null;
		}

		//连接断开后的处理
		private void OnConnectBroken()
		{
			// After both queues give up their entries, what is left in m_SendingCache is placed
			// ahead of messages never sent, to be resent after reconnecting.
			m_PeddingCache.GiveupTimeoutMsgWithTimeout(false);
			m_SendingCache.GiveupTimeoutMsgWithTimeout(false);
			if (!m_SendingCache.IsEmpty())
			{
				m_SendingCache.LogAllTimeout();
				m_SendingCache.MoveToFront(m_PeddingCache);
			}

			// From e_closed or e_waitingForUserConnect this does nothing, which ends the SetState,
			// Disconnect, OnConnectBroken cycle.
			if (m_state == ConnectState.e_connected || m_state == ConnectState.e_connecting)
			{
				if (NetworkTipsUI.IsShowing())
				{
					SetState(ConnectState.e_waitingForUserConnect);
				}
				else
				{
					SetState(ConnectState.e_closed);
				}
			}
		}

		//连接失败后的处理
		private void OnConnectFail()
		{
			m_reConnectTimes++;
			// Example: failures 1 to 3 only fall back to e_closed and retry on a later frame; the
			// fourth calls m_BrokenCallback and resets the count. With no callback set, the count
			// keeps rising.
			if (m_reConnectTimes > MAX_RECONNECT_TIME && m_BrokenCallback != null)
			{
				m_reConnectTimes = 0;
				m_BrokenCallback();
			}
			OnConnectBroken();
		}

		/// <summary>
		/// 注册最后的登陆消息
		/// </summary>
		public void SetLoginReq(ProtoBuf.IExtensible pbBuf)
		{
			m_reloginMsg = pbBuf;
		}

		//发送最后的登陆消息
		private void SendReogin()
		{
			if (m_reloginMsg == null)
			{
				return;
			}
			// The codec key is cleared before the relogin request goes out; OnReloginCallback sets
			// the new key from its reply through BussicnessServer.
			SetSecretKey(null);
			SendMsg((uint)EnmCmdID.CS_RELOGIN_REQ, m_reloginMsg, OnReloginCallback);
		}

		//重新登陆后更新加密串
		private void OnReloginCallback(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
		{
			if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
			{
				CSLoginRes res = PackCodec.Deserialize<CSLoginRes>(RecvMsg);
				if (res.ForceUpdate)
				{
					//强制更新了，把错误反馈给玩家
					GameKernel.Get<NetErrorHandler>().VersionUpdate(res.DownLoadUrl);
				}
				else
				{
					//更新秘钥
					GameKernel.Get<BussicnessServer>().SetSecretKey(res.SecretKey);
					// 服务器只有在SCID_CSLOGIN 协议回应中才能确保包含秘钥的包是明文，需要在总登录协议中同步服务器时间
					GameTools.SetServerTime(res.ServerTime);
					if (m_ReconnectCallback != null)
					{
						m_ReconnectCallback();
					}
				}
			}
			else
			{
				// The server no longer takes this session: only a new login gets back in.
				Messenger.Broadcast("MSG_NEED_RELOGIN");
			}
		}


		//根据一条消息的发送信息生成一个消息发送类
		private MsgInfo CreateMsgInfo(uint cmdID, ProtoBuf.IExtensible pbBuf, CMsgDelegate callback, string LogInfo)
		{
			// Serialized here, so later changes to pbBuf do not alter the queued bytes.
			byte[] pbBody = PackCodec.Serialize(pbBuf);
			uint uSeqID = NextSeqID();
			return MsgInfoPool.New(uSeqID,
				cmdID,
				pbBody,
				callback,
				TIME_OUT,
				LogInfo);
		}

		//检测是否能发送
		private bool CanSendPedding()
		{
			if (m_state == ConnectState.e_connected && !m_PeddingCache.IsEmpty() && !m_SendingCache.IsExclusiveing())
			{
				return true;
			}
			return false;
		}

		//检查指定消息是否能发送
		private bool CanSendMsg(uint cmdID)
		{
			if (!m_bEnabled)
			{
				UnityEngine.Logger.Log(((EnmCmdID)(int)cmdID).ToString() + " send fail, network disabled", UnityEngine.LogLevel.Normal, LOG_TAG);
				return false;
			}

			// Commands in OnlyOneCmdIDList are refused while another copy is still waiting or
			// awaiting a reply.
			if (NetworkDefine.OnlyOneCmdIDList.Contains((int)cmdID))
			{
				if (m_PeddingCache.Contain(cmdID) || m_SendingCache.Contain(cmdID))
				{
					UnityEngine.Logger.Log(((EnmCmdID)(int)cmdID).ToString() + " send fail, cmd should be only one", UnityEngine.LogLevel.Normal, LOG_TAG);
					return false;
				}
			}

			return true;
		}

		//消息序列号+1
		private uint NextSeqID()
		{
			// Pre-increment makes the first id 1, keeping 0 free as SendMsg's rejection value and
			// as HandleRecvData's push marker.
			m_uSeqId++;
			return m_uSeqId;
		}
		//检查IP和port有木有都是空的
		private bool HasIP()
		{
			return m_strIP.Length > 0 && m_nPort != 0;
		}

		//保存发送包
		private bool SaveToSending(MsgInfo msginfo)
		{
			// Returning false tells SendPedding to release the message to the pool itself.
			if (!msginfo.NoRes)
			{
				m_SendingCache.Push_Back(msginfo);
				return true;
			}
			return false;
		}
	}
}
