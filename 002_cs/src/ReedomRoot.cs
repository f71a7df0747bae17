/*
 * Shows a code-redemption popup under ComRootUI's centre anchor, fading and bump-scaling it in
 * over a greyed background. Reedom sends the typed code to the business server. CallBack shows a
 * success tip and closes the popup only when the status is success and the reply deserializes to a
 * non-null result.
 */
using UnityEngine;
using System.Collections;
using cs;
using Network;
using Framework;

public class ReedomRoot : MonoBehaviour
{
    public UIInput ReedomInput;

    #region Instantiate
    /// <summary>
    /// The prefab's local position is copied onto the instance after AddChild parents it, so it
    /// keeps the prefab's offset from the anchor.
    /// </summary>
    public static void ShowReedom()
    {
        GameObject root = Resources.Load("UI/ReedomRoot") as GameObject;
        Vector3 position = root.transform.localPosition;
        GameObject instance = NGUITools.AddChild(ComRootUI.Instance.GetAnchor(ComRootUI.Anchor.Center), root);
        instance.name = "ReedomRoot";
        instance.transform.localPosition = position;
    }

    #endregion Instantiate

    #region Unity

    void Awake()
    {
        StartCoroutine(Show());
    }

    #endregion Unity

    /// <summary>
    /// The panel starts fully transparent; after 0.4 s it fades to opaque in 0.05 s while the root
    /// gets a scale bump.
    /// </summary>
    public IEnumerator Show()
    {
        AudioController.PlayFutur("Gui_Menu_Opening_Gen", 0.0f);

        gameObject.GetComponentInChildren<UIPanel>().alpha = 0.0f;

        if (LevelCreation.Instance != null)
        {
            LevelCreation.Instance.SetGreyBackGround(0.2f);
        }

        yield return new WaitForSeconds(0.4f);

        TweenAlpha.Begin(gameObject.GetComponentInChildren<UIPanel>().gameObject, 0.05f, 1.0f);
        GenericTool.TweenScaleBump(gameObject, Vector3.one, 0.25f, 1.2f, 0.94f);
    }

    public void Close()
    {
        AudioController.Play("Gui_Menu_Closing_Gen");

        if (LevelCreation.Instance != null)
        {
            LevelCreation.Instance.UnSetGreyBackGround();
        }

        Destroy(gameObject);
    }

    public void Reedom()
    {
        CSReedemCodeReq req = new CSReedemCodeReq();
        req.Code = ReedomInput.text;
        GameKernel.Get<BussicnessServer>().SendMsg(10107u, req, CallBack, string.Empty);

    }

    /// <summary>
    /// A failed status or null reply leaves the popup open with no message.
    /// </summary>
    public void CallBack(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSReedemCodeRes res = PackCodec.Deserialize<CSReedemCodeRes>(RecvMsg);
            if (res != null)
            {
                MessageTips.CreateNormalTips("ReedomSuccess");
                Close();
            
            }
     
        }
    }
}
