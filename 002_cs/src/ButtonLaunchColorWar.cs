/*
 * Starts the transition into the colour war player-matching scene. Clicks count only while
 * m_enableClick is true. Because this object listens to MSG_ENTER_PVE_MATCHSCENE, its own false
 * broadcast disables it until a true broadcast arrives. After a bump and a frame end,
 * Root_ColorWar is kept across scene loads and runs WaitForLoading. WaitForLoading instantiates
 * MatchPlayerRoot, shrinks and fades FakeTexture and the hexagon transition to black, then scales
 * MatchContainer up with a slight overshoot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ButtonLaunchColorWar : MonoBehaviour
{
	void Awake()
	{
		Messenger.AddListener<bool>("MSG_ENTER_PVE_MATCHSCENE", SetClickState);
	}

	void Destroy()
	{
		Messenger.RemoveListener<bool>("MSG_ENTER_PVE_MATCHSCENE", SetClickState);
	}

	void SetClickState(bool isClick)
	{
		m_enableClick = isClick;
	}

	bool GetClickState()
	{
		return m_enableClick;
	}

	public void StartTransition()
	{
		if(!GetClickState())
		{
			return;
		}
		AudioController.Play("Gui_Click_Gen");
		Messenger.Broadcast<bool>("MSG_ENTER_PVE_MATCHSCENE", false);
		StartCoroutine(this.PrepareLoading());
	}

	private IEnumerator PrepareLoading()
	{
		GenericTool.TweenBumpButton(base.gameObject);
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForEndOfFrame();
		UIRoot uiRoot = GameObject.Find("Root_ColorWar").GetComponent<UIRoot>();
		UnityEngine.Object.DontDestroyOnLoad(uiRoot.gameObject);
		// Running the rest on the persistent UI root keeps the coroutine alive if this button's
		// object is disabled or destroyed.
		uiRoot.StartCoroutine(this.WaitForLoading());
		yield break;
	}

	private IEnumerator WaitForLoading()
	{
		yield return this.m_asyncOperation;
		yield return new WaitForSeconds(0.05f);
		GameObject matchPlayerObj = UnityEngine.Object.Instantiate(Resources.Load("Prefab/MatchPlayer/MatchPlayerRoot")) as GameObject;
		matchPlayerObj.name = "MatchPlayerRoot";
		MatchPlayerScene.Instance.TransitionHexaParent.SetActive(true);
		MatchPlayerScene.Instance.ContainerColorWar.transform.localScale = Vector3.one * 38f;
		TweenScale.Begin(MatchPlayerScene.Instance.TransitionHexaParent, 0.5f, Vector3.zero);
		GameObject fadeGo = GameObject.Find("FakeTexture");
		TweenScale.Begin(fadeGo, 0.5f, Vector3.zero);
		TweenColor.Begin(fadeGo, 0.4f, Color.black);
		TweenAlpha.Begin(fadeGo, 0.4f, 0f);
		foreach (UITexture uiTexture in MatchPlayerScene.Instance.TransitionHexaParent.GetComponentsInChildren<UITexture>())
		{
			TweenColor.Begin(uiTexture.gameObject, 0.4f, Color.black);
			TweenAlpha.Begin(uiTexture.gameObject, 0.4f, 0f);
		}
		yield return new WaitForSeconds(0.25f);
		GameObject container = GameObject.Find("MatchContainer");
		TweenScale scale = TweenScale.Begin(container, 0.6f, Vector3.one);
		// Keys at curve times 0.6 and 0.61 (value 1.001) and 0.7 (0.998) make the scale overshoot
		// its target by 0.1% and dip 0.2% under before settling.
		scale.animationCurve.AddKey(0.6f, 1.001f);
		scale.animationCurve.AddKey(0.61f, 1.001f);
		scale.animationCurve.AddKey(0.7f, 0.998f);
		AudioController.Play("Gui_Macro_ColorSelect_Intro");
		yield break;
	}

	private AsyncOperation m_asyncOperation;

	public bool m_enableClick = true;
}
