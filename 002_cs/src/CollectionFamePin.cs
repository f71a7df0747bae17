/*
 * Slides an equip thumbnail between OffPosition and OnPosition while tweening a player-colored bar
 * between width 0 and 272, both over 0.125 s. ForceOff snaps straight to the off state without
 * tweening, and Awake applies it.
 */
using UnityEngine;

public class CollectionFamePin : MonoBehaviour
{
	public GameObject EquipThumb;

	public GameObject EquipBG;

	public Vector3 OffPosition;

	public Vector3 OnPosition;

	public CollectionBoard ItemParent;

	public UISprite ColoredSprite;

	/// <summary>
	/// Shared length of both the slide tween and the width tween.
	/// </summary>
	private float m_duration = 0.125f;

	private int m_initWidth = 272;

	private void Awake()
	{
		ColoredSprite.color = DataCenter.Instance.player.color;
		ForceOff();
	}

	public void OnClick()
	{
		Logger.LogError("old function has been deleted!!! please check!!!!!");
	}

	public bool SetEquipState()
	{
		Logger.LogError("old function has been deleted!!! please check!!!!!");
		return false;
	}

	public void SetOn()
	{
		TweenPosition.Begin(EquipThumb, m_duration, OnPosition);
		TweenWidth.Begin(ColoredSprite.GetComponent<UIWidget>(), m_duration, m_initWidth);
	}

	public void SetOff()
	{
		TweenPosition.Begin(EquipThumb, m_duration, OffPosition);
		TweenWidth.Begin(ColoredSprite.GetComponent<UIWidget>(), m_duration, 0);
	}

	public void ForceOff()
	{
		EquipThumb.transform.localPosition = OffPosition;
		ColoredSprite.GetComponent<UIWidget>().width = 0;
	}
}
