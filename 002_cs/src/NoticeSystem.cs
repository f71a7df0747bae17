/*
 * Holds login and map notice texts taken from a JSON array and shows them through one NewsPopup.
 * That popup is created on first use, hidden and kept across scenes. The show methods run the
 * popup's coroutines through GameKernel because this class is not a MonoBehaviour.
 */
using UnityEngine;

public class NoticeSystem
{
    public NewsPopup m_noticeUI;

    public string m_loginContent;
	public string m_mapContent;
    public bool   m_isShowPastille;

    private bool m_bAvaliable = false;

    public bool IsAvaliable()
    {
        return m_bAvaliable;
    }

    public void ReceiveNotice(SimpleJSON.JSONArray arr)
    {
        // Element 0 supplies the login text and element 1 the map text; with fewer than two
        // elements nothing changes and IsAvaliable keeps its previous value.
        if (arr == null || arr.Count < 2)
            return;
        
        string loginContent = arr[0]["content"];
        string mapContent = arr[1]["content"];

        m_loginContent= loginContent;
		m_mapContent = mapContent;

        m_bAvaliable = true;
    }

    public void InitUI()
    {
        GameObject prefab;
        prefab = Resources.Load("UI/NewsRoot") as GameObject;

        Vector3 position = prefab.transform.localPosition;

        GameObject newsObject;
        newsObject = NGUITools.AddChild(ComRootUI.Instance.GetAnchor(), prefab);

        newsObject.transform.localPosition = position;
        m_noticeUI = newsObject.GetComponent<NewsPopup>();
        newsObject.SetActive(false);
        GameObject.DontDestroyOnLoad(newsObject);
    }

    public void ShowNoticeInLogin(System.Action<bool> callback)
    {
        if(m_noticeUI == null)
        {
            InitUI();
        }

        m_noticeUI.gameObject.SetActive(true);

        Framework.GameKernel.StartMonoCoroutine(m_noticeUI.ShowNoticeInLogin(m_loginContent, callback));
    }

    public void ShowNoticeInMap()
    {
        if(m_noticeUI == null)
        {
            InitUI();
        }

        m_noticeUI.gameObject.SetActive(true);

        Framework.GameKernel.StartMonoCoroutine(m_noticeUI.ShowNoticeInMap(m_mapContent));
    }
}
