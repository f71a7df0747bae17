/*
 * News popup whose two coroutines, started by the caller, set the text, hide the panel and, after
 * a short wait, fade it in with a scale bump. The login version closes itself after 12 seconds and
 * reports to a callback. The map version greys the level background instead, and Close removes the
 * grey again.
 */
using UnityEngine;
using System.Collections;
using System;

public class NewsPopup : MonoBehaviour 
{
	public UILabel LabelTitle;
	public UILabel LabelContent;
	public UITexture TextureNews;
	public Texture2D MaskTexture;
	
	private System.Action<bool> m_bCallback;

	private void Awake()
	{
		// The shader colour is the player's colour when a colour index above zero is set,
		// otherwise red.
		if (DataCenter.Instance.player.colorIndex > 0)
		{
			TextureNews.material.SetColor("_MyColor", DataCenter.Instance.player.color);
		}
		else
		{
			TextureNews.material.SetColor("_MyColor", Color.red);
		}
		TextureNews.material.SetTexture("_MaskTex", MaskTexture);
	}
	
	public IEnumerator ShowNoticeInLogin(string strContent, System.Action<bool> callback)
	{
		Invoke("Close", 12f);
		m_bCallback = callback;
		
		LabelContent.text = strContent;
		AudioController.PlayFutur("Gui_Menu_Opening_Gen", 0.0f);
		gameObject.GetComponentInChildren<UIPanel>().alpha = 0;
		yield return new WaitForSeconds(0.2f);
		TweenAlpha.Begin(gameObject.GetComponentInChildren<UIPanel>().gameObject, 0.05f,  1f);
		GenericTool.TweenScaleBump(gameObject, Vector3.one, 0.25f, 1.2f, 0.94f);
	}
	
	public IEnumerator ShowNoticeInMap(string strContent)
	{
		LabelContent.text = strContent;
		AudioController.PlayFutur("Gui_Menu_Opening_Gen", 0.0f);
		gameObject.GetComponentInChildren<UIPanel>().alpha = 0;
        if (LevelCreation.Instance != null)
        {
            LevelCreation.Instance.SetGreyBackGround(0.2f);
        }
        
		yield return new WaitForSeconds(0.4f);
		TweenAlpha.Begin(gameObject.GetComponentInChildren<UIPanel>().gameObject, 0.05f,  1f);
		GenericTool.TweenScaleBump(gameObject, Vector3.one, 0.25f, 1.2f, 0.94f);
	}
	
	public void Close()
	{
		// Cancelling the pending 12-second Invoke keeps a manual close from being followed by a
		// second, automatic one.
		CancelInvoke("Close");
		AudioController.Play("Gui_Menu_Closing_Gen");
        gameObject.SetActive(false);
        if (LevelCreation.Instance != null)
        {
            LevelCreation.Instance.UnSetGreyBackGround();
        }
        
		if (m_bCallback != null)
		{
			m_bCallback(true);
			// The callback is cleared after one call, so later closes do not report again.
			m_bCallback = null;
		}
	}
}
