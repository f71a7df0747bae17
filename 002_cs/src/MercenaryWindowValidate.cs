/*
 * Confirms the mercenary shown in the info window and displays the chosen mercenary on the
 * soldier.
 */
using UnityEngine;

public class MercenaryWindowValidate : MonoBehaviour
{
    /// <summary>
    /// A value of -1 mirrors the soldier texture horizontally in ShowMercenaryChoosed.
    /// </summary>
    public static float mirrorFactor = -1f;
    void OnClick()
    {
        // Stores the window's mercenary as the selection, hides the window and bumps the selected
        // tile's visual to 0.75 scale.
        MercenariesManager.MercenarySelected = LevelAttack.Instance.MercenaryRoot.MercenaryInfos.Index;
        LevelAttack.Instance.MercenaryRoot.gameObject.SetActive(false);
        if (MercenarySelector.CurrentSelected != null)
        {
            GenericTool.TweenScaleBump(MercenarySelector.CurrentSelected.Visual, Vector3.one * 0.75f, 0.3f, 1.5f, 0.9f);
        }
        ShowMercenaryChoosed();

    }

    /// <summary>
    /// Does nothing when no mercenary is chosen (-1) or no soldier exists. Otherwise it puts the
    /// chosen texture on the soldier's Soldier child, starts it at 0.9 scale with x mirrored, and
    /// tweens it to full size with an overshoot.
    /// </summary>
    public static void ShowMercenaryChoosed()
    {
        if (MercenariesManager.MercenarySelected == -1)
            return;
        if (LevelAttack.Instance.Soldier == null)
            return;
        UITexture texture = LevelAttack.Instance.Soldier.transform.Find("Soldier").GetComponent<UITexture>();
        Texture2D oldTexture = Resources.Load<Texture2D>(MercenariesManager.GetMercenary(MercenariesManager.MercenarySelected).UITextureName);
        Texture2D mask = Resources.Load<Texture2D>("Mask/" + MercenariesManager.GetMercenary(MercenariesManager.MercenarySelected).UITextureName);
        texture.material.SetColor("_MyColor", GameTools.EnemyColor);
        texture.material.SetColor("_TheirColor", DataCenter.Instance.player.color);
        texture.material.SetTexture("_MaskTex", mask);
        texture.mainTexture = oldTexture;
        texture.enabled = false;
        texture.enabled = true;
        texture.gameObject.transform.localScale = new Vector3(mirrorFactor * 0.9f, 0.9f, 0.9f);
        TweenScale tween = TweenScale.Begin(texture.gameObject, 0.3f, new Vector3(mirrorFactor, 1f, 1f));
        tween.animationCurve.AddKey(0.6f, 1.5f);
        tween.animationCurve.AddKey(0.9f, 0.9f);
    }
}
