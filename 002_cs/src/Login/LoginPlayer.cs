/*
 * Logs a player in, either with an account and password or through an activation code. The
 * activation path first makes an HTTP activation call, stores the code and logs in with the
 * returned account name and an empty password. RequestLogin records the credentials, drops the
 * existing connection and secret key, and sends a login request with device and version details. A
 * successful reply installs the new secret key, fills the player data and saves the credentials. A
 * forced update or an under-attack reply counts as failure. The caller's callback fires at most
 * once per attempt and is then cleared.
 */
using cs;
using Framework;
using Network;
using UnityEngine;

namespace Login
{
    public class LoginPlayer
    {
        private System.Action<bool> m_callback;
        private string m_activateCode;
        /// <summary>
        /// Stays true while the under-attack countdown dialog is open and unconfirmed. Confirming
        /// it clears the flag and cancels the automatic retry.
        /// </summary>
        private bool m_waitingTime = false;

        public LoginPlayer()
        {
        }

        public void StartLogin(string account, string password , System.Action<bool> callback)
        {
            m_callback = callback;
            RequestLogin(account, password);
        }

        public void StartLoginWithActivationCode(string activitionCode, string strType , System.Action<bool> callback)
        {
            m_activateCode = activitionCode;
            m_callback = callback;
            GameKernel.Get<BussicnessServer>().Disconnect();
            GameKernel.Get<BussicnessServer>().SetSecretKey(null);
            NetworkWrapper.Instance.ActivateGame(activitionCode , strType , OnRequestActivationCode);
        }

        private void OnRequestActivationCode(HttpServiceJSONCall.ConnectionState state, SimpleJSON.JSONNode node)
        {
            if (Util.IsNetworkPHPSuccess(state))
            {
                // 获取激活码成功
                GamePref.ActivateCode = m_activateCode;

                string accountName = (string)node["account_name"];
                RequestLogin(accountName, string.Empty);
            }
            else
            {
                OnLoginFail();
            }
        }

        private void RequestLogin(string account, string password)
        {
            TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.F_RequestLogin.ToString(), null);

            Logger.Log("Start Login: " + account);
            // These stored values are reused by the automatic retry and saved after success.
            GameKernel.Get<DataCenter>().account.strUID = account;
            GameKernel.Get<DataCenter>().account.strPassword = password;
            //游客登录 , 设备ID应该传自身设备的永久ID , 否则多台设备中游客使用同一个account_id会出问题.
            GameKernel.Get<DataCenter>().account.strToken = SystemInfo.deviceUniqueIdentifier;

            // Any open connection and old secret key are dropped before the new request goes out;
            // a successful reply installs the new key.
            GameKernel.Get<BussicnessServer>().Disconnect();
            GameKernel.Get<BussicnessServer>().SetSecretKey(null);

            string systemName, Device;
            Utility.GetDeviceInformations(out systemName, out Device);
            CSLoginReq req = new CSLoginReq();
            req.PlatType = DataCenter.Instance.version.plattype;
            req.PlayerAccount = account;
            req.PlayerPassWd = password;
            req.Token = SystemInfo.deviceUniqueIdentifier;
            //设置DeviceData
            DeviceDataType deviceData = new DeviceDataType();
            deviceData.Device = Device;
            deviceData.IMEI = SystemInfo.deviceUniqueIdentifier;
            deviceData.NTYPE = NetWorkType.OTHERNET;
            deviceData.OS = SystemInfo.operatingSystem;
            deviceData.MemSize = SystemInfo.systemMemorySize;
            deviceData.DISP = Screen.width.ToString() + "X" + Screen.height.ToString();
            deviceData.MAC = string.Empty;
            deviceData.NetSP = NetWorkSP.OTHERSP;
            //设置VersionResource
            VersionResourceType versionResource = new VersionResourceType();
            versionResource.GameVersion = DataCenter.Instance.version.version;
            versionResource.OsType = systemName;
            versionResource.ChanMerchant = DataCenter.Instance.version.channel;

            req.DeviceData = deviceData;
            req.VersionResource = versionResource;
            GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_LOGIN_REQ, req, OnLogin);
        }

        void OnLogin(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.F_LoginSuccess.ToString(), null);

                CSLoginRes res = Network.PackCodec.Deserialize<CSLoginRes>(RecvMsg);
                // A forced update reports failure after starting the update flow, and the player
                // data is left untouched.
                if (res.ForceUpdate)
                {
                    Logger.Log("Login ForceUpdate:" + res.DownLoadUrl);
                    GameKernel.Get<NetErrorHandler>().VersionUpdate(res.DownLoadUrl);
                    OnLoginFail();
                    return;
                }

                if (res.IsBeAttackingSpecified == true && res.IsBeAttacking == true)
                {   //被攻击，剩余时间显示界面
                    // A negative time is only logged; the countdown then skips its loop and
                    // retries login after the first one-second wait.
                    float leftTime = (float)res.BeAttackingLeftTime;
                    if (leftTime < 0f)
                    {
                        Logger.LogError("leftTime error" + leftTime);
                    }
                    else
                    {
                        Logger.Log("Login be attacked, leftTime:" + leftTime);
                    }

                    GameKernel.StartMonoCoroutine(TimeUpdateDlgEffect("Login_11", leftTime));
                    OnLoginFail();
                    return;
                }
                //登陆成功
                DataCenter dataCenter = GameKernel.Get<DataCenter>();
                // server用返回的id作为玩家ID,否则创建角色会出错
                dataCenter.player.playerID = res.PlayerId;
                dataCenter.player.playerName=res.Name;
                // Any non-zero RoleState means the player already has a role.
                dataCenter.player.bHasRoleInfo = res.RoleState == 0 ? false : true;
                dataCenter.player.envID = res.Env;

                GameKernel.Get<BussicnessServer>().SetSecretKey(res.SecretKey);
                GameTools.SetServerTime(res.ServerTime);

                // 保存账户密码
                GamePref.Account = DataCenter.Instance.account.strUID;
                GamePref.Password = DataCenter.Instance.account.strPassword;

                OnLoginSuccessed();
            }
            else
            {
                OnLoginFail();
            }
        }

        private void OnTimeUpdateConfirm()
        {
            m_waitingTime = false;
        }

        /// <summary>
        /// Keeps the caller's callback so it can be restored for the retry, because OnLoginFail
        /// reports false and clears it. The caller therefore hears false first and later the
        /// retry's result.
        /// </summary>
        private System.Collections.IEnumerator TimeUpdateDlgEffect(string textKey, float leftTime)
        {
            System.Action<bool> callback = m_callback;
            string strText = ResBinData.Instance.GetLanguage(textKey);

            string strYes = ResBinData.Instance.GetLanguage("YES");
            float startTime = Time.realtimeSinceStartup;
            float lTime = leftTime;
            string strInfo = string.Format(strText, GameTools.SecondsToTimeString(lTime, "HH:mm:ss"));
            MessageValidationDlg dlg = MessageValidationDlg.CreateYesValidation(string.Empty, strInfo,strYes , OnTimeUpdateConfirm);
            m_waitingTime = true;

            //先等待一秒.UI显示延迟
            yield return new WaitForSeconds(1f);
            // After a one-second wait, the remaining time is recomputed from real elapsed time
            // each second rather than by counting ticks. For example, 90 seconds shows 00:01:30
            // and then counts down, clamped to zero below 0.01.
            while (m_waitingTime && lTime > 0.01f)
            {
                lTime = leftTime - (Time.realtimeSinceStartup - startTime);
                if (lTime <= 0.01f)
                {
                    lTime = 0f;
                }
                strInfo = string.Format(strText, GameTools.SecondsToTimeString(lTime, "HH:mm:ss"));
                dlg.SetContent(strInfo);
                yield return new WaitForSeconds(1f);
            }

            // If the countdown ran out with the dialog still open, the dialog is closed and login
            // retries with the stored credentials. If the player confirmed first, nothing further
            // happens.
            if (true == m_waitingTime)
            {
                dlg.OnConfirmClick();
                m_callback = callback;
                RequestLogin(GameKernel.Get<DataCenter>().account.strUID, GameKernel.Get<DataCenter>().account.strPassword);
            }
        }
        private void OnLoginSuccessed()
        {
            Callback(true);
        }

        private void OnLoginFail()
        {
            Callback(false);
        }

        /// <summary>
        /// Clearing after the call stops a second result from reaching the same caller.
        /// </summary>
        private void Callback(bool bSuccessed)
        {
            if (m_callback != null)
            {
                m_callback(bSuccessed);
                m_callback = null;
            }
        }
    }
}
