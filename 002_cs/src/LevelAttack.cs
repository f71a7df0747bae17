/*
 * Drives the attack scene. Static fields carry the attack session across the scene: the selected
 * map, the attacked map IDs and results, and the replay and view flags. The instance, reached
 * through Instance, holds the UI objects that other scripts use. Awake registers the instance,
 * hides the mercenary container, blacks out the screen and loads the shop scene additively, and
 * OnDestroy clears Instance again. AddMercenary and AddFakeMercenary fill MercenaryGrid with
 * MercenarySelector copies. Update passes camera input to CreationCameraUpdater only while no menu
 * is open, no attack is running and BlocCamera is off.
 */
using System;
using System.Collections.Generic;
using cs;
using UnityEngine;

public class LevelAttack : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and nulled in OnDestroy, so it is null whenever no attack scene is loaded;
    /// MercenarySelector and UIMercenaryDropable reach the scene through it.
    /// </summary>
    public static LevelAttack Instance;
    public static NetworkPlayer PlayerToAttack;
    public static int CurrentMapToAttackSelected;
    public static int CurrentMapWeight = 0;
    /// <summary>
    /// StartNewAttack creates this list fresh, and LastAttackedID reads its last entry, so
    /// StartNewAttack must run before that getter is used.
    /// </summary>
    public static List<int> AttackedMapIDs;
    public static List<string> AttackedMapResult;
    public static bool ReplayMode = false;
    public static bool ViewOnlyMode = false;
    public GameObject LeftPlayerPanel;
    public GameObject RightPlayerPanel;
    public UILabel LeftPlayerELOLabel;
    public UILabel RightPlayerELOLabel;


    /// <summary>
    /// Soldier on the field whose texture shows the chosen mercenary; ShowMercenaryChoosed does
    /// nothing while it is null.
    /// </summary>
    [HideInInspector]
    public GameObject Soldier;
    public GameObject VictorySprite;
    public GameObject GameOverSprite;
    public GameObject MercenaryContainer;
    public WindowMercenary MercenaryRoot;
    public GameObject MercenaryGrid;
    public GameObject MercenarySelector;
    public GameObject ReplayParent;
    public GameObject BackgroundGrey;

   
    private enum AttackMode
    {
        Normal,
        Animation
    }

    [System.NonSerialized]
    [HideInInspector]
    public bool Started = false;

    [System.NonSerialized]
    [HideInInspector]
    public bool Attacking = false;

    /// <summary>
    /// Block use of mouse or touches on the camera
    /// </summary>
    public bool BlocCamera = false;
    public GameObject TopPanel;
    public GameObject TopPanelView;
    public GameObject BossSlot;

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Resets the session: both lists become empty and the selected map returns to 0.
    /// </summary>
    public static void StartNewAttack()
    {
        AttackedMapIDs = new List<int>();
        AttackedMapResult = new List<string>();
        CurrentMapToAttackSelected = 0;
    }

    public static int LastAttackedID
    {
        get
        {
            if (AttackedMapIDs.Count == 0)
            {
                //A this point, we don't know why it happen but it should not
                Logger.Log("Bad acces at levelAttack LastAttackedID", LogLevel.Info, "NONE");
                // Returns 0 on an empty list instead of throwing.
                return 0;
            }
            return AttackedMapIDs[AttackedMapIDs.Count - 1];
        }
    }

    /// <summary>
    /// Always reports false; the static ViewOnlyMode field is not read here.
    /// </summary>
    [HideInInspector]
    public bool IsViewOnlyMode
    {
        get
        {
            return false;
        }
    }

    void Awake()
    {
        Instance = this;
        Started = false;
        MenusManager.Instance.IsUsed = false;
        MercenaryContainer.SetActive(false);
        // Outside replay mode the replay controls stay hidden.
        if (ReplayMode == false) 
        {
            ReplayParent.SetActive(false);
        }

        CameraFade.SetBlackScreen();

        Utility.LoadLevelAdditive("ShopScene");
    }

    /// <summary>
    /// Adds one selector for each mercenary whose ownership matches addOwned, and adds none when
    /// GameTools.Player is null. Unowned entries get an alpha cap of 0.5 and stay locked and
    /// unavailable. Owned entries become available, which lifts their alpha cap to 1 and removes
    /// the lock.
    /// </summary>
    void AddMercenary(bool addOwned)
    {
        int i = 0;
        foreach (MercenaryInfos merc in MercenariesManager.Instance.Mercenaries)
        {
            bool owned = CollectionManager.HasItem(merc.Index);
            if (GameTools.Player == null || owned != addOwned)
                continue;
            i ++;
            GameObject item = (GameObject)Instantiate(MercenarySelector, MercenaryGrid.transform.position, Quaternion.identity);
            GenericTool.SetParentNGUI(item, MercenaryGrid);
            Texture2D texture = Resources.Load<Texture2D>(merc.UITextureName);
            Texture2D mask = Resources.Load<Texture2D>("Mask/" + merc.UITextureName);
            item.GetComponent<MercenarySelector>().Texture.material.SetColor("_MyColor", GameTools.EnemyColor);
            item.GetComponent<MercenarySelector>().Texture.material.SetColor("_TheirColor", DataCenter.Instance.player.color);
            item.GetComponent<MercenarySelector>().Texture.material.SetTexture("_MaskTex", mask);
            item.GetComponent<MercenarySelector>().Texture.mainTexture = texture;
            item.GetComponent<MercenarySelector>().MercenaryInfos = merc;
            item.GetComponent<MercenarySelector>().Initialise();

            if (GameTools.Player != null && !owned)
            {
                item.GetComponent<MercenarySelector>().SetAlpha(0.5f);
                item.GetComponent<MercenarySelector>().Available = false;
                item.name = merc.Name;
            }
            else
            {
                // Owned entries get a name prefix, while unowned ones keep the plain mercenary
                // name.
                item.name = "AA_locked" + merc.Name;
                item.GetComponent<MercenarySelector>().Available = true;

                Destroy(item.transform.Find("Lock").gameObject);
            }
        }
    }

    /// <summary>
    /// Adds a transparent, non-interactive placeholder frame to the grid: its selector and drag
    /// scripts are disabled but its collider stays on, and its shadow and lock are removed. atBegin
    /// only chooses between the two names.
    /// </summary>
    void AddFakeMercenary(bool atBegin)
    {
        GameObject m_emptyFrame = (GameObject)Instantiate(MercenarySelector, MercenaryGrid.transform.position, Quaternion.identity);
        GenericTool.SetParentNGUI(m_emptyFrame, MercenaryGrid);
        m_emptyFrame.GetComponent<MercenarySelector>().Texture.alpha = 0;
        m_emptyFrame.GetComponent<MercenarySelector>().Texture.enabled = true;
        m_emptyFrame.GetComponent<MercenarySelector>().enabled = false;
        m_emptyFrame.GetComponent<CustomDraggableItem>().enabled = false;
        m_emptyFrame.collider.enabled = true;
        Destroy(m_emptyFrame.transform.Find("Visual").Find("Shadow").gameObject);
        Destroy(m_emptyFrame.transform.Find("Lock").gameObject);
        if (atBegin)
        {
            m_emptyFrame.name = "A_Fake_mercenary";
        }
        else
        {
            m_emptyFrame.name =  "ZZZ_Fake_mercenary";

        }
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.F4))
        {
            // F4 saves a screenshot under a fresh GUID file name.
            Application.CaptureScreenshot("c://" + Guid.NewGuid() + ".png");
        }
        if (MenusManager.Instance.IsUsed || Attacking || BlocCamera)
            return;
        CreationCameraUpdater.Instance.ManualUpdate();
    }
}
