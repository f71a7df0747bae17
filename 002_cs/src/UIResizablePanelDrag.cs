/*
 * Resizes a draggable panel's clip area to fit ButtonCards when MSG_DEFENCE_BOTTOM_BAR is sent.
 * The listener is added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class UIResizablePanelDrag : MonoBehaviour 
{
    public GameObject ButtonCards;
    public GameObject CenterAnchor;

	void Start () 
    {
        Messenger.AddListener("MSG_DEFENCE_BOTTOM_BAR", SetDefenseBottomBar);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("MSG_DEFENCE_BOTTOM_BAR", SetDefenseBottomBar);
    }

    void SetDefenseBottomBar()
    {
        
        UISprite sprite = ButtonCards.GetComponent<UISprite>();
        Vector2 objSize = new Vector2(sprite.width, sprite.height);
        UIPanel panel = GetComponent<UIPanel>();

        // The size is converted into panel units through ButtonCards' own scale and its parent's
        // scale: width 200 with scales 0.5 and 2 stays 200.
        objSize = new Vector2(objSize.x * ButtonCards.transform.localScale.x, objSize.y * ButtonCards.transform.localScale.y);
        objSize = new Vector2(objSize.x * ButtonCards.transform.parent.localScale.x, objSize.y * ButtonCards.transform.parent.localScale.y);

        // CenterAnchor is briefly parented to the panel so its localPosition.x is in the panel's
        // space, then it is moved back under ButtonCards.
        CenterAnchor.transform.parent = transform;
        float x = panel.clipRange.x;
        panel.clipRange = new Vector4(CenterAnchor.transform.localPosition.x, panel.clipRange.y, objSize.x, panel.clipRange.w);
        CenterAnchor.transform.parent = ButtonCards.transform;
        // Recomputes the drag position against the new clip range.
        GetComponent<UIDraggablePanel>().ResetPosition();

    }

	void Update () {
	
	}

    void ReplaceMercenaryGrid(Transform mercGrid, SCREEN_RATIO screenRatio)
    {
        if (screenRatio == SCREEN_RATIO.RATIO_4_3)
        {
            mercGrid.transform.localPosition = new Vector3(-240, 35.5f, 0);
        }
        if (screenRatio == SCREEN_RATIO.RATIO_16_10)
        {
            mercGrid.transform.localPosition = new Vector3(-300, 35.5f, 0);
        }
        if (screenRatio == SCREEN_RATIO.RATIO_16_9)
        {
            mercGrid.transform.localPosition = new Vector3(-360, 35.5f, 0);
        }
    }
}
