/*
 * Sets up the in-map notice button. It is disabled when the notice system has no map text;
 * otherwise it shows a "new" badge until the player has opened the notice once. Opening sets
 * m_isShowPastille, so later Start calls leave the badge hidden.
 */
using UnityEngine;

public class NoticeButtonControl : MonoBehaviour
{
    public NewPastilleBehavior Pastille;

    void Start()
    {
        Pastille.gameObject.SetActive(false);

        if(string.IsNullOrEmpty(Framework.GameKernel.Get<NoticeSystem>().m_mapContent))
        {
            gameObject.GetComponent<UIButton>().enabled = false;
        }
        else
        {
            if(!Framework.GameKernel.Get<NoticeSystem>().m_isShowPastille)
            {
                Pastille.gameObject.SetActive(true);
                Pastille.setNewIcon();
            }
        }
    }

    public void OpenNoticeButton()
    {
        Framework.GameKernel.Get<NoticeSystem>().ShowNoticeInMap();
		Pastille.gameObject.SetActive(false);
        Framework.GameKernel.Get<NoticeSystem>().m_isShowPastille = true;
    }
}
