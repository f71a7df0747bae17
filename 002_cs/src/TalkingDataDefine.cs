using UnityEngine;

public class TalkingDataDefine
{
	/// <summary>
	/// Analytics event identifiers. Inserting a member shifts the numeric value of every member
	/// after it.
	/// </summary>
	public enum NameEnum
	{
		F_Splash ,        // 显示splash界面
		F_IntroAnim,    // 显示公司动画
		F_RequestLogin,   // 请求登录的界面
		F_LoginSuccess, // 登录成功
		F_RequestBoot,   // 请求获取引导标示
		F_BootSuccess,   // 引导标示成功
		F_RequestHotUpdate,   // 请求热更新设置
		F_RequestBaseInfo,    // 请求开始玩家数据
		F_BaseInfoSuccess,    // 获取玩家数据成功
		F_LoginComplete,    


		F_StartNewGuide,    // 开始新手引导
		F_EnterCreationMap,  // 进入自定义关，如果没完成引导，进入创建地图的界面

		// 进入场景所需时间，统计场景载入和异步加载的时间
		Time_EnterSceneTime,
		/// <summary>
		/// 时间统计，包括逻辑，消耗和获得物品，载入时间
		/// </summary>
		Time_Elapse,		
		
		/// <summary>
		/// 协议处理时间，用于统计哪些协议处理不够优化
		/// </summary>
        Proto_SpendTime_ID, //协议ID
        Proto_SpendTime_TIME,//协议处理时间
		/// <summary>
		/// The comment beside this member says its statistic has a bug.
		/// </summary>
		Proto_Giveup,	//协议放弃优先级，该统计有bug
		Proto_Timeout,	//协议超时
        Reply_upload,
        Reply_download,
	}


}
