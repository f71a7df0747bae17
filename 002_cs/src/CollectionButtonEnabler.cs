/*
 * Enables the attached UIButton only when the collection has at least one unlocked part and
 * AllowEnable is set. Start polls every 0.1 s until a player exists; Update rechecks each frame
 * while the button is disabled, so it can turn on later but Update never turns it off.
 */
using System.Collections;
using UnityEngine;

public class CollectionButtonEnabler : MonoBehaviour
{
	private UIButton m_button;

	public bool AllowEnable = true;

	private void Start()
	{
		StartCoroutine(StartRoutine());
	}

	private IEnumerator StartRoutine()
	{
		while (GameTools.Player == null)
		{
			yield return new WaitForSeconds(0.1f);
		}
		if (GlobalsVariables.Collection != null)
		{
			base.GetComponent<UIButton>().enabled = GlobalsVariables.Collection.UnlockedPartCount() > 0 && AllowEnable;
		}
		else
		{
			base.GetComponent<UIButton>().enabled = false;
		}
	}

	public void CheckEnable()
	{
		if (!(GameTools.Player == null) && !(GlobalsVariables.Collection == null))
		{
			FindButton();
			m_button.enabled = GlobalsVariables.Collection.UnlockedPartCount() > 0 && AllowEnable;
		}
	}

	private void FindButton()
	{
		if (m_button == null)
		{
			m_button = base.GetComponent<UIButton>();
		}
	}

	public void Update()
	{
		FindButton();
		if (!m_button.enabled)
		{
			CheckEnable();
		}
	}
}
