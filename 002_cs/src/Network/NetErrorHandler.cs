using cs;
using UnityEngine;

namespace Network
{
    /// <summary>
    /// Called for every sequenced reply. A non-zero status is logged and shown in the net-error dialog,
    /// except for replies whose callers handle the status themselves (ProcessManualCmdIDList).
    /// </summary>
    public class NetErrorHandler
    {
        public void HandlerTCPError(EnmCmdID cmdId, int retCode, string errMsg)
        {
            HandleError(cmdId, retCode, errMsg, Predefine.LOG_FILETER_TCP);
        }

        public void HandlerUDPError(EnmCmdID cmdId, int retCode, string errMsg)
        {
            HandleError(cmdId, retCode, errMsg, Predefine.LOG_FILETER_UDP);
        }

        /// <summary>
        /// The client is too old: tells the player and opens the download address on confirm.
        /// </summary>
        public void VersionUpdate(string url)
        {
            Logger.LogWarning("version update: " + url, LogLevel.Normal, Predefine.LOG_FILETER_TCP);
            VersionCheck check = new VersionCheck();
            check.SetDownloadURL(url);
            MessageValidationDlg.CreateYesValidation("Update", "A new version is available.", "OK", check.JumpDownloadLink, null, null);
        }

        private void HandleError(EnmCmdID cmdId, int retCode, string errMsg, string logTag)
        {
            if (retCode == (int)EnmStatusCode.ENM_STATUS_CODE_SUCC || NetworkDefine.ProcessManualCmdIDList.Contains((int)cmdId))
            {
                return;
            }
            string errorText = string.IsNullOrEmpty(errMsg) ? ((EnmStatusCode)retCode).ToString() : errMsg;
            Logger.LogError(string.Format("[{0}] error {1}: {2}", cmdId, retCode, errorText), LogLevel.Normal, logTag);
            MessageNetErrorDlg.CreateYesValidation(errorText);
        }
    }
}
