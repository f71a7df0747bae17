/*
 * Fills one chat entry from a ChatStructInfo and grows its background, border, own sprite and
 * collider to fit the wrapped text. Awake records the base heights, collider shape and child
 * positions. Before each fill, SetItemContext restores these values through Reset and later
 * reassignments, so an earlier fill's growth is not carried into the next one. Pressing the item
 * toggles auto-positioning on the enclosing LoopScrollView, and Update refreshes the relative time
 * label. LoopItemDataChat wraps one ChatStructInfo as loop-list data.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatContextItem : LoopItemObject
{
    public UILabel playerNameText;
    public UISprite BorderingColor;
    public UISprite RankingSprite;
    
    public UISprite LegionLogo;
    public UISprite LegionLogoBg;

    public UILabel RankingNum;
    public UILabel ChatContextText;
    public UILabel ChatContextTextTime;
    public UISprite BackGroundSprite;
    public GameObject BarPart;
    public List<GameObject> Stars;

    //Get item Height
    private int heightY;
    /// <summary>
    /// The extra label height, beyond the one-line baseline, taken by the last text that wrapped.
    /// </summary>
    private int heightIncrement;
    private int heightBorderY;
    private int heightBackGroundY;
    private int heightSelf;

    /// <summary>
    /// MakePixelPerfect can change the label's scale, so this scale is saved and reapplied after
    /// each call.
    /// </summary>
    Vector3 chatContextScale;

    Vector3 boxCenter;
    Vector3 boxSize;

    Vector3 BarPartLocalPosition;
    Vector3 ChatContextTextTimePosition;

    private UIDraggablePanel scrollView;

    /// <summary>
    /// Saved at the end of SetItemContext; Update reads its Time.
    /// </summary>
    ChatStructInfo chatStructInfo;







    void Awake()
    {
        // A single space makes the measured label height one line, which becomes the baseline
        // heightY.
        ChatContextText.text = " ";
        chatContextScale = ChatContextText.transform.localScale;
        ChatContextText.MakePixelPerfect();
        ChatContextText.transform.localScale = chatContextScale;
        
        heightY = ChatContextText.height;
        heightBorderY = BorderingColor.height;
        heightBackGroundY = BackGroundSprite.height;
        // The item object itself must carry a UISprite and a BoxCollider, because both are read
        // here and in SetItemContext.
        heightSelf = gameObject.GetComponent<UISprite>().height;

        boxCenter = gameObject.GetComponent<BoxCollider>().center;
        boxSize = gameObject.GetComponent<BoxCollider>().size;

        BarPartLocalPosition = BarPart.transform.localPosition;
        ChatContextTextTimePosition = ChatContextTextTime.transform.localPosition;
    }


    private void OnPress(bool press)
    {
        // The draggable panel is looked up two parents above the item, that is, above the grid.
        scrollView = gameObject.transform.parent.parent.GetComponent<UIDraggablePanel>();

        // On release, a spring-back state resets the panel position and re-enables
        // auto-positioning; on press, auto-positioning is switched off.
        if (!press)
        {
            if (scrollView != null)
            {
                if (((LoopScrollView)scrollView.scrollView).SpringPanelBool)
                {
                    scrollView.ResetPosition();
                    ((LoopScrollView)scrollView.scrollView).switchAutoSetFunction = true;
                }
            }
            else
            { Debug.Log("grid or scroll view is null FUNC:dragFinished POS:PackageTypeClick.cs"); }
        }
        else
        {
            if (scrollView != null)
            {
                ((LoopScrollView)scrollView.scrollView).switchAutoSetFunction = false;
                if (((LoopScrollView)scrollView.scrollView).SpringPanelBool)
                {
                }
            }
        }
    }



    /// <summary>
    /// Restores the heights recorded in Awake, clears the labels and hides both legion sprites,
    /// which SetItemContext turns back on as needed.
    /// </summary>
    private void Reset()
    {
        BackGroundSprite.height = heightBackGroundY;
        BorderingColor.height = heightBorderY;
        gameObject.GetComponent<UISprite>().height = heightSelf;

        playerNameText.text = string.Empty;
        ChatContextText.text = string.Empty;
        ChatContextTextTime.text = string.Empty;

        LegionLogo.gameObject.SetActive(false);
        LegionLogoBg.gameObject.SetActive(false);
        
    }

    public void SetItemContext(ChatStructInfo data)
    {
        Reset();
        if (data.PlayerName != null)
        {
            playerNameText.text = data.PlayerName;
        }

        BorderingColor.color = ColorTool.GetColorFromIndex(data.PlayerColor);
        playerNameText.color = ColorTool.GetColorFromIndex(data.PlayerColor);
        // The last assignment wins, so the border ends up fully transparent.
        BorderingColor.color = new Color(0, 0, 0, 0);

        if (data.text != null)
        {
            ChatContextText.text = data.text;
           
        }
        // Re-measures the label after the text change; the saved scale is reapplied right after.
        ChatContextText.MakePixelPerfect();
        ChatContextText.transform.localScale = chatContextScale;

        // The collider and child positions go back to their Awake values before any growth is
        // applied below.
        gameObject.GetComponent<BoxCollider>().center = boxCenter;
        gameObject.GetComponent<BoxCollider>().size = boxSize;

        BarPart.transform.localPosition = BarPartLocalPosition;
        ChatContextTextTime.transform.localPosition = ChatContextTextTimePosition;
        

        // Time is cast to int for GetTimeDifference, and TimeSpanToStringChat formats the
        // resulting span.
        System.TimeSpan timespan = GameTools.GetTimeDifference((int)data.Time);

        ChatContextTextTime.text = GameTools.TimeSpanToStringChat(timespan);

        int indexX = 0;
        int indexY = 0;


        // LegionIndex is 1-based and 0 means no legion. For example, 23 becomes 22, giving indexY
        // 2 and indexX 2, so the logo is "LegionLogo3" and the background takes colour index 2.
        // Each colour row therefore holds ten logos.
        if (data.LegionIndex != 0)
        {
            LegionLogo.gameObject.SetActive(true);
            LegionLogoBg.gameObject.SetActive(true);

           indexY = (data.LegionIndex-1) / 10;
            indexX = (data.LegionIndex-1) % 10;

            LegionLogo.spriteName = "LegionLogo" + (indexX+1).ToString();
            LegionLogoBg.color = ColorTool.GetColorFromIndex(indexY);


        }
        else 
        {
            // With no legion, only the background is shown, tinted with the player colour.
            LegionLogo.gameObject.SetActive(false);
            LegionLogoBg.gameObject.SetActive(true);
            LegionLogoBg.color = ColorTool.GetColorFromIndex(data.PlayerColor);


        }
        
        //rankSprite
        if (data.rankNum == 0)
        {
            RankingSprite.spriteName = "NoRank";
        }
        if (data.rankNum == 1)
        {
            RankingSprite.spriteName = "Plate_1_bronze";
        }
         if (data.rankNum == 2)
         {
             RankingSprite.spriteName = "Plate_2_silver";
         }
         if (data.rankNum == 3)
         {
             RankingSprite.spriteName = "Plate_3_gold";
         }
         if (data.rankNum == 4)
         {
             RankingSprite.spriteName = "Plate_4_platinium";
         }
         

       

         for (int i = 0; i < Stars.Count; i++)
         {
             Stars[i].GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(data.PlayerColor);
             // Star i is shown when rankType > i; for example, rankType 3 shows stars 0 to 2 and
             // hides the rest.
             float starAlpha = (float)data.rankType <= (float)i ? 0 : 1;
             Stars[i].GetComponent<UISprite>().alpha = starAlpha;
         }

         // Growth happens only when the text wraps past the one-line baseline.
         if (ChatContextText.height > heightY)
         {
             heightIncrement = ChatContextText.height - heightY;
             // yTemp is the growth in local units, and dividing by each sprite's scale turns it
             // back into that sprite's pixels. For example, 20 px at label scale 0.5 gives yTemp
             // 10, which adds 10 px to a sprite of scale 1.
             float yTemp = heightIncrement * ChatContextText.transform.localScale.y;

             BackGroundSprite.height += (int)(yTemp / BackGroundSprite.transform.localScale.y);
             BackGroundSprite.MakePixelPerfect();

             // The bar moves up by half of the growth.
             BarPart.transform.localPosition += new Vector3(0, yTemp / 2, 0);

             BorderingColor.height += (int)(yTemp / BorderingColor.transform.localScale.y);
             BorderingColor.MakePixelPerfect();

             gameObject.GetComponent<UISprite>().height += (int)(yTemp / gameObject.transform.localScale.y);
             gameObject.GetComponent<UISprite>().MakePixelPerfect();
             // The collider grows by the full growth in local units, and its centre stays as
             // restored above.
             gameObject.GetComponent<BoxCollider>().size = gameObject.GetComponent<BoxCollider>().size + 
                 new Vector3(0, yTemp, 0);
         }

        chatStructInfo = data;
        
    }

    void Update()
    {
        // Refreshes only when more than 60 seconds have passed since the message time; after that
        // it rewrites the label every frame.
        if (GameTools.GetServerTime() - chatStructInfo.Time > 60)
        {
            System.TimeSpan timespan = GameTools.GetTimeDifference((int)chatStructInfo.Time);
            ChatContextTextTime.text = GameTools.TimeSpanToStringChat(timespan);
        }
        
    }
}


/// <summary>
/// Holds one ChatStructInfo as an item for the loop list.
/// </summary>
public class LoopItemDataChat : LoopItemData
{
    public ChatStructInfo ChatStructItem;

    public LoopItemDataChat(ChatStructInfo chatStructInfo)
    {
        ChatStructItem = chatStructInfo;
    }
}
