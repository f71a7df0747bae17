/*
 * Cancel button spawned by AttackMyselfButton: a click disables its collider, bounces it, then
 * fades and destroys both itself and the paired validate button over 0.25 s, invokes Action and
 * broadcasts MSG_ENTER_ATTACK_MYSELF_STATE false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ButtonCancel : MonoBehaviour
{
	public void OnClick()
	{
		base.collider.enabled = false;
		Framework.GameKernel.StartMonoCoroutine(this.Animation());
	}

	private IEnumerator Animation()
	{
		GenericTool.TweenBumpBounce(base.gameObject, 0.15f, 1f, 0.9f, true);
		yield return new WaitForSeconds(0.2f);
		float timer = 0.25f;
		TweenAlpha.Begin(base.gameObject, timer, 0f);
		UnityEngine.Object.Destroy(base.gameObject, timer);
		TweenAlpha.Begin(this.ValidateButton.gameObject, timer, 0f);
		UnityEngine.Object.Destroy(this.ValidateButton.gameObject, timer);
		this.Action();
		Messenger.Broadcast<bool>("MSG_ENTER_ATTACK_MYSELF_STATE",false);
		AudioController.Play("Gui_YesNo_Button_No");
		yield break;
	}

	/// <summary>
	/// Assigned by AttackMyselfButton along with Action; both are dereferenced when the animation
	/// runs.
	/// </summary>
	public GameObject ValidateButton;

	public ButtonValidate.PressedAction Action;
}
