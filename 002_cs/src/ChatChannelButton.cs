/*
 * Lays out chat entries as a vertical stack inside a clipped panel and scrolls the panel so the
 * newest entry stays in view. Start must run before any layout, because it caches the panel's clip
 * height, the prefab's scaled item height and the anchor's starting world position.
 * GenerateChatItem (for every entry) and GenerateChatItemByTime (for the last entry) create items
 * through GameObjectAddChild. Each new item is chained below the previous one by SetLocalPosition,
 * which moves the anchor to the new bottom edge. Once the anchor drops below its starting height,
 * SetPanelScrollView shifts the panel.
 */
using UnityEngine;
using System.Collections.Generic;



public class ChatChannelButton : MonoBehaviour
{

    /// <summary>
    /// Selects the forward sprite's depth in SetButtonShow.
    /// </summary>
    public ButtonStat state;

    public UISprite BgSprite;
    public UISprite ForwardSprite;
    public int ButtonIndex;
    public GameObject GridContext;
    public GameObject PrefabChatItem;
    public int Interval;
    public GameObject AnchorTransform;


    private float ChatItemHeight;
    /// <summary>
    /// Entries in display order; the generators read it front to back or take only its last
    /// element.
    /// </summary>
    private List<ChatStructInfo> dirList = new List<ChatStructInfo>();
    private float ItemEachHeight;
    private float GridSize;

    /// <summary>
    /// Set to true once the stacked content has pushed the anchor below its starting world height.
    /// </summary>
    private bool ShowBottomItem;

    /// <summary>
    /// Tracks the last placed item, which the next item is positioned against.
    /// </summary>
    private ChatContextItem chatBackContextItem;
    private ChatContextItem chatNewContextItem;
    /// <summary>
    /// World position captured in Start and used as the baseline for deciding when to scroll.
    /// </summary>
    private Vector3 AnchorBackPosition;



    void Start()
    {
        // In NGUI, clipRange holds the clip centre in x,y and its size in z,w, so w is the visible
        // height.
        GridSize = GridContext.transform.parent.GetComponent<UIPanel>().clipRange.w;
        // Pixel height times the y scale gives the item's height in local units.
        ItemEachHeight = PrefabChatItem.GetComponent<ChatContextItem>().BorderingColor.height
            * PrefabChatItem.GetComponent<ChatContextItem>().BorderingColor.transform.localScale.y;
        AnchorBackPosition = AnchorTransform.transform.position;
    }


    public void SetButtonShow()
    {
        // A higher depth draws the sprite over widgets with lower depths: 1100 when clicked, 950
        // otherwise.
        if (state == ButtonStat.OnClick)
        {
            ForwardSprite.GetComponent<UISprite>().depth = 1100;
        }
        else
        {
            ForwardSprite.GetComponent<UISprite>().depth = 950;
        }
    }


    void Update()
    {
    }

    public void SetChatContext()
    {
        int childCount = GridContext.transform.childCount;
    }

    private void GenerateChatItem()
    {
        int i = 0;
        foreach (ChatStructInfo data in dirList)
        {
            if (i == 0)
            {
                // The first entry keeps the zero local position it gets in GameObjectAddChild.
                chatBackContextItem = GameObjectAddChild(data, i);
            }
            else
            {
                chatNewContextItem = GameObjectAddChild(data, i);
                // chatBackContextItem is advanced after each placement, so every later item is placed against
                // the previous one.
                SetLocalPosition(chatBackContextItem, chatNewContextItem);
                chatBackContextItem = chatNewContextItem;
            }
            i++;
        }
    }



    private ChatContextItem GameObjectAddChild(ChatStructInfo data, int i)
    {
        GameObject entry = Instantiate(PrefabChatItem) as GameObject;
        // The index is zero-padded to three digits; for example i = 7 gives "Entry_007".
        entry.name = "Entry_" + string.Format("{0:000}", i).ToString();
        // The item is parented under the grid with unit scale at the origin, and non-first items
        // are moved afterwards by SetLocalPosition.
        entry.transform.parent = GridContext.transform;
        entry.transform.localScale = Vector3.one;
        entry.transform.localPosition = new Vector3(0, 0, 0);
        ChatContextItem t = entry.GetComponent<ChatContextItem>();
        // SetItemContext resizes the item to fit its text, so height reads made after this call
        // see the final size.
        t.SetItemContext(data);
        return t;
    }

    public void SetLocalPosition(ChatContextItem chatBackContextItem, ChatContextItem chatNewContextItem)
    {
        // Centres are spaced by half of each scaled height plus 2, which leaves a 2-unit gap
        // between edges. For example, heights 40 and 60 at scale 1 give 20 + 2 + 30 = 52.
        float gap = chatBackContextItem.BorderingColor.height * chatBackContextItem.transform.localScale.y * 0.5f
            + 2 + chatNewContextItem.BorderingColor.height * chatNewContextItem.transform.localScale.y * 0.5f;

        chatNewContextItem.transform.localPosition = chatBackContextItem.transform.localPosition - new Vector3(0, gap, 0);

        // Puts the anchor on the new item's bottom edge: its centre minus half its scaled height.
        AnchorTransform.transform.localPosition = chatNewContextItem.transform.localPosition -
            new Vector3(0, chatNewContextItem.BorderingColor.height * chatNewContextItem.transform.localScale.y * 0.5f, 0);

        if (AnchorBackPosition.y > AnchorTransform.transform.position.y)
        {
            ShowBottomItem = true;
            // The anchor's world y becomes how far it fell below the baseline; for example, a
            // baseline of 0.5 and a current y of 0.3 give 0.2.
            AnchorTransform.transform.position = new Vector3(AnchorTransform.transform.position.x,
                AnchorBackPosition.y - AnchorTransform.transform.position.y, AnchorTransform.transform.position.z);
            SetPanelScrollView();
        }
    }

    private void SetPanelScrollView()
    {
        Vector4 clip = GridContext.transform.parent.GetComponent<UIPanel>().clipRange;


        float transformY = AnchorTransform.transform.localPosition.y;

        // Moving the clip centre down by transformY while moving the panel up by the same amount
        // keeps the visible window fixed on screen and slides the content under it.
        GridContext.transform.parent.GetComponent<UIPanel>().clipRange = new Vector4(clip.x, clip.y - transformY, clip.z, clip.w);

        Vector3 panelPosition = GridContext.transform.parent.GetComponent<UIPanel>().transform.localPosition;
        GridContext.transform.parent.GetComponent<UIPanel>().transform.localPosition = new Vector3(panelPosition.x, panelPosition.y + transformY, panelPosition.z);
    }




    private void GenerateChatItemByTime()
    {
        // Builds only the newest entry. The list must be non-empty, because indexing Count - 1 on
        // an empty list throws.
        ChatStructInfo data = dirList[dirList.Count - 1];
        // Count - 1 == 0 means this is the first entry, so there is no previous item to place it
        // against.
        if (dirList.Count - 1 == 0)
        {
            chatBackContextItem = GameObjectAddChild(data, 0);
        }
        else
        {
            chatNewContextItem = GameObjectAddChild(data, dirList.Count - 1);
            SetLocalPosition(chatBackContextItem, chatNewContextItem);
            chatBackContextItem = chatNewContextItem;
        }
    }

    /// <summary>
    /// OnClick is the selected state that SetButtonShow draws in front.
    /// </summary>
    public enum ButtonStat
    {
        OutClick,
        OnClick,
    }
}
