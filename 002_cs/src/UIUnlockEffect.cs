/*
 * Shows a new-unit popup for a BattleTypeData. It plays a sound, fills in the title, name and
 * thumbnail, turns itself on and starts the particles. A click hides it and tells the guide that
 * the UnlockEffect button was clicked.
 */
using UnityEngine;

public class UIUnlockEffect : MonoBehaviour {

    public UILabel lbTitle;
    public UILabel lbName;
    public UISprite thumbSprite;
    public GameObject objEffect;
    public void PlayEffect(BattleTypeData data)
    {
        AudioController.Play("gain_units");
        lbTitle.text = GameTools.GetText("Unit_new");
        lbName.text = data.name;
        thumbSprite.spriteName = data.battleUnit.thumbName;
        thumbSprite.MakePixelPerfect();
        this.gameObject.SetActive(true);
    
        foreach (ParticleSystem p in objEffect.GetComponentsInChildren<ParticleSystem>())
        {
            p.renderer.sharedMaterial.renderQueue = 10000;
        }
        objEffect.particleSystem.Play();
    }

    public void OnClick()
    {
        gameObject.SetActive(false);
        Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED", "UnlockEffect");
    }
}
