/*
 * Base class for pop-up dialogs whose showing and closing LevelCreation must allow. Create
 * instantiates a Resources prefab under the centre anchor and parks it at HidePos. OnCreate
 * registers the dialog and runs a show coroutine that fades it in, calls the OnContext hook,
 * collects guide targets and broadcasts MSG_UIDIALOG_POPOUT. Both close paths fade it out and end
 * in OnFinalSelf, which hides it, reports the hide to LevelCreation and calls OnFinal.
 */
using UnityEngine;
using System.Collections;

public abstract class UIDialog : MonoBehaviour {
    private static Vector3 ShowPos = new Vector3(0,0,-150);
    /// <summary>
    /// Far off-screen parking spot used by Create and OnFinalSelf. The dialog only comes into view
    /// when AnimationShow moves it to ShowPos.
    /// </summary>
    private static Vector3 HidePos = new Vector3(-10000,0,0);

    public static GameObject ChatDialog = null;

    public virtual void OnCreate() {
        if(LevelCreation.Instance.CanShowDialog()) {
            LevelCreation.Instance.ReadyShowDailog(this);
            Framework.GameKernel.StartMonoCoroutine(AnimationShow ());
        }
    }
    
    public virtual void Reset(){
    }
    
    public virtual void OnClose() {
        if(LevelCreation.Instance.CanCloseDialog()) {
            Framework.GameKernel.StartMonoCoroutine(AnimationHide ());
        }
    }

    public virtual void OnCloseImmediate() {
        if(LevelCreation.Instance.CanCloseDialog()) {
            // Zero-duration tweens snap to the same scale and alpha that the animated close ends
            // at, then the final step runs within this same call.
            TweenScale.Begin (gameObject, 0, Vector3.one*0.95f);
            TweenAlpha.Begin (gameObject, 0, 0);
            OnFinalSelf();
        }
    }
    
    protected virtual void OnContext(){}
    protected virtual void OnFinal(){}
    
    private void OnContextSelf() {
        OnContext();
    }
    
    private void OnFinalSelf() {
        transform.localPosition = HidePos;
        gameObject.SetActive (false);
        LevelCreation.Instance.FinishHideDailog();
        OnFinal();
    }
    
    private IEnumerator AnimationShow() {
        // Alpha is zeroed before activation so the fade-in below starts from transparent.
        TweenAlpha.Begin (gameObject, 0, 0);
        
        gameObject.SetActive (true);
        yield return new WaitForSeconds(0.2f);
        
        AudioController.PlayFutur ("Gui_Menu_Opening_Gen", 0f);
        transform.localPosition = ShowPos;
        yield return new WaitForSeconds(0.2f);
        
        TweenAlpha.Begin(gameObject, 0.15f, 1);
        GenericTool.TweenScaleBump(gameObject, Vector3.one, 0.15f, 1.2f, 0.94f);
        yield return new WaitForSeconds (0.15f);
        
        // The subclass content hook runs 0.55 s after OnCreate (0.2 + 0.2 + 0.15), once the
        // fade-in has finished.
        OnContextSelf();

        yield return new WaitForSeconds(0.5f);

        if(GuideManage.Instance != null) {
            GuideFinderInScenes finder = GuideManage.Instance.GuideFinderHelper;
            
            // ShopCam keeps its previous value when this dialog has no UnitShopCamera child, so
            // the lookups below go through the child itself.
            Transform shopcamera = gameObject.transform.Find("UnitShopCamera");
            if(shopcamera != null) {
                finder.ShopCam = shopcamera.GetComponent<Camera>();
            }
            
            GameObject ob1 = null;
            
            //Lack of attack
            if(shopcamera != null && GameObject.Find("AnchorCenter/Container/AttackView")) {
                Transform t1 = shopcamera.Find("AnchorCenter/Container/AttackView/ItemView_713/BtnUnlock");
                Transform t2 = shopcamera.Find("AnchorCenter/Container/AttackView/ItemView_712/BtnUpgrade_List");
                if(t1 != null) ob1 = t1.gameObject;
                if(t2 != null) finder.ShopButtons.Add(t2.gameObject);
            }
            //Lack of defend
            else if(shopcamera != null && GameObject.Find("AnchorCenter/Container/DefenseView")) {
                Transform t1 = shopcamera.Find("AnchorCenter/Container/DefenseView/ItemView_303/BtnUnlock");
                if(t1 != null) ob1 = t1.gameObject;
            }
            
            finder.ShopButtons.Add(ob1);
        }
        
        Messenger.Broadcast("MSG_UIDIALOG_POPOUT");
    }
    
    private IEnumerator AnimationHide() {
        AudioController.Play ("Gui_Menu_Closing_Gen");
        TweenScale.Begin(gameObject, 0.15f, Vector3.one*0.95f);
        TweenAlpha.Begin(gameObject, 0.15f, 0);
        yield return new WaitForSeconds (0.15f);

        OnFinalSelf();
    }

    public static T Create<T>(string path) where T : UIDialog {
        GameObject ori = Resources.Load(path) as GameObject;
        GameObject go = GameObject.Instantiate(ori) as GameObject;
        
        GenericTool.SetParentNGUI(go, LevelCreation.Instance.AnchorCenter);
        go.transform.localPosition = HidePos;
        
        return go.GetComponent<T>();
    }
}
