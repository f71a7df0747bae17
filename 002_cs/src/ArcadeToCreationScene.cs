/*
 * Shows a loading screen between a battle and the map creation scene. On wake it picks a picture
 * and its mask using the static PictureToLoad, tints the material with the player's and enemy's
 * colours, and fills in a randomly chosen tip. It then pulses a timer sprite until the scene
 * broadcasts MSG_SCENE_INIT_COMPLETE. At that point it fades the camera out, destroys itself and
 * fades back in. PictureToLoad must be set before this object wakes, because Awake reads it only
 * once.
 */
using UnityEngine;
using System.Collections;
using System;

public class ArcadeToCreationScene : MonoBehaviour
{
    public enum PictureEnum
    {
        e_attack_win = 0,//加载挑战地图胜利照片
        e_attack_lose,//加载挑战地图失败照片
        e_attack_defence,//加载防御地图        
        EnumReleaseBF_Win,
        EnumReleaseBF_Lost,
    }
    public static ArcadeToCreationScene Instance;

    /// <summary>
    /// Indexed by the integer value of PictureToLoad, so it needs an entry for every enum value
    /// that is used. The mask is loaded from the same name under "Mask/".
    /// </summary>
    public string[] TexturesName;//所有地图的照片名字数组

    public UITexture Texture;//显示地图照片的Texture
    public UILabel Label;//显示的文本
    public UIWidget[] ObjectsToReload;
    public UISprite SpriteTimer;
    private float m_lastLoadingChange;
    private int m_currentIndex;

    public static PictureEnum PictureToLoad;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
        Texture2D vTexture = Resources.Load<Texture2D>(TexturesName[(int)PictureToLoad]);
        Texture2D vTextureMask = Resources.Load<Texture2D>("Mask/" + TexturesName[(int)PictureToLoad]);
        Texture.material.SetColor("_MyColor", DataCenter.Instance.player.color);

        Texture.material.SetColor("_TheirColor", BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId));

        Texture.material.SetTexture("_MaskTex", vTextureMask);

        Texture.mainTexture = vTexture;

        // Random.Range with integer bounds excludes the upper bound, so index is 0, 1 or 2. The
        // tip key is therefore Tip_17 to Tip_19 for a win or defence picture, and Tip_20 to Tip_22
        // otherwise.
        int index = UnityEngine.Random.Range(0, 3);
        if (PictureToLoad == PictureEnum.e_attack_win || PictureToLoad == PictureEnum.e_attack_defence)
        {
            Label.GetComponent<UILabelParameters>().Parameters = new System.Collections.Generic.List<string>();
            Label.GetComponent<UILabelParameters>().Parameters.Add(DataCenter.Instance.player.playerName);
            Label.text = string.Format(GameTools.GetText("Tip_" + (17 + index).ToString()), DataCenter.Instance.player.playerName);
        }
        else
        {
            Label.GetComponent<UILabelParameters>().Parameters = new System.Collections.Generic.List<string>();
            Label.GetComponent<UILabelParameters>().Parameters.Add(BattleDataCenter.Instance.OpponentPlayerName);
            // In this branch the label text is the raw key, and the opponent's name goes into the
            // label parameters instead of being formatted in.
            Label.text = "Tip_" + (20 + index).ToString();
        }

        Messenger.AddListener("MSG_SCENE_INIT_COMPLETE", onMSG_SCENE_INIT_COMPLETE);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("MSG_SCENE_INIT_COMPLETE", onMSG_SCENE_INIT_COMPLETE);
    }

    void onMSG_SCENE_INIT_COMPLETE()
    {
        StartCoroutine(LoadComplete());
    }

    IEnumerator LoadComplete()
    {
        CameraFade.ShowFade(CameraFade.AnimationType.FadeSlower);
        yield return new WaitForSeconds(0.8f);
        // Destroy takes effect at the end of the frame, so the unfade below still runs.
        GameObject.Destroy(this.gameObject);
        CameraFade.ShowFade(CameraFade.AnimationType.UnFade);
    }
    void Update()
    {
        // Uses real time, so the pulse runs regardless of Time.timeScale. Odd ticks set the scale
        // to 1 and even ticks set it to 1.5.
        if (Time.realtimeSinceStartup - m_lastLoadingChange > 0.1f)
        {
            m_lastLoadingChange = Time.realtimeSinceStartup;
            m_currentIndex++;
            float scale = (m_currentIndex % 2 == 1 ? 1f : 1.5f);
            SpriteTimer.transform.localScale = Vector3.one * scale;
        }
    }
}
