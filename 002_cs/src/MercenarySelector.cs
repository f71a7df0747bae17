/*
 * Represents one mercenary tile in the attack screen's grid. Three alpha values drive its look:
 * m_maxAlpha caps the tile's brightness, m_currentAlpha is what its widgets show, and m_lockAlpha
 * is what the Lock child shows. Panel callbacks change these values and NeedUpdate writes them to
 * the widgets. A click opens the info window. A vertical drag on an available tile selects it,
 * plays a fly-away for any previous choice and spawns a drag item that assigns the mercenary on
 * release.
 */
using System;
using cs;
using UnityEngine;

public class MercenarySelector : MonoBehaviour, ICustomDraggable
{

    public UITexture Texture;
    public MercenaryInfos MercenaryInfos;
    public GameObject Visual;
    public static MercenarySelector CurrentSelected = null;
    public Material AvailableMaterial;

    private float m_currentAlpha;
    private float m_lockAlpha;
    private float m_maxAlpha;
    private bool m_selected;
    private bool m_available;

    /// <summary>
    /// Setting true lifts the alpha cap to 1 and destroys the lock; setting false only stores the
    /// flag.
    /// </summary>
    public bool Available
    {
        get
        {
            return m_available;
        }
        set
        {
            m_available = value;
            if (m_available)
            {
                SetAlpha(1f);
                RemoveLock();
            }
        }
    }

    // Use this for initialization
    void Awake()
    {

    }

    /// <summary>
    /// Must run after Texture is set: it takes the texture's current alpha as both the cap and the
    /// shown value, and shows the lock fully.
    /// </summary>
    public void Initialise()
    {
        m_maxAlpha = Texture.alpha;
        m_currentAlpha = Texture.alpha;
        m_lockAlpha = 1f;
        NeedUpdate();
    }
    void OnClick()
    {
        if (LevelAttack.Instance.Attacking)
            return;
        if (IsHided())
            return;
        // Fades in the grey background over 0.1 s behind the info window.
        TweenAlpha.Begin(LevelAttack.Instance.BackgroundGrey.gameObject, 0.1f, 1f);
        ShowMercenary();
    }
    void ShowMercenary()
    {
        LevelAttack.Instance.MercenaryRoot.SetMercInfo(this, Available);
        AudioController.Play("Gui_Merc_Popup_Description_In");
        float m_baseScale = 1f;
        // Shrinks the tile by 0.2 from its current x scale and tweens it back to 1; the added
        // curve keys make it overshoot at 60 % of the time and dip back at 90 % before it settles.
        Visual.transform.localScale = Vector3.one * (Visual.transform.localScale.x - 0.2f);
        TweenScale tween = TweenScale.Begin(Visual, 0.3f, Vector3.one * m_baseScale);
        tween.animationCurve.AddKey(0.6f, 1.1f);
        tween.animationCurve.AddKey(0.9f, 0.9f);
    }



    /// <summary>
    /// A tile counts as hidden once its lock alpha is within 0.001 of 0, as after OutOfPanelAction;
    /// hidden tiles ignore clicks.
    /// </summary>
    public bool IsHided()
    {
        return Math.Abs(m_lockAlpha) < 0.001f;
    }


    public void OutOfPanelAction()
    {
        m_currentAlpha = 0;
        m_lockAlpha = 0;
    }

    public void InPanelAction()
    {
        m_lockAlpha = 1f;
        m_currentAlpha = m_maxAlpha;
    }

    public void OnHorizontalScroll()
    {
    }

    /// <summary>
    /// An unavailable tile opens its info window instead, and dragging the tile that is already
    /// selected does nothing.
    /// </summary>
    public void OnVerticalScroll()
    {
        if (LevelAttack.Instance.Attacking)
            return;
        if (!Available)
        {
            OnClick();
            return;
        }
        if (m_selected)
            return;
        if (CurrentSelected != null)
        {
            CurrentSelected.UnSelect();
            RemoveCurrentMercenary();
        }
        Select();
        CreateItem();
    }

    /// <summary>
    /// Fades the tile near a panel edge: with a borderRatio of 0.5 and a cap of 0.3, the tile shows
    /// 0.3 and the lock shows 0.5.
    /// </summary>
    public void InBorder(float borderRatio)
    {
        m_currentAlpha = Mathf.Clamp(borderRatio, 0f, m_maxAlpha);
        m_lockAlpha = Mathf.Clamp(borderRatio, 0f, 1f);
    }

    /// <summary>
    /// Clamps both alphas to the range 0 to 1 and writes them to every child widget; the widget
    /// named Lock takes m_lockAlpha and all others take m_currentAlpha.
    /// </summary>
    public void NeedUpdate()
    {
        m_currentAlpha = Mathf.Clamp01(m_currentAlpha);
        m_lockAlpha = Mathf.Clamp01(m_lockAlpha);
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        foreach (UIWidget widget in widgets)
        {
            if (widget.name != "Lock")
            {
                widget.alpha = m_currentAlpha;
            }
            else if (widget.name == "Lock")
            {
                widget.alpha = m_lockAlpha;
            }
        }
    }

    public void RemoveLock()
    {
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        foreach (UIWidget widget in widgets)
        {
            if (widget.name == "Lock")
            {
                Destroy(widget.gameObject);
            }
        }
    }

    /// <summary>
    /// AddMercenary keeps its default of true here, so releasing the item assigns this mercenary.
    /// MercsRemoveDestination is moved 200 local units below the item's image, which is where a
    /// later removal flies to.
    /// </summary>
    void CreateItem()
    {
        GameObject draggable = (GameObject)Instantiate(Resources.Load("Macro3/UIMercenaryDropable"), Vector3.zero, Quaternion.identity);
        UITexture texture = draggable.GetComponentInChildren<UITexture>();
        Texture2D oldTexture = Resources.Load<Texture2D>(MercenaryInfos.UITextureName);
        Texture2D mask = Resources.Load<Texture2D>("Mask/" + MercenaryInfos.UITextureName);
        texture.material.SetColor("_MyColor", GameTools.EnemyColor);
        texture.material.SetColor("_TheirColor", DataCenter.Instance.player.color);
        texture.material.SetTexture("_MaskTex", mask);
        texture.mainTexture = oldTexture;
        draggable.GetComponent<UIMercenaryDropable>().MercenaryInfos = MercenaryInfos;
        draggable.GetComponent<UIMercenaryDropable>().StartDragging();
        texture.transform.localPosition = new Vector3(0, 40, -100);
        draggable.transform.localScale = Vector3.one;
        float factor = Mathf.Max(1f, 1.2f / Camera.main.orthographicSize);
        draggable.transform.localScale = Vector3.one * factor;

        GameObject removeDestination = GameObject.Find("MercsRemoveDestination");
        removeDestination.transform.position = texture.transform.position;
        removeDestination.transform.localPosition -= new Vector3(0f, 200f, 0f);

    }


    /// <summary>
    /// Dims the tile by capping its alpha at 0.3. As with UnSelect, the new cap shows only after
    /// the shown alpha is recomputed and NeedUpdate runs.
    /// </summary>
    public void Select()
    {
        CurrentSelected = this;
        m_maxAlpha = 0.3f;
        m_selected = true;
    }


    public void UnSelect()
    {
        m_selected = false;
        m_maxAlpha = 1f;
    }


    /// <summary>
    /// Resets the soldier to the default soldiers image, then plays a removal. A non-moving drag
    /// item with the MERCENARY_CIRCLE_DEFENCE texture appears over the soldier, flies to
    /// MercsRemoveDestination while fading, and is destroyed after 0.5 s.
    /// </summary>
    void RemoveCurrentMercenary()
    {
        UITexture texture = LevelAttack.Instance.Soldier.GetComponentInChildren<UITexture>();
        Texture2D oldTexture = Resources.Load<Texture2D>("Soldiers");
        Texture2D mask = Resources.Load<Texture2D>("Mask/Soldiers");
        texture.material.SetColor("_MyColor", GameTools.EnemyColor);
        texture.material.SetColor("_TheirColor", DataCenter.Instance.player.color);
        texture.material.SetTexture("_MaskTex", mask);
        texture.mainTexture = oldTexture;
        texture.enabled = false;
        texture.enabled = true;



        Camera guiCamera = GameObject.Find("CameraUI").GetComponent<Camera>();


        GameObject draggable = (GameObject)Instantiate(Resources.Load("Macro3/UIMercenaryDropable"), Vector3.zero, Quaternion.identity);
        texture = draggable.GetComponentInChildren<UITexture>();
        oldTexture = Resources.Load<Texture2D>(MercenariesManager.GetMercenaryInfos(EnmCorpsType.MERCENARY_CIRCLE_DEFENCE).UITextureName);
        mask = Resources.Load<Texture2D>("Mask/" + MercenariesManager.GetMercenaryInfos(EnmCorpsType.MERCENARY_CIRCLE_DEFENCE).UITextureName);
        texture.material.SetColor("_MyColor", GameTools.EnemyColor);
        texture.material.SetColor("_TheirColor", DataCenter.Instance.player.color);
        texture.material.SetTexture("_MaskTex", mask);
        texture.mainTexture = oldTexture;
        draggable.GetComponent<UIMercenaryDropable>().MercenaryInfos = MercenariesManager.GetMercenaryInfos(EnmCorpsType.MERCENARY_CIRCLE_DEFENCE); ;
        draggable.GetComponent<UIMercenaryDropable>().AddMercenary = false;
        draggable.GetComponent<UIMercenaryDropable>().CanMove = false;
        draggable.GetComponent<UIMercenaryDropable>().StartDragging();
        draggable.transform.localScale = Vector3.one;
        float factor = Mathf.Max(1f, 1.2f / Camera.main.orthographicSize);
        draggable.transform.localScale = Vector3.one * factor;
        // The soldier's screen spot is taken from the main camera in viewport coordinates and
        // turned into a UI camera world point; z is cleared so only the screen position carries
        // over.
        Vector3 viewPortDestination = Camera.main.WorldToViewportPoint(LevelAttack.Instance.Soldier.transform.position);
        viewPortDestination.z = 0f;
        Vector3 worldPosition = guiCamera.ViewportToWorldPoint(viewPortDestination);
        draggable.transform.position = worldPosition;


        GameObject destination = GameObject.Find("MercsRemoveDestination");
        TweenPosition.Begin(draggable, 0.5f, draggable.transform.parent.InverseTransformPoint(destination.transform.position));
        TweenAlpha.Begin(draggable, 0.5f, 0f);
        Destroy(draggable, 0.5f);
    }


    /// <summary>
    /// Sets only the cap; the widgets change when NeedUpdate next runs.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        m_maxAlpha = alpha;

    }
}
