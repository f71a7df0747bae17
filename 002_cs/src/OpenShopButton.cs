/*
 * Opens the mall from a currency display, or shows an error tip when that display is for diamonds,
 * and does nothing while a guide instance exists. DrawToTexture can also snapshot the main camera
 * into a new texture.
 */
using UnityEngine;

public class OpenShopButton : MonoBehaviour {

	public string GameObjectName;
	public string PageToOpen;
	public string DefaultPageToOpen;
	public string SoundOnOpening;

	public bool NeedGreyTween = true;

	public bool TryOpenShop() {
        return true;
	}

	/// <summary>
	/// The method returns at once whenever GuideManage.Instance is non-null, so no shop opens
	/// during a guide.
	/// </summary>
	public void OnOpenShop() {
        if (GuideManage.Instance != null)
        {
            return;
        }
		// The currency type comes from the PlayerItemsView on the parent object, and nothing
		// happens if the parent has none.
		PlayerItemsView currency = gameObject.transform.parent.GetComponent<PlayerItemsView>();
		if(currency != null) {
            if(currency.type != cs.EnmCurrencyType.DIAMOND)
            {
                ShowingMallSystem.Create(JumpShopSystem.SourceUI, 0, 0);
            }
            else
            {
                MessageTips.CreateNormalTips(GameTools.GetText("Shop_moneycharge_error"), null);
            }
		}
	}

	public void OnOpenShopInTreeMenu() {
	}

	// trick rendertexture to save performance ! (only for tech_tree)
	RenderTexture DrawToTexture()
	{
		RenderTexture renderTexture = new RenderTexture(
			(int)Camera.main.pixelWidth, (int)Camera.main.pixelHeight, 0, RenderTextureFormat.ARGB32);
		renderTexture.filterMode = FilterMode.Bilinear;
		
		// Rendering once into the texture and then clearing targetTexture leaves the camera
		// drawing to the screen again, with the caller holding the frozen frame.
		Camera.main.targetTexture = renderTexture;
		Camera.main.Render();
		Camera.main.targetTexture = null;
		return renderTexture;
	}


}
