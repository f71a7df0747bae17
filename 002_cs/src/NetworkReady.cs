/*
 * Prepares the business server connection in two steps. InitBussinessServer asks the directory
 * server for the business hosts, and OnRequestIPList hands the returned IP and port pairs to the
 * business server and reports the outcome. All state is static, so only one preparation is tracked
 * at a time and IsNetworkReady reflects the latest attempt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NetworkReady {
    public static bool IsNetworkReady() {
        return m_bGetIPList;
    }

    //初始化连接DirectoryServer, 获取BuissnessServer的IPList
    public static void InitBussinessServer(Action<bool> callback) {
        // A second call before the reply replaces the stored callback, so only the latest caller
        // is told the result.
        m_prepareCallback = callback;
        // Cleared before sending, so IsNetworkReady stays false until a reply succeeds.
        m_bGetIPList = false;


        cs.CSGetGameSvrMinLoadReq req = new cs.CSGetGameSvrMinLoadReq();

        Framework.GameKernel.Get<Network.DirServer>().Enable(true);
        Framework.GameKernel.Get<Network.DirServer>().Disconnect();
        Framework.GameKernel.Get<Network.DirServer>().SendMsg(3u, req, OnRequestIPList, string.Empty);
    }

    private static void OnRequestIPList(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg) {
        if (Util.IsNetworkSuccess(result)) {
            cs.CSGetGameSvrMinLoadRes response = Network.PackCodec.Deserialize<cs.CSGetGameSvrMinLoadRes>(RecvMsg);
            System.Text.StringBuilder logInfo = Utility.GetLogBuilder();
            List<KeyValuePair<string, int>> IkvList = new List<KeyValuePair<string, int>>();
            logInfo.Append("Bussiness ip list: ");
            for (int i = 0; i < response.Hosts.Count; i++) {
                IkvList.Add(new KeyValuePair<string, int>(response.Hosts[i].Ip, response.Hosts[i].Port));
                logInfo.Append(response.Hosts[i].Ip).Append("-").Append(response.Hosts[i].Port);
                logInfo.Append("||");

            }
            Logger.Log(logInfo.ToString(), LogLevel.Detail, Predefine.LOG_FILETER_TCP);

            //链接Bussiness Server
            Framework.GameKernel.Get<Network.BussicnessServer>().Enable(true);
            // The business server is enabled and disconnected before its host list is replaced,
            // and the ready flag is set only after all three steps.
            Framework.GameKernel.Get<Network.BussicnessServer>().Disconnect();
            Framework.GameKernel.Get<Network.BussicnessServer>().SetIPList(IkvList);
            m_bGetIPList = true;
            if (m_prepareCallback != null) {
                m_prepareCallback(true);
            }
        } else {
            // On failure the ready flag stays false and no host list is set.
            if (m_prepareCallback != null) {
                m_prepareCallback(false);
            }
        }
    }

    static Action<bool> m_prepareCallback;
    static bool m_bGetIPList;
}
