/*
 * Leaves the preview for the match-player screen: it stops the choose dialog's timer and opens
 * that scene with needPrePlayers and showFormPreview set. The button hides itself while a guide
 * runs.
 */
using cs;
using Framework;
using Network;
using UnityEngine;

public class PreviewToBack : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		if (GuideManage.Instance != null)
		{
			gameObject.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update()
	{
	}

	public void PreviewBackToMatchPlayer()
	{
		Framework.GameKernel.Get<PreviewBattleChoose>().StopTimer();

		GameObject root = GameObject.Instantiate(Resources.Load("Prefab/MatchPlayer/MatchPlayerRoot")) as GameObject;
		// The name must be set before the path lookups below, which start at MatchPlayerRoot.
		root.name = "MatchPlayerRoot";
		GameObject.Find("MatchPlayerRoot/UI Root (2D)/code").GetComponent<MatchPlayerScene>().needPrePlayers = true;
		GameObject.Find("MatchPlayerRoot/UI Root (2D)/code").GetComponent<MatchPlayerScene>().showFormPreview = true;
	}
}
