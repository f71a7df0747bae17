/*
 * Hides or shows a booster entry by setting the alpha of every UISprite and UILabel under it to 0
 * or 1 as a draggable panel reports it leaving or entering; the other ICustomDraggable callbacks
 * do nothing.
 */
using UnityEngine;

public class BoosterSelector : MonoBehaviour, ICustomDraggable
{
	public void OutOfPanelAction()
	{
		foreach (UISprite sprite in base.GetComponentsInChildren<UISprite>())
		{
			sprite.alpha = 0f;
		}
		foreach (UILabel label in base.GetComponentsInChildren<UILabel>())
		{
			label.alpha = 0f;
		}
	}

	public void InPanelAction()
	{
		foreach (UISprite sprite in base.GetComponentsInChildren<UISprite>())
		{
			sprite.alpha = 1f;
		}
		foreach (UILabel label in base.GetComponentsInChildren<UILabel>())
		{
			label.alpha = 1f;
		}
	}

	public void OnVerticalScroll()
	{
	}

	public void OnHorizontalScroll()
	{
	}

	public void InBorder(float borderRatio)
	{
	}

	public void NeedUpdate()
	{
	}
}
