/*
 * Spawns a small feedback sprite at a kill position, moves it toward the energy bar, and destroys
 * it a second later. Initialize must run first to find the parent and the bottom anchor.
 * AddFeedback turns a world point into a UI-camera point through viewport space, and
 * AddFeedbackScreenPosition spawns and tweens the sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PVPFeedbackKillManager
{
	private GameObject m_parent;
	private Vector3 m_screenDestination;
	private TweenScale m_scaleTweener;
	private float m_tweenPlayTime;
	private readonly List<GameObject> m_feedBacks = new List<GameObject>();

	public void Initialize()
	{
		m_parent = GameObject.Find("MedalsParent");
		m_screenDestination = GameObject.Find("AnchorBottom").transform.localPosition + new Vector3(0, 9, 0);
	}

	public void AddFeedback(Vector3 worldPosition)
	{
		Vector3 screenPosition = Camera.main.WorldToViewportPoint(worldPosition);
		// Depth is cleared so the UI camera maps the viewport point onto its own plane.
		screenPosition.z = 0;
		screenPosition = UI.Instance.CameraUI.ViewportToWorldPoint(screenPosition);
		AddFeedbackScreenPosition(screenPosition);
	}

	public void AddFeedbackScreenPosition(Vector3 screenPosition)
	{
		GameObject particle = GameObjectExtension.Instantiate("Feedbacks/Pastille", screenPosition, Quaternion.identity);

		//player icon randering
		particle.GetComponent<UISprite>().color = DataCenter.Instance.player.color;

		GenericTool.SetParentNGUI(particle, m_parent);
		m_feedBacks.Add(particle);

		// Move Fx to energy orb
		Vector3 destination = new Vector3((-343f)+((420f)*(PvpEnergyDataManager.Instance.GetCurEnegryNum()/PvpEnergyDataManager.Instance.GetMaxEnegryNum())), m_screenDestination.y, 0);
		TweenPosition.Begin(particle, 1f, destination);

		// The destroy coroutine runs on whichever gameplay singleton exists, with the 3v3 one
		// checked first.
		if (TriVTriGamePlay.Instance != null)
		{
			TriVTriGamePlay.Instance.StartCoroutine(DelayDestroySelf(particle));
		}
		else
		{
			PVPGamePlay.Instance.StartCoroutine(DelayDestroySelf(particle));
			
		}
	}

	public IEnumerator DelayDestroySelf(GameObject particle)
	{
		// The one-second wait matches the one-second move tween, so the sprite is removed as it
		// arrives.
		yield return new WaitForSeconds(1f);

		Object.Destroy (particle);
	}
}
