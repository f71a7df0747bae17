/*
 * Registers its prompt object with CombatReportMgr on Awake. A coroutine then waits frame by frame
 * until UpdateUIStateMark reports the UI ready, and shows the prompt only if PromoteShow is set,
 * with the new icon rather than the help icon.
 */
using UnityEngine;
using System.Collections;

public class CombatPromopte : MonoBehaviour
{
    public GameObject CombatPromopteOj;
   

	void Awake () {
        CombatReportMgr.Instance().ObjectPrompot = CombatPromopteOj;
        StartCoroutine(CombatPromopteShowTrue());
    }

    IEnumerator CombatPromopteShowTrue()
    {
        UpdateUIStateMark updateUIState = Framework.GameKernel.Get<UpdateUIStateMark>();
        // Polls once per frame. If the flag never becomes true, the prompt keeps its prefab state.
        while (!updateUIState.UpdateUIState)
        {
            yield return null;
        }
        CombatPromopteOj.SetActive(CombatReportMgr.Instance().PromoteShow);
        if (CombatReportMgr.Instance().PromoteShow)
        {
            CombatPromopteOj.GetComponent<NewPastilleBehavior>().HelpIcon.SetActive(false);
            CombatPromopteOj.GetComponent<NewPastilleBehavior>().NewIcon.SetActive(true);
        }
    }

    public void CombatPromopteShowFalse()
    {
        CombatPromopteOj.SetActive(false);
    }
}
