/*
 * Dialog loaded from a prefab, placed under the center anchor, and animated in and out with sound.
 * Create runs first, then OnCreate plays the show sequence, and OnClose plays the hide sequence,
 * which ends by destroying the object.
 */
using UnityEngine;
using System.Collections;
using Framework;

public class ActivitySoldier : MonoBehaviour
{
    private Vector3 ShowPos = new Vector3(0, 0, -160);
    /// <summary>
    /// Position used when hiding, far outside the visible area.
    /// </summary>
    private Vector3 HidePos = new Vector3(-10000, 0, 0);

    public void OnCreate()
    {
        GameKernel.StartMonoCoroutine(AnimationShow());
    }

    public void OnClose()
    {
        GameKernel.StartMonoCoroutine(AnimationHide());
    }

    protected void OnFinal()
    {
        Destroy(gameObject);
    }

    public static ActivitySoldier Create()
    {
        //材料式预制
        GameObject activityResObj = (GameObject)Resources.Load("Prefab/Dialog/SoldierInfoPanel");
        //实例化指定模板的材料对象，也就是一个完整的具有逻辑的预制物
        GameObject activityResInstance = (GameObject)Instantiate(activityResObj);
        //设置场景对象绑定到
        GenericTool.SetParentNGUI(activityResInstance, LevelCreation.Instance.AnchorCenter);
        //获取相应的对话组件
        return activityResInstance.GetComponent<ActivitySoldier>();
    }

    public void GotoGuidePveScene()
    {
        LevelCreation.Instance.GotoGuidePveScene();
    }

    /// <summary>
    /// The panel starts fully transparent and waits 0.2 s before it moves to ShowPos. After another
    /// 0.2 s it fades in over 0.15 s with a scale bump, about 0.6 s in total.
    /// </summary>
    private IEnumerator AnimationShow()
    {
        TweenAlpha.Begin(gameObject, 0f, 0f);
        gameObject.SetActive(true);
        yield return new WaitForSeconds(.2f);

        //播放界面打开的音效
        AudioController.PlayFutur("Gui_Menu_Opening_Gen", 0f);

        transform.localPosition = ShowPos;

        yield return new WaitForSeconds(0.2f);

        TweenAlpha.Begin(gameObject, 0.15f, 1f);

        GenericTool.TweenScaleBump(gameObject, Vector3.one, .2f, 1.2f, 0.94f);
        yield return new WaitForSeconds(.2f);
    }

    private IEnumerator AnimationHide()
    {
        //播放界面关闭的音效
        AudioController.Play("Gui_Menu_Closing_Gen");

        TweenScale.Begin(gameObject, 0.15f, Vector3.one * 0.95f);
        TweenAlpha.Begin(gameObject, 0.15f, 0f);

        // Waits for the 0.15 s shrink and fade to finish before the panel is moved away,
        // deactivated and destroyed.
        yield return new WaitForSeconds(.15f);
        transform.localPosition = HidePos;
        gameObject.SetActive(false);
        OnFinal();
    }
}
