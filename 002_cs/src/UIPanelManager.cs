/*
 * Notifies the creation menu if it exists, then plays forward every UIPlayTween on this object
 * except those aimed at the given target.
 */
using UnityEngine;

public class UIPanelManager : MonoBehaviour {

    public void CallUITweens(GameObject target)
    {
        if (LevelCreation_Menu.Instance != null)
            LevelCreation_Menu.Instance.OnShowFrontMenu();

        foreach (UIPlayTween tween in this.GetComponents<UIPlayTween>())
        {
             if (target != tween.tweenTarget)
                 tween.Play(true);
        }
    }
}
