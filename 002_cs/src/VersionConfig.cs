/*
 * Fetches the remote version configuration, applies its settings to global services, then updates
 * and loads resources before reporting back. GetVersionConfig stores a single callback. The chain
 * runs OnGetVersionConfig, then onResManager, then the LoadAssert coroutine, and ends in
 * OnSuccessed or OnFail, which call that callback with true or false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VersionConfig {
    public VersionConfig() {
    }

    public void GetVersionConfig(Action<bool> callback) {
        Logger.Log("Get Version Config", LogLevel.Normal, "NONE");
        // Only one callback is held, so calling again before the reply replaces it.
        m_callback = callback;
        NetworkWrapper.Instance.GetVersionConfig(OnGetVersionConfig);

        TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.F_RequestBoot.ToString(), null);
    }

    private void OnGetVersionConfig(HttpServiceJSONCall.ConnectionState state, SimpleJSON.JSONNode node) {
        if (Util.IsNetworkPHPSuccess(state)) {
            TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.F_BootSuccess.ToString(), null);
            DataStatisticsManager.uploadAdress = (string)node["LogURL"];
            SimpleJSON.JSONNode versionStatus = node["featureSwitch"]; // 功能开关列表
            m_resourceHotdate = node["resourceHotdate"];

            //登陆是否存在公告
            bool boolIsPopNotice = node["isPopNotice"].AsBool;
            // Notices are passed on only when isPopNotice is true and noticeContent is present.
            if (boolIsPopNotice && node["noticeContent"] != null) {
                SimpleJSON.JSONArray noticeNode = node["noticeContent"].AsArray;
                NoticeSystem noticeSystem = Framework.GameKernel.Get<NoticeSystem>();
                noticeSystem.ReceiveNotice(noticeNode);
            }

            SimpleJSON.JSONNode resource_version = node["resource_version"];//资源版本号
            // A missing shopImageUrl leaves the shop image base address empty.
            string strImageBaseUrl = (node["shopImageUrl"] != null) ? node["shopImageUrl"].Value : string.Empty; // 商城图片基础地址
            // featureSwitch and resourceHotdate are both required. Without either, a dialog is
            // shown and OnFail is handed to it rather than called here, and none of the settings
            // below are applied.
            if (versionStatus == null || m_resourceHotdate == null) {
                MessageValidationDlg.CreateYesValidation( "Fail", "no version protocal data", "OK", OnFail, null, null);
                return;
            }

            // 颜色掉率系数
            SimpleJSON.JSONNode jsonNodeColor = node["color_reward"];
            if (jsonNodeColor != null) {
                // The colour boost table is applied only when color_reward is present.
                GameTools.SetBoostForColors(jsonNodeColor.AsArray);
            }
            GlobalsVariables.ReplayServerHost = (string)node["BattleRecordURL"];
            // resource_version is stored here and then parsed with int.Parse, which throws unless
            // it is an integer string. The resource update result arrives in onResManager.
            DataCenter.Instance.version.resourceVersion = resource_version;
            Framework.GameKernel.Get<ShopInfo>().ImagesBaseUrl = strImageBaseUrl;
            ServerConfig.Instance().ProcessServerData(versionStatus);
            // 获取资源更新信息
            Framework.GameKernel.Get<ResManager>().StartUpdateRes(int.Parse(resource_version), m_resourceHotdate, onResManager);

        } else {
            OnFail();
        }

    }

    private void onResManager(bool bSuccessed,List<string> fileList) {
        // On success, the listed files are loaded in a coroutine started through GameKernel, and
        // success is reported only after that coroutine finishes.
        if (bSuccessed) {
            //需要加载的资源加载进来
            Framework.GameKernel.StartMonoCoroutine(LoadAssert(fileList));
        } else {
            Logger.Log("update resource fail", LogLevel.Normal, "NONE");
            OnFail();
        }
    }

    private IEnumerator LoadAssert(List<string> fileList) {
        // Waits for the file-loading coroutine to finish before calling OnSuccessed.
        yield return Framework.GameKernel.StartMonoCoroutine(ResBinData.Instance.LoadFiles(fileList));
        OnSuccessed();
    }

    private void OnFail() {
        Logger.LogError("Get Version Config Fail!!!", LogLevel.Normal, "NONE");
        if (m_callback != null) {
            m_callback(false);
        }
    }

    private void OnSuccessed() {
        Logger.Log("Get Version Config Successed!!!", LogLevel.Normal, "NONE");
        if (m_callback != null) {
            m_callback(true);
        }
    }


    private SimpleJSON.JSONNode m_resourceHotdate;
    private Action<bool> m_callback;
}
