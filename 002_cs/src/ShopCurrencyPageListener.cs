/*
 * Base for components that react when a shop currency page closes.
 */
using UnityEngine;

public abstract class ShopCurrencyPageListener : MonoBehaviour
{
	public abstract void OnClose();
}
