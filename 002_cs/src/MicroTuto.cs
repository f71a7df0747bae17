/*
 * Prepares the tutorial scene: it resets the player's colour to neutral and turns off achievement
 * statistics. Once the saved tutorial step is 24 or more, it offers a skip button 18 seconds in.
 * The skip message clears all AI trees and runs the TutoPopOutColorSelectBoard script on a fresh
 * object.
 */
using UnityEngine;
using Framework;

public class MicroTuto : MonoBehaviour
{

    void Awake()
    {
        PlayerPrefsX.SetColor("PlayerColor", ColorTool.NeutralColor);
        DataCenter.Instance.player.colorIndex = -1;
        // The step is stored per player under the player ID followed by TutoStep, so a player
        // without that key never gets the skip button.
        if (PlayerPrefs.HasKey(DataCenter.Instance.player.playerID.ToString() + "TutoStep"))
        {
            int tutoStep = PlayerPrefs.GetInt(DataCenter.Instance.player.playerID.ToString() + "TutoStep");
            if (tutoStep >= 24)
            {
                Invoke("GenerateSkipButton", 18);
            }
        }
        Messenger.AddListener("MSG_SKIP_TUTO", onMSG_SKIP_TUTO);
    }

    void Start()
    {
        Framework.GameKernel.Get<AchievementManager>().StatisticsEnabled(false);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("MSG_SKIP_TUTO", onMSG_SKIP_TUTO);
    }

    void onMSG_SKIP_TUTO()
    {
        AIManager.Instance.ClearAllTrees();
        GameObject allExecuter = new GameObject("LoginWindowExecuter");
        ScriptBehavior LoginWindowExecuter = allExecuter.AddComponent<ScriptBehavior>();
        ScriptAsset LoginWindowScript = ScriptAssetsManager.GetScript("TutoPopOutColorSelectBoard");
        LoginWindowExecuter.Initialize(LoginWindowScript, 0.2f);
        LoginWindowExecuter.BehaviorTreeName = "TutoPopOutColorSelectBoard";
        LoginWindowExecuter.Execute(null);
    }

    void GenerateSkipButton()
    {
        GameObject skipButtonRoot = Instantiate(Resources.Load("Guide/SkipTuto")) as GameObject;
        GameObject topLine = GameObject.Find("AnchorTopLeft");
        skipButtonRoot.transform.SetParent(topLine.transform);
        skipButtonRoot.transform.localPosition = Vector3.zero;
        skipButtonRoot.transform.localScale = Vector3.one;
    }
}
