/*
 * Closes the mercenary info window with a 0.15 s fade and a shrink to 0.75; a click also plays a
 * sound and releases the menu lock.
 */
using UnityEngine;

public class MercenaryWindowClose : MonoBehaviour
{

    void OnClick()
    {
        AudioController.Play("Gui_Click_Gen");
        MenusManager.Instance.IsUsed = false;
        CloseWindow();
    }

    public static void CloseWindow()
    {
        TweenAlpha.Begin(LevelAttack.Instance.MercenaryRoot.gameObject, 0.15f, 0f);
        TweenScale.Begin(LevelAttack.Instance.MercenaryRoot.MercsWindow, 0.15f, Vector3.one * 0.75f);
        LevelAttack.Instance.MercenaryRoot.CurrentSelector = null;
    }
}
