/*
 * Turns a clicked unit-list entry into the current selection. The entry stores its UnitStruct in
 * the dialog, restarts the dialog's display coroutine, and plays a bounce on the main panel. It
 * then asks DefenseAttackUnitMgr to show that unit's info. Finally it lowers the entry the manager
 * last recorded as raised, lifts and pulses this one, and records it as the new raised entry.
 */
using UnityEngine;

public class DefenseUnitItem : MonoBehaviour
{
	public DefenseUnitStruct UnitStruct;
	public DefenseAttackUnitDialog MainDefenseSystem;
	DefenseAttackUnitMgr  defenseAttackUnitMgr;
	private Coroutine displayCoroutine;
	public void Start ()
	{
		//注册按钮事件
		UIEventListener.Get (gameObject).onClick = OnClickSelection;
	}
	private void OnClickSelection (GameObject go)
	{
		// Without the dialog reference the click does nothing, so no sound, info panel or offset
		// change happens.
		if (MainDefenseSystem != null) {
			AudioController.Play ("select_units");
			MainDefenseSystem.tempUnitData = UnitStruct;
			// A display coroutine still running from an earlier click is stopped, so only one
			// SetDisplayPanle run drives the panel at a time.
			if (displayCoroutine != null) {
				StopCoroutine (displayCoroutine);
			}
			displayCoroutine = StartCoroutine (MainDefenseSystem.SetDisplayPanle ());
			//在主信息面板做动画表现
			TweenBumpBounce (MainDefenseSystem.DefenseAttackDialog, Vector3.one);
			defenseAttackUnitMgr = Framework.GameKernel.Get<DefenseAttackUnitMgr> ();
			defenseAttackUnitMgr.ShowUnitInfoSystemOb (UnitStruct.id, UnitStruct.lv, "DefenseAttackUnitDialog(Clone)/UI Root (2D)/Camera/Anchor/BattleUnitDialog/Dloag", false, false);
			SetOffsetPosition ();
		}
	}
	/// <summary>
	/// Scales the target from zero up to targetTarget over tweenTiming seconds. The curve's first
	/// key is swapped for keys at time 0 with value initialKey and at time 0.25 with value
	/// mediumKey, which shapes the bounce.
	/// </summary>
	public static TweenScale TweenBumpBounce (GameObject target, Vector3 targetTarget, float tweenTiming = 0.15f, float initialKey = 1f, float mediumKey = 0.9f, bool ignoreTimeScale = true)
	{	
		TweenScale tweenScale = TweenScale.Begin (target, tweenTiming, targetTarget);
		tweenScale.from = Vector3.zero;
		tweenScale.animationCurve.RemoveKey (0);
		tweenScale.animationCurve.AddKey (0.0f, initialKey);
		tweenScale.animationCurve.AddKey (0.25f, mediumKey);		tweenScale.ignoreTimeScale = ignoreTimeScale;
		return tweenScale;
	}
	public void SetOffsetPosition ()
	{
		DefenseUnitItem ForwardDefenseUnitItem = Framework.GameKernel.Get<DefenseAttackUnitMgr> ().ForwardDefenseUnitItem;
		if (ForwardDefenseUnitItem != null) {
			// Snaps the previously raised entry back to this entry's current y after a 0.1 s
			// delay. Its own pulsing scale tween is started and then disabled, which stops it. If
			// the same entry is clicked again, this block runs on itself and it keeps its raised
			// y.
			TweenPosition tempPosition = UITweener.Begin<TweenPosition> (ForwardDefenseUnitItem.gameObject, 0f);
			tempPosition.delay = 0.1f;
			tempPosition.to = new Vector3 (tempPosition.transform.localPosition.x,gameObject.transform.localPosition.y, tempPosition.transform.localPosition.z);
			TweenScale tempScale = TweenScale.Begin (ForwardDefenseUnitItem.gameObject, 1, new Vector3 (1, 1, 1));
			tempScale.enabled = false;
		}
		if (ForwardDefenseUnitItem != this) {
			Transform tempTrans = MainDefenseSystem.LeftArrow.transform.parent;
			// The lift equals a third of the arrow parent's scaled height. For example, height 90
			// at scale 1 gives a 30 unit rise.
			float tempDis = tempTrans.GetComponent<UIWidget> ().height * tempTrans.localScale.y;
			//让当前的选中兵出现偏移动画
			TweenPosition tempPosition1 = UITweener.Begin<TweenPosition> (gameObject, 0.1f);
			tempPosition1.delay = 0.1f;
			tempPosition1.from = gameObject.transform.localPosition;
			tempPosition1.to = gameObject.transform.localPosition + new Vector3 (0, tempDis / 3, 0);
			//缩放
			TweenScale tempScale1 = TweenScale.Begin (gameObject, 0.5f, new Vector3 (1, 1, 1));
			tempScale1.to = new Vector3 (1, 1, 1);
			tempScale1.from = new Vector3 (0.7f, 0.7f, 0.7f);
			tempScale1.animationCurve.RemoveKey (0);
			tempScale1.animationCurve.AddKey (0, 0.7f);
			tempScale1.animationCurve.AddKey (1, 1f);
			tempScale1.style = UITweener.Style.PingPong;
			//设置最新被点击的按钮
			Framework.GameKernel.Get<DefenseAttackUnitMgr> ().ForwardDefenseUnitItem = this;
		}
	}
}
