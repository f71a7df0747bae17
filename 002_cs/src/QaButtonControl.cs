/*
 * Shows a Q&A button on the map once the server reports Q&A info, plus a "new" badge when the link
 * differs from the one last seen. The "MSG_CREATEMAP_INIT_AWAKE" message triggers the request.
 * Callback stores the info for OpenQaButton, which hides the badge and opens the Q&A view with it.
 */
using System;
using UnityEngine;

public class QaButtonControl : MonoBehaviour
{
    public GameObject QaBut;
    public NewPastilleBehavior Pastille;

    private cs.QAInfo qaInfo;

    void Awake()
    {
        Messenger.AddListener("MSG_CREATEMAP_INIT_AWAKE", PullInfo);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("MSG_CREATEMAP_INIT_AWAKE", PullInfo);
    }

    // Use this for initialization
    void Start()
    {
        // The button stays hidden until a successful response carries Q&A info.
        QaBut.SetActive(false);
    }

    private void PullInfo()
    {
        cs.CSGetQAInfoReq req = new cs.CSGetQAInfoReq();
		Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_GET_QA_INFO_REQ, req, Callback);

    }

    private void Callback(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            cs.CSGetQAInfoRes res = Network.PackCodec.Deserialize<cs.CSGetQAInfoRes>(RecvMsg);

            if (res != null && res.QAInfo != null)
            {
                this.qaInfo = res.QAInfo;
                QaBut.SetActive(true);

                 // Saving the new link in GamePref means the badge appears only once for each
                 // changed link.
                 if (this.qaInfo.link.CompareTo(GamePref.QaUrl) != 0)
                 {
                     GamePref.QaUrl = this.qaInfo.link;
                     Pastille.gameObject.SetActive(true);
                 }
            }
            else 
            {
                // A successful reply without info hides the button; a failed status changes
                // nothing.
                QaBut.SetActive(false);
            }
        }
    }

    public void OpenQaButton()
    {
		Pastille.gameObject.SetActive(false);
        QARoot.ShowQA(qaInfo);
    }
}
