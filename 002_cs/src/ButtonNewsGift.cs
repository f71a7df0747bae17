/*
 * Handles a click on a news reward button: the gift is requested from the network wrapper only for
 * hard-currency rewards, and then every widget on the button and its children fades to transparent
 * over 0.2 seconds.
 */
using UnityEngine;

public class ButtonNewsGift : MonoBehaviour 
{
    public UISprite Image;

    public UILabel Label;

    public Newsinformations.RewardInformations Reward;

    public void Click()
    {
	    // Turning off the collider makes the click act only once, so the gift cannot be requested
	    // again while the button fades.
	    collider.enabled = false;

		if( Reward.RewardType == Newsinformations.RewardType.SoftCurrentcy)
        {

        }
        else if ( Reward.RewardType == Newsinformations.RewardType.HardCurrency)
        {
			NetworkWrapper.Instance.GetNewsGift(0);
        }
        
        UIWidget[] childwidgets = gameObject.GetComponents<UIWidget>();
		
		foreach(UIWidget w in childwidgets)
		{
		    TweenAlpha.Begin(w.gameObject,0.2f,0);
		}
		
		UIWidget[] childrenwidgets = gameObject.GetComponentsInChildren<UIWidget>();
		
		foreach(UIWidget w in childrenwidgets)
		{
		    TweenAlpha.Begin(w.gameObject, 0.2f, 0);
		}
    }

	public void GiftReceived(HttpServiceJSONCall.ConnectionState state, SimpleJSON.JSONNode node)
    {
			
    }
	
	
}
