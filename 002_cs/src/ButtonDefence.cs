/*
 * Gates the defence entry behind a player level read from the BtnDefUnlockLevel dictionary entry.
 * Awake applies the locked look (mask, grey text, flash lock, no scale tween) or the unlocked
 * look, and subscribes to level changes. While locked, a click shows a tip naming the level plus a
 * shake. Once unlocked, a click opens defence through LevelCreation. A level change that reaches
 * the threshold while locked plays the unlock animation once.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ButtonDefence : MonoBehaviour {

	public Animator transLockUI;
	public Animator transLockUIFlash;
	public GameObject mask;
	public UILabel Text;

	private bool m_bFlashed = false;
	/// <summary>
	/// True while the locked look is showing; lets OnReceiveLevelState play the unlock animation
	/// only once.
	/// </summary>
	private bool noArrive = false;
	private int lockLevel;

	void Awake()
	{
		lockLevel = int.Parse(ResBinData.Instance.GetDictionary("BtnDefUnlockLevel"));
		transLockUI.gameObject.SetActive(false);
		if(CheckLockClickState())
		{
			mask.SetActive(true);
			transLockUIFlash.gameObject.SetActive(true);
			Text.color = new Color(0.3764706f, 0.3764706f, 0.3764706f);
			noArrive = true;
			GetComponent<TweenScale>().enabled = false;
		}
		else
		{
			mask.SetActive(false);
			transLockUIFlash.gameObject.SetActive(false);
			Text.color = new Color(1f, 1f, 1f);
			noArrive = false;
			GetComponent<TweenScale>().enabled = true;
		}
		Messenger.AddListener<int>("MSG_DATACENTER_LEVEL_CHANGED", OnReceiveLevelState);
	}

	//防御战入口
	public void EnterDefence()
	{
		if(CheckLockClickState())
		{
			// m_bFlashed is cleared 0.6 s later by the shake coroutine, so taps inside that window
			// show no second tip.
			if(m_bFlashed)
			{
				return;
			}
			m_bFlashed = true;
			string showText = string.Format(GameTools.GetText("BtnDef_lock_Tip"),lockLevel.ToString() );
			MessageTips.CreateWarningTips(showText, null);
			StartCoroutine(ShowAnimation_unlocked_flashed());
			return;
		}
		LevelCreation.Instance.OnShowDefence();
	}

	void OnDestroy()
	{
		Messenger.RemoveListener<int>("MSG_DATACENTER_LEVEL_CHANGED", OnReceiveLevelState);
	}

	//解锁动效
	public IEnumerator ShowAnimation_unlocked()
	{
		string showText = GameTools.GetText("BtnDef_unlock_Tip");
		MessageTips.CreateNormalTips(showText, null);
		transLockUI.gameObject.SetActive(true);
		transLockUIFlash.gameObject.SetActive(false);
		transLockUI.SetTrigger("playUnlockAnim");
		yield return new WaitForSeconds(0.75f);
		transLockUI.gameObject.SetActive(false);
		mask.SetActive(false);
		Text.color = new Color(1f, 1f, 1f);
	}

	//点击出flash效果
	public IEnumerator ShowAnimation_unlocked_flashed()
	{
		transLockUI.gameObject.SetActive(false);
		transLockUIFlash.gameObject.SetActive(true);
		transLockUIFlash.SetTrigger("playShakeAnim");
		yield return new WaitForSeconds(0.6f);
		m_bFlashed = false;
	}

	//判断锁定状态
	private bool CheckLockClickState()
	{
		int level = DataCenter.Instance.player.level;
		// Locked strictly below the threshold: with lockLevel 10, level 9 is locked and level 10
		// is not.
		if(level < lockLevel)
		{
			return true;
		}
		return false;
	}

	public void OnReceiveLevelState(int level)
	{
		if(level >= lockLevel && noArrive)
		{
			StartCoroutine(ShowAnimation_unlocked());
			noArrive = false;
			GetComponent<TweenScale>().enabled = true;
		}
	}
}
