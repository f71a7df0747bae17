/*
 * Shows a locked territory's overlay. A click shows a warning built from the minimum level the
 * config gives for nTerritoryID and plays an error sound. It then briefly swaps the base lock
 * image for a flash. m_bFlashed blocks further clicks until that half-second flash coroutine
 * finishes and resets it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TerritoryLockedBehaviour : MonoBehaviour 
{
	[HideInInspector]
	public int nTerritoryID;

	public Animation transLockUI;
	public Animator transLockUIFlash;
	public Transform transBaseLockUI;
	bool m_bFlashed = false;

	/// <summary>
	/// Language key whose text must hold a {0} slot, which receives the territory's minimum level.
	/// </summary>
	public string WarningTipKey = "test{0}";

	public void Awake()
	{
		transBaseLockUI.gameObject.SetActive(true);
		transLockUI.gameObject.SetActive(false);
		transLockUI.playAutomatically = false;
		transLockUI.Stop();
		transLockUIFlash.gameObject.SetActive(false);
	}

	public void OnClick()
	{
		if (m_bFlashed) return;
		m_bFlashed = true;

		string strText = ResBinData.Instance.GetLanguage(WarningTipKey);
		int nMinLv = ResBinData.Instance.GetMinLevelForTerritory(nTerritoryID);
		string strFinalText = string.Format(strText, nMinLv.ToString());
		MessageTips.CreateWarningTips(strFinalText);
		AudioController.Play("Gui_Wrong_Gen");

		Framework.GameKernel.StartMonoCoroutine (ShowAnimation_unlocked_flashed ());
	}

	/// <summary>
	/// Shows only the unlock animation object and polls every 0.1 s until it stops playing; the
	/// base lock image stays hidden afterwards.
	/// </summary>
	public IEnumerator ShowAnimation_unlocked ()
	{

		transLockUI.gameObject.SetActive(true);
		transLockUIFlash.gameObject.SetActive(false);
		transBaseLockUI.gameObject.SetActive(false);
		transLockUI.Play ();
		while(true == transLockUI.isPlaying)
		{
			yield return new WaitForSeconds(0.1f);
		}
	}

	public IEnumerator ShowAnimation_unlocked_flashed ()
	{

		transBaseLockUI.gameObject.SetActive(false);
		transLockUI.gameObject.SetActive(false);
		transLockUIFlash.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		transBaseLockUI.gameObject.SetActive(true);
		transLockUIFlash.gameObject.SetActive(false);

		m_bFlashed = false;
	}
}
