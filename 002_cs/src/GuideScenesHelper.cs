/*
 * Drives a tutorial scene's skill-research guide. It steps per-corps AI variables on each
 * skill-release message, shows a skill name and icon on the button, and plays a timed research
 * animation. That animation slides the button in, fills a progress bar, flies a star toward the
 * player's first unit, slides the button out, and then increments the "GuideSkillTrigger" AI
 * variable. Awake registers the static Instance and the message listener, and OnDestroy removes
 * both. Once the tutorial step exceeds 50000000, a give-up button appears after five seconds.
 */
using UnityEngine;
using System.Collections;
using dataconfig;

/// <summary>
/// 场景只需在主层拖入这个脚本文件为教学场景的显示控制，类似lost、hasbeen场景
/// </summary>
public class GuideScenesHelper : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null once this scene object is gone.
    /// </summary>
    public static GuideScenesHelper Instance;
    public UISprite skillButton;
    public GameObject starprefab;
    public GameObject starblink;
    public Camera uiCamera;
    public UIRoot uiRoot;
    public GameObject fatherOfStar;
    public UILabel uiSkillName;
    [HideInInspector]
    public int skillId;
    [HideInInspector]
    public int skillLevel;
    void OnDestroy()
    {
        Instance = null;
        Messenger.RemoveListener<cs.EnmCorpsType>("MSG_RELEASE_SKILL", onCastSkill);
    }
    void Awake()
    {
        Instance = this;
        // The same message name is removed in OnDestroy; without that, the messenger would keep
        // calling a destroyed object.
        Messenger.AddListener<cs.EnmCorpsType>("MSG_RELEASE_SKILL", onCastSkill);
        if (DataCenter.Instance.businessData.TutorialStep > 50000000)
        {
            // Invoke looks the method up by its name string, so renaming showGiveUpButton stops
            // the button from appearing without any compile error.
            Invoke("showGiveUpButton", 5f);
        }
    }
    private void showGiveUpButton()
    {
        Transform ui = GameObject.Find("StartCode").transform;
        // Every segment of this path must match the hierarchy; if one is renamed, Find returns
        // null and reading .gameObject throws.
        GameObject skipButtonRoot = ui.Find("BattleUI/UI Root (2D)/CameraUI/Panel/AnchorTopLeft/giveUp").gameObject;
        skipButtonRoot.SetActive(true);
    }
    public void onCastSkill(cs.EnmCorpsType type)
    {
        // For an enum value of 3, the key is "skill_3".
        string variableName = "skill_" + (int)type;
        //支援技能才有2种状态
        if (AIManager.Instance.GetVariable(variableName) == 0)
        {
            AIManager.Instance.Variables[variableName] = 1;
        }
        else if (AIManager.Instance.GetVariable(variableName) == 1)
        {
            AIManager.Instance.Variables[variableName] = 2;
        }
        else if (AIManager.Instance.GetVariable(variableName) == 2)
        {
            AIManager.Instance.Variables[variableName] = 1;
        }
    }

    public void RearchFinish()
    {
        // Each finished research adds one to this counter, which the AI variables read.
        AIManager.Instance.Variables["GuideSkillTrigger"] = AIManager.Instance.GetVariable("GuideSkillTrigger") + 1;
    }

    //显示技能指引的技能tips
    public void SetSkillImg(int skillid, int skilllevel)
    {
        skillId = skillid;
        skillLevel = skilllevel;
        BaseTechTree tt = ResBinData.Instance.GetBaseTTByIdAndLv(skillid, skilllevel);
        uiSkillName.text = tt.name_explain;
        // Keeps only the text before the first '(', so "Heal (Lv2)" becomes "Heal ". A name
        // without '(' stays whole.
        string[] mm = uiSkillName.text.Split(new char[] { '(' });
        uiSkillName.text = mm[0];
        skillButton.transform.Find("skillIcon/icon").GetComponent<UISprite>().spriteName = tt.img_icon;
    }


    //坐标转换
    public Vector3 TranslatePosition(Vector3 pos, Camera cam, Camera cam2, UIRoot root2)
    {
        Vector3 tmpscreen = cam.WorldToScreenPoint(pos);
        // Dividing by the pixel size gives viewport coordinates from 0 to 1. Those are scaled by
        // the UI root's manual height (x also by aspect) into UI units, with z fixed at -100.
        tmpscreen.x = tmpscreen.x / cam.pixelWidth;
        tmpscreen.y = tmpscreen.y / cam.pixelHeight;
        return new Vector3(tmpscreen.x * cam2.aspect * root2.manualHeight, tmpscreen.y * root2.manualHeight, -100);
    }

    public void TempResearchSkill(int time)
    {
        skillButton.gameObject.SetActive(true);
        StartCoroutine(startResearchSkill(time));
    }
    IEnumerator startResearchSkill(int time)
    {
        skillButton.gameObject.SetActive(true);
        UISprite tmpProcessor = skillButton.transform.Find("progressor").GetComponent<UISprite>();
        tmpProcessor.width = 0;
        TweenPosition comein = TweenPosition.Begin(skillButton.gameObject, 0.5f, new Vector3(-162, -150, 0));
        comein.animationCurve.AddKey(0.54f, 1);
        comein.animationCurve.AddKey(0.83f, 0.98f);
        yield return new WaitForSeconds(0.5f);
        double tmpwidth = 0;
        while (tmpProcessor.width < 155)
        {
            // The bar grows by 155/time*0.01 each 0.01 s tick; with time 5 that is 0.31 per tick,
            // about 500 ticks, so time is roughly seconds.
            double perinc = 155f / time * 0.01;
            tmpwidth = tmpwidth + perinc;
            tmpProcessor.width = (int)tmpwidth;
            // Snaps to 155 when within one step, so the loop ends despite truncation to int.
            if (System.Math.Abs(tmpwidth - 155) < perinc)
            {
                tmpProcessor.width = 155;
            }
            yield return new WaitForSeconds(0.01f);
        }
        Squad tmpSquad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(DataCenter.Instance.player.playerID);
        Vector3 tmpscreenPos = Camera.main.WorldToScreenPoint(tmpSquad.Units[0].Position);
        tmpscreenPos.x = tmpscreenPos.x / Camera.main.pixelWidth;
        tmpscreenPos.y = tmpscreenPos.y / Camera.main.pixelHeight;
        // This is the same mapping as TranslatePosition, but with z at 0; the next line lifts the
        // target 50 units above the unit.
        Vector3 tmpto = new Vector3(tmpscreenPos.x * uiCamera.aspect * uiRoot.manualHeight, tmpscreenPos.y * uiRoot.manualHeight, 0);
        tmpto = tmpto + new Vector3(0, 50, 0);
        GameObject tmpFirstBlink = Instantiate(starblink) as GameObject;
        tmpFirstBlink.transform.position = skillButton.transform.Find("starblink").position;
        tmpFirstBlink.transform.SetParent(skillButton.transform);
        tmpFirstBlink.transform.localScale = new Vector3(70, 70, 70);
        tmpFirstBlink.SetActive(true);
        GameObject star = Instantiate(starprefab) as GameObject;
        star.transform.position = skillButton.transform.Find("starblink").gameObject.transform.position;
        star.transform.SetParent(fatherOfStar.transform);
        star.transform.localScale = new Vector3(1, 1, 1);
        TweenPosition tmpto1 = TweenPosition.Begin(star, 1f, tmpto);
        TweenScale tmpscle = TweenScale.Begin(star, 1f, new Vector3(0.5f, 0.5f, 0.5f));
        TweenRotation tmpRota = TweenRotation.Begin(star, 0.3f, Quaternion.Euler(0, 0, 180));
        tmpRota.style = UITweener.Style.Loop;
        yield return new WaitForSeconds(1f);
        Destroy(star);
        Destroy(tmpFirstBlink);
        //ui砍星
        GameObject blink = Instantiate(starblink) as GameObject;
        // Destroy takes effect only at the end of the frame, so the star's position can still be
        // read here.
        blink.transform.position = star.transform.position;
        blink.transform.SetParent(skillButton.transform.parent);
        blink.transform.localScale = new Vector3(60, 60, 60);
        blink.SetActive(true);
        star.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Destroy(blink);
        TweenPosition tmpback = TweenPosition.Begin(skillButton.gameObject, 0.3f, new Vector3(160, -150, 0));
        tmpback.animationCurve.AddKey(0.2f, 0.5f);
        yield return new WaitForSeconds(0.3f);
        RearchFinish();
        skillButton.gameObject.SetActive(false);
    }
}
