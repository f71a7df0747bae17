/*
 * Runs a confirm-or-cancel sequence for attacking one's own area when the button is clicked.
 * OnClick locks the difficulty and training buttons, the camera, this collider and the
 * "Root_Front" menu, then starts AnimationAttack. That coroutine zooms onto the area, makes the
 * area's decorations pulse red, plays an alarm, and spawns an alert plus validate and cancel
 * buttons wired to Validate and Cancel. Cancel undoes the lock and returns the decorations to
 * their rest colour and scale. Validate only clears the click guard and the button locks. InitData
 * must have set manager before OnClick, and the lock state passes between the methods through the
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class AttackMyselfButton : MonoBehaviour
{
	private void Start()
	{
		this.InitData();
	}

	public void InitData()
	{
		// The AreaUIRootManager must sit on this object's grandparent. The area object is then
		// found by the scene name the territories manager maps from its area id.
		this.manager = base.transform.parent.parent.gameObject.GetComponent<AreaUIRootManager>();
		string areaNameFormID = MapController.Instance.GetManager<TerritoriesMgr>().GetAreaNameFormID(this.manager.AreaId);
		this.Area = GameObject.Find(areaNameFormID);
	}

	public void OnClick()
	{
		// Set on click and cleared only by Validate or Cancel, so repeated clicks while the
		// sequence is pending do nothing.
		if (this.m_waitEndOfClick)
		{
			return;
		}
		if (!this.canClick)
		{
			return;
		}
		Framework.GameKernel.Get<TerritoryUIRootMgr>().SetDifficultyButtonsClick(false);
		Framework.GameKernel.Get<TerritoryUIRootMgr>().SetTrainingButtonClick(false);
		// The previous value is kept so that Cancel restores it instead of forcing the camera back
		// on.
		this.m_oldDisableCamera = CreationCameraUpdater.DisableCamera;
		CreationCameraUpdater.DisableCamera = true;
		AudioController.Play("Gui_Click_Gen");
		this.m_waitEndOfClick = true;
		// The collider is re-enabled only by Cancel; after Validate it stays off.
		base.collider.enabled = false;
		// The reference is kept so that Cancel can reactivate the same menu; when no "Root_Front"
		// exists, Cancel skips it.
		this.m_disabledMenu = GameObject.Find("Root_Front");
		if (this.m_disabledMenu != null)
		{
			this.m_disabledMenu.SetActive(false);
		}
		Messenger.Broadcast<bool>("MSG_ENTER_ATTACK_MYSELF_STATE",true);
		base.StartCoroutine(this.AnimationAttack());
	}

	/// <summary>
	/// Wired as the spawned validate button's callback. It leaves the camera lock, the hidden menu,
	/// the disabled collider and the alert in place.
	/// </summary>
	public void Validate()
	{
		this.m_waitEndOfClick = false;
		Framework.GameKernel.Get<TerritoryUIRootMgr>().SetDifficultyButtonsClick(true);
		Framework.GameKernel.Get<TerritoryUIRootMgr>().SetTrainingButtonClick(true);
		AudioController.Play("Gui_Button_Fight");
	}

	public void Cancel()
	{
		if (this.m_disabledMenu != null)
		{
			this.m_disabledMenu.SetActive(true);
		}
		this.m_waitEndOfClick = false;
		Framework.GameKernel.Get<TerritoryUIRootMgr>().SetDifficultyButtonsClick(true);
		Framework.GameKernel.Get<TerritoryUIRootMgr>().SetTrainingButtonClick(true);
		// Zooms back out to the camera's maximum before handing camera control back.
		CreationCameraUpdater.Instance.SetZoomDestination(CreationCameraUpdater.Instance.ZoomMax);
		CreationCameraUpdater.DisableCamera = this.m_oldDisableCamera;
		base.collider.enabled = true;
		UnityEngine.Object.Destroy(this.m_alert);
		// Every decoration and its direct children tween to opaque white over 0.2 s, and each of
		// these Begin calls replaces the red PingPong colour tween.
		GameObject decorations = this.Area.transform.FindChild("Decorations").gameObject;
		for (int i = 0; i < decorations.transform.childCount; i++)
		{
			GameObject decoration = decorations.transform.GetChild(i).gameObject;
			TweenColor.Begin(decoration, 0.2f, new Color(1f, 1f, 1f, 1f));
			int j = 0;
			while (j < decoration.transform.childCount)
			{
				TweenColor.Begin(decoration.transform.GetChild(j).gameObject, 0.2f, new Color(1f, 1f, 1f, 1f));
				j++;
			}
			UISprite sprite = decoration.GetComponent<UISprite>();
			if (sprite != null)
			{
				// TweenScale.Begin stores the scale it starts from in "from", so this returns the
				// decoration to its pre-pulse scale. The component must already exist, as
				// AnimationAttack ensures.
				TweenScale.Begin(decoration, 0.2f, decoration.GetComponent<TweenScale>().from);
			}
			else
			{
				for (int k = 0; k < decoration.transform.childCount; k++)
				{
					TweenScale.Begin(decoration.transform.GetChild(k).gameObject, 0.2f, decoration.transform.GetChild(k).gameObject.GetComponent<TweenScale>().from);
				}
			}
		}
	}

	/// <summary>
	/// Reverses AddPingPongAnimation on one visual: its scale returns to the tween's start value,
	/// and every sprite below it returns to white.
	/// </summary>
	private void StopAnimation(GameObject visual)
	{
		TweenScale.Begin(visual, 0.2f, visual.GetComponent<TweenScale>().from);
		UISprite[] sprites = visual.GetComponentsInChildren<UISprite>();
		foreach (UISprite sprite in sprites)
		{
			TweenColor.Begin(sprite.gameObject, 0.2f, new Color(1f, 1f, 1f, 1f));
		}
	}

	/// <summary>
	/// Sets the local player as the attack target, starts the attack and then plays the jump
	/// animation; error and player are not read.
	/// </summary>
	private void ReceivePlayers(bool error, NetworkPlayer player)
	{
		LevelAttack.PlayerToAttack = GameTools.Player;
		LevelAttack.StartNewAttack();
		base.StartCoroutine(this.LaunchTraining());
	}

	/// <summary>
	/// Plays three hops, then fades to black. Each hop squashes y to 0.8 for 0.1 s, rises 30 units
	/// over jumpSpeed, and falls back over jumpSpeed, so one hop takes 0.3 s and all three take 0.9
	/// s.
	/// </summary>
	private IEnumerator LaunchTraining()
	{
		float jumpSpeed = 0.1f;
		Transform shadow = this.m_soldier.transform.Find("ShadowUnderFloor");
		// The shadow is reparented beside the soldier, so it stays put while the soldier moves and
		// only fades during the jump.
		GenericTool.SetParentNGUI(shadow.gameObject, this.m_soldier.transform.parent.gameObject);
		TweenPosition.Begin(shadow.gameObject, 12f * jumpSpeed, shadow.localPosition);
		int currentJump = 0;
		while (currentJump < 3)
		{
			// Each hop captures the position anew, so every landing returns to the spot where that
			// hop started.
			Vector3 initialPosition = this.m_soldier.transform.localPosition;
			TweenScale.Begin(this.m_soldier, 0.1f, new Vector3(this.m_soldier.transform.localScale.x, 0.8f, 1f));
			yield return new WaitForSeconds(0.1f);
			TweenScale.Begin(this.m_soldier, jumpSpeed, new Vector3(this.m_soldier.transform.localScale.x, 1f, 1f));
			TweenAlpha.Begin(shadow.gameObject, jumpSpeed, 0.7f);
			TweenPosition.Begin(this.m_soldier, jumpSpeed, initialPosition + new Vector3(0f, 30f, 0f));
			yield return new WaitForSeconds(jumpSpeed);
			TweenAlpha.Begin(shadow.gameObject, jumpSpeed, 1f);
			TweenPosition.Begin(this.m_soldier, jumpSpeed, initialPosition);
			yield return new WaitForSeconds(jumpSpeed);
			// Starts the 1 s fade at the end of the third hop. The final wait then lets it finish
			// before the coroutine ends.
			if (currentJump == 2)
			{
				CameraFade.StartAlphaFade(Color.black, false, 1f, 0f, null);
			}
			currentJump++;
		}
		yield return new WaitForSeconds(1f);
		yield break;
	}

	public void AttackWarning()
	{
		base.StartCoroutine(this.AttackWarningAnimation());
	}

	/// <summary>
	/// Follows the same steps as AnimationAttack up to the alert, but spawns no validate or cancel
	/// buttons.
	/// </summary>
	public IEnumerator AttackWarningAnimation()
	{
		CreationCameraUpdater.Instance.SetZoomDestination(1.36f);
		CreationCameraUpdater.Instance.SetDestination(this.manager.GetCenterPoint());
		string s = MapController.Instance.GetManager<TerritoriesMgr>().GetAreaNameFormID(this.manager.AreaId);
		this.Area = GameObject.Find(s);
		GameObject decorations = this.Area.transform.FindChild("Decorations").gameObject;
		// Real time is used so time scale does not affect it. For example, if the loop and load
		// take 0.2 s, the code waits 0.3 s more, so the pulse starts at least 0.5 s after this
		// point.
		float passedTimeBeforeLoad = Time.realtimeSinceStartup;
		ResourceRequest soldierRequest = Resources.LoadAsync("Macro3/MacroSoldier");
		for (int i = 0; i < decorations.transform.childCount; i++)
		{
			GameObject child = decorations.transform.GetChild(i).gameObject;
			// The added tweens start disabled so they stay idle until a Begin call. Cancel later
			// reads TweenScale.from from these components.
			if (child.GetComponent<TweenColor>() == null)
			{
				child.AddComponent<TweenColor>().enabled = false;
			}
			if (child.GetComponent<TweenScale>() == null)
			{
				child.AddComponent<TweenScale>().enabled = false;
			}
			// Yielding once per decoration spreads the component additions over frames while the
			// soldier prefab loads.
			yield return new WaitForEndOfFrame();
		}
		yield return soldierRequest;
		float passedTimeAfterLoad = Time.realtimeSinceStartup;
		float deltaTimeBuilding = passedTimeAfterLoad - passedTimeBeforeLoad;
		if (deltaTimeBuilding < 0.5f)
		{
			yield return new WaitForSeconds(0.5f - deltaTimeBuilding);
		}
		this.m_xFactor = 1f;
		AttackMyselfButton.DecorationAlert(decorations.transform);
		AudioController.Play("Gui_Macro_Alarme_Lp_01");
		ResourceRequest alertRequest = Resources.LoadAsync("Macro3/Feedbacks/Alert");
		ResourceRequest trainingRequest = Resources.LoadAsync("Macro3/ButtonValidateTraining");
		ResourceRequest cancelRequest = Resources.LoadAsync("Macro3/ButtonCancelTraining");
		// All three loads were started together, so waiting on them one after another only blocks
		// until the slowest one finishes.
		yield return alertRequest;
		yield return trainingRequest;
		yield return cancelRequest;
		this.m_alert = (UnityEngine.Object.Instantiate(alertRequest.asset, Vector3.zero, Quaternion.identity) as GameObject);
		this.m_alert.transform.parent = this.Area.transform;
		// The alert is parented to the area, so it moves with the map, and it sits offset (250,
		// 185) from the area centre.
		this.m_alert.transform.localPosition = this.manager.GetCenterPointLocal() + new Vector3(250f, 185f, 0f);
		yield return new WaitForSeconds(0.5f);
		AudioController.Stop("Gui_Macro_MarchePerso_Lp_01");
		yield return new WaitForSeconds(1.5f);
		yield break;
	}

	/// <summary>
	/// Started by OnClick. Validate and Cancel are reached only through the buttons it spawns.
	/// </summary>
	public IEnumerator AnimationAttack()
	{
		CreationCameraUpdater.Instance.SetZoomDestination(1.36f);
		CreationCameraUpdater.Instance.SetDestination(this.manager.GetCenterPoint());
		string s = MapController.Instance.GetManager<TerritoriesMgr>().GetAreaNameFormID(this.manager.AreaId);
		this.Area = GameObject.Find(s);
		GameObject decorations = this.Area.transform.FindChild("Decorations").gameObject;
		float passedTimeBeforeLoad = Time.realtimeSinceStartup;
		ResourceRequest soldierRequest = Resources.LoadAsync("Macro3/MacroSoldier");
		for (int i = 0; i < decorations.transform.childCount; i++)
		{
			GameObject child = decorations.transform.GetChild(i).gameObject;
			if (child.GetComponent<TweenColor>() == null)
			{
				child.AddComponent<TweenColor>().enabled = false;
			}
			if (child.GetComponent<TweenScale>() == null)
			{
				child.AddComponent<TweenScale>().enabled = false;
			}
			yield return new WaitForEndOfFrame();
		}
		yield return soldierRequest;
		float passedTimeAfterLoad = Time.realtimeSinceStartup;
		float deltaTimeBuilding = passedTimeAfterLoad - passedTimeBeforeLoad;
		if (deltaTimeBuilding < 0.5f)
		{
			yield return new WaitForSeconds(0.5f - deltaTimeBuilding);
		}
		this.m_xFactor = 1f;
		AttackMyselfButton.DecorationAlert(decorations.transform);
		AudioController.Play("Gui_Macro_Alarme_Lp_01");
		ResourceRequest alertRequest = Resources.LoadAsync("Macro3/Feedbacks/Alert");
		ResourceRequest trainingRequest = Resources.LoadAsync("Macro3/ButtonValidateTraining");
		ResourceRequest cancelRequest = Resources.LoadAsync("Macro3/ButtonCancelTraining");
		yield return alertRequest;
		yield return trainingRequest;
		yield return cancelRequest;
		this.m_alert = (UnityEngine.Object.Instantiate(alertRequest.asset, Vector3.zero, Quaternion.identity) as GameObject);
		this.m_alert.transform.parent = this.Area.transform;
		this.m_alert.transform.localPosition = this.manager.GetCenterPointLocal() + new Vector3(250f, 185f, 0f);
		GameObject validate = UnityEngine.Object.Instantiate(trainingRequest.asset, Vector3.zero, Quaternion.identity) as GameObject;
		GenericTool.SetParentNGUI(validate, base.gameObject);
		validate.transform.localPosition = new Vector3(-35f, 170f, 0f);
		// Both buttons are created at zero scale, so they are invisible until something scales
		// them up.
		validate.transform.localScale = Vector3.zero;
		validate.GetComponent<UISprite>().depth = 100;
		// Each button gets a reference to the other, and the validate button also gets the area
		// id.
		validate.GetComponent<ButtonValidate>().Validate = new ButtonValidate.PressedAction(this.Validate);
		validate.GetComponent<ButtonValidate>().areaID = this.manager.AreaId;

		GameObject cancelObject = UnityEngine.Object.Instantiate(cancelRequest.asset, Vector3.zero, Quaternion.identity) as GameObject;
		GenericTool.SetParentNGUI(cancelObject, base.gameObject);
		cancelObject.transform.localScale = Vector3.zero;
		cancelObject.transform.localPosition = new Vector3(-155f, 170f, 0f);
		cancelObject.GetComponent<UISprite>().depth = 100;
		cancelObject.GetComponent<ButtonCancel>().Action = new ButtonValidate.PressedAction(this.Cancel);
		validate.GetComponent<ButtonValidate>().CancelButton = cancelObject;
		cancelObject.GetComponent<ButtonCancel>().ValidateButton = validate;
		yield return new WaitForSeconds(0.5f);
		AudioController.Stop("Gui_Macro_MarchePerso_Lp_01");
		yield return new WaitForSeconds(1.5f);
		yield break;
	}

	/// <summary>
	/// Pulses each direct child of decoParent: its colour and its children's colours ping-pong
	/// toward (1, 0.6, 0.6) over 0.2 s. A leaf child ping-pongs its own y scale by +0.3; otherwise
	/// each of its children does. For example, a leaf with y scale 1 swings between 1 and 1.3.
	/// </summary>
	public static void DecorationAlert(Transform decoParent)
	{
		for (int i = 0; i < decoParent.childCount; i++)
		{
			GameObject decoration = decoParent.GetChild(i).gameObject;
			TweenColor tweenColor = TweenColor.Begin(decoration, 0.2f, new Color(1f, 0.6f, 0.6f, 1f));
			tweenColor.style = UITweener.Style.PingPong;
			int j = 0;
			while (j < decoration.transform.childCount)
			{
				tweenColor = TweenColor.Begin(decoration.transform.GetChild(j).gameObject, 0.2f, new Color(1f, 0.6f, 0.6f, 1f));
				tweenColor.style = UITweener.Style.PingPong;
				j++;
			}
			if (decoration.transform.childCount == 0)
			{
				TweenScale tweenScale = TweenScale.Begin(decoration, 0.2f, new Vector3(decoration.transform.localScale.x, decoration.transform.localScale.y + 0.3f, decoration.transform.localScale.z));
				tweenScale.style = UITweener.Style.PingPong;
			}
			else
			{
				for (int k = 0; k < decoration.transform.childCount; k++)
				{
					GameObject child = decoration.transform.GetChild(k).gameObject;
					TweenScale tweenScale = TweenScale.Begin(child, 0.2f, new Vector3(child.transform.localScale.x, child.transform.localScale.y + 0.3f, child.transform.localScale.z));
					tweenScale.style = UITweener.Style.PingPong;
				}
			}
		}
	}

	/// <summary>
	/// Applies the same red pulse to a single visual, scaling it and tinting every UISprite
	/// anywhere below it.
	/// </summary>
	private void AddPingPongAnimation(GameObject visual)
	{
		TweenScale tweenScale = TweenScale.Begin(visual, 0.2f, new Vector3(visual.transform.localScale.x, visual.transform.localScale.y + 0.3f, visual.transform.localScale.z));
		tweenScale.style = UITweener.Style.PingPong;
		UISprite[] sprites = visual.GetComponentsInChildren<UISprite>();
		foreach (UISprite sprite in sprites)
		{
			TweenColor tweenColor = TweenColor.Begin(sprite.gameObject, 0.2f, new Color(1f, 0.6f, 0.6f, 1f));
			tweenColor.style = UITweener.Style.PingPong;
		}
	}
	
	/// <summary>
	/// Sets the flag that OnClick checks; it is separate from the in-progress guard.
	/// </summary>
	public void SetButtonClick(bool canClick){
		this.canClick = canClick;
	}

	private bool m_waitEndOfClick;

	private GameObject m_disabledMenu;

	private GameObject m_alert;

	private GameObject m_soldier;

	/// <summary>
	/// Holds the camera lock state from before OnClick, for Cancel to restore.
	/// </summary>
	private bool m_oldDisableCamera;

	private AreaUIRootManager manager;

	private GameObject Area;

	private float m_xFactor = 1f;
	
	private bool canClick = true;
}
