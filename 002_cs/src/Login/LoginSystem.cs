/*
 * Runs login as a chain of callbacks. LoginPlayer signs in, VersionConfig fetches remote settings
 * and resources, and a base-info request fills the player data systems. An optional login notice
 * is then shown, and MSG_LOGIN_COMPLETE is broadcast at the end. MSG_LOGIN_RESULT reports the
 * sign-in outcome either way, but a failure at any later step stops the chain with no further
 * message. Both start methods share onLoginCallback, so everything after sign-in is the same for
 * them.
 */
using UnityEngine;

namespace Login {
    public class LoginSystem {
        public LoginSystem() {
        }

        // Properties

        public bool AutoLogin {
            get;
            set;
        }

        // Public Methods

        public void StartLogin(string account, string password) {
            AudioController.Play("Mus_Jingle_MenuOut_Title_Start");
            m_loginPlayer.StartLogin(account, password, onLoginCallback);
        }

        public void StartLoginWithActivationCode(string activitionCode, string strType) {
            m_loginPlayer.StartLoginWithActivationCode(activitionCode, strType, onLoginCallback);
        }

        /// <summary>
        /// Prefers the token held in PushCommonFile and falls back to the one saved under
        /// push_token in PlayerPrefs. That fallback yields an empty string when nothing is saved.
        /// </summary>
        public string GetPushToken() {
            string tPushToken = string.Empty;
            if (string.IsNullOrEmpty(PushCommonFile.PushToken)) {
                tPushToken = PlayerPrefs.GetString("push_token");
            } else {
                tPushToken = PushCommonFile.PushToken;
            }
            return tPushToken;
        }

        // Private Methods

        private void onLoginCallback(bool bSuccessed) {
            Logger.Log("!!!!!!!!!!!!!!", LogLevel.Normal, Predefine.LOG_FILETER_TCP);
            Messenger.Broadcast<bool>("MSG_LOGIN_RESULT", bSuccessed);
            if (bSuccessed) {
                // The version config step runs only after a successful sign-in, and its result
                // arrives in OnVersionConfig.
                m_VersionConfig.GetVersionConfig(OnVersionConfig);
            }
        }

        private void OnVersionConfig(bool bSuccessed) {
            if (!bSuccessed) {
                return;
            }

            TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.F_RequestBaseInfo.ToString(), null);
            cs.CSGetBaseInfoReq req = new cs.CSGetBaseInfoReq();
            Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg(10201u, req, OnGetBaseInfo, string.Empty);
        }

        private void OnGetBaseInfo(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg) {
            // Any status other than success ends the chain here without a broadcast.
            if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC) {
                TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.F_BaseInfoSuccess.ToString(), null);
                cs.CSGetBaseInfoRes res = Network.PackCodec.Deserialize<cs.CSGetBaseInfoRes>(RecvMsg);
                // All four data systems are filled before the notice step, so they are ready by
                // the time completion is broadcast.
                DataCenter.Instance.SetBaseInfo(res.BaseInfo);
                Framework.GameKernel.Get<DailyTaskSystem>().RefreshDailyTask(res.Quest.Quests, res.Quest.Time);
                Framework.GameKernel.Get<AchievementManager>().SetData(res.Achieves);
                Framework.GameKernel.Get<IntegralMallMgr>().SetHasSkillsList(res.Skill);
                ShowNoticeSystem();
            }
        }

        private void ShowNoticeSystem() {
            NoticeSystem noticeSys = Framework.GameKernel.Get<NoticeSystem>();
            // The notice is shown only when NoticeSystem is available and holds login content;
            // otherwise the chain continues straight away.
            if (noticeSys.IsAvaliable() && (!string.IsNullOrEmpty(noticeSys.m_loginContent))) {
                Framework.GameKernel.Get<NoticeSystem>().ShowNoticeInLogin(OnNoticeSystem);
            } else {
                OnNoticeSystem(true);
            }
        }

        private void OnNoticeSystem(bool bRst) {
            // The result flag is ignored, so completion is broadcast whether or not the notice
            // reported success.
            TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.F_LoginComplete.ToString(), null);
            Messenger.Broadcast("MSG_LOGIN_COMPLETE");
        }

        // Fields
        private LoginPlayer m_loginPlayer = new LoginPlayer();
        private VersionConfig m_VersionConfig = new VersionConfig();
    }
}
