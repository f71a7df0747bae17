/*
 * On click, plays the panel manager's tweens, skipping those aimed at panelViewer.
 */
using UnityEngine;

public class CallBackHideTweens : MonoBehaviour 
{
	public UIPanelManager m_panelManager;
	public GameObject panelViewer;

	public void OnClick(){
		m_panelManager.CallUITweens(panelViewer);
	}
}
