/*
 * Runs the page for founding a legion. The player pages through twelve pages of emblem slots,
 * picks one slot, cycles through the addition labels, types a notice, and submits a
 * LegionCreationStruct to LegionSystemMgr. OnClic is the entry point each time the tab is
 * selected: it makes this page the shared ForwardGameObjectContext, rebuilds SigniaList from
 * SigniaItemParent's children and paints page one. InsigniaIndex (page), SignialItemIndex (slot)
 * and Index (combined emblem number) hold the selection that OnFoundLegion reads. Update runs
 * every frame to mirror the notice, warn once when it is too long, and recolour the cost label
 * when gold falls short.
 */
using UnityEngine;
using System.Collections.Generic;

public class LegionFoundTypeTag : LegionBaseTag
{
    public UILabel LegionName;

    public UILabel LegionDescription;

    public UILabel LegionDescriptionInput;

    public GameObject InsigniaForwardButton;

    public GameObject InsigniaBackButton;

    public UISprite InsigniaSprite;

    public UISprite CreationButtonBg;

    public GameObject LegionAditionForwardButton;

    public GameObject LegionAditonBackButton;

    public UILabel LeginAddtionLabel;

    public GameObject FoundButton;

    public GameObject LegionFoundContext;

    public GameObject SigniaItemParent;

    public UILabel AgeNum;

    public UILabel CreationLabel;

    /// <summary>
    /// Current emblem page, kept in 0..11 by OnInsigniaChange and reset to 0 by OnClic and
    /// SetInsigniaItem.
    /// </summary>
    private int InsigniaIndex = 0;

    /// <summary>
    /// Position in AddtionTag, which OnAdtionChange keeps within the list's bounds.
    /// </summary>
    private int AdtionIndex = 0;
    
    private List<GameObject> SigniaList = new List<GameObject>();

    private List<string> AddtionTag = new List<string>{"LegionAddtion_1","LegionAddtion_2","LegionAddtion_3"};

    /// <summary>
    /// Latches the over-length warning, so Update raises it once per overrun instead of on every
    /// frame.
    /// </summary>
    private bool showTip = false;

    /// <summary>
    /// Slot chosen on its page, or -1 when nothing is chosen; OnFoundLegion refuses to submit while
    /// it is -1.
    /// </summary>
    public int SignialItemIndex = -1;

    /// <summary>
    /// Emblem number sent with the request, computed as slot + 1 + page * 5, or -1 when unset.
    /// </summary>
    private int Index = -1;

    /// <summary>
    /// Filled by SetInsigniaItemShow with shuffled values from 1 to 16.
    /// </summary>
    private List<int> InsigniaSpriteOrderIndex = new List<int>();

	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(this.InsigniaForwardButton).onClick = OnInsigniaChange;
        UIEventListener.Get(this.InsigniaBackButton).onClick = OnInsigniaChange;

        UIEventListener.Get(this.FoundButton).onClick = OnFoundLegion;


        UIEventListener.Get(this.LegionAditionForwardButton).onClick = OnAdtionChange;
        UIEventListener.Get(this.LegionAditonBackButton).onClick = OnAdtionChange;

        for (int i = 0; i < SigniaList.Count; i++)
        {
            UIEventListener.Get(this.SigniaList[i]).onClick = OnClickSignialItem;
        }
        LegionDescription.maxLineCount = LegionSystemMgr.Instance().Notice_Num;
        CreationButtonBg.color = DataCenter.Instance.player.color;

        CreationLabel.text = LegionSystemMgr.Instance().Creat_money.ToString();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The display label copies the input every frame, so it always shows what has been typed.
        LegionDescription.text = LegionDescriptionInput.text;
        // The tip fires when the length first passes Notice_Num; showTip blocks repeats until the
        // check below clears it once the text is back within the limit.
        if (LegionDescriptionInput.text.Length > LegionSystemMgr.Instance().Notice_Num && showTip == false)
        {
            MessageTips.CreateWarningTips(GameTools.GetText("LegionTotalNumTip"));
            showTip = true;
        }

        if (LegionDescriptionInput.text.Length <= LegionSystemMgr.Instance().Notice_Num)
        {
            showTip = false;            
        }

        // Recomputed every frame, so the cost colour follows gold changes: colour index 4 while
        // gold is below the creation price, white otherwise.
        if (DataCenter.Instance.itemData.Gold < LegionSystemMgr.Instance().Creat_money)
        {
            CreationLabel.color = ColorTool.GetColorFromIndex(4);
        }
        else
        {
            CreationLabel.color = new Color(1.0f, 1.0f, 1.0f);
        }
	}

    /// <summary>
    /// Slot objects must be named with their list position, because go.name is parsed as an int and
    /// compared with i; a non-numeric name makes int.Parse throw.
    /// </summary>
    private void OnClickSignialItem(GameObject go)
    {
        for(int i = 0; i < SigniaList.Count; i ++)
        {
            if (int.Parse(go.name) == i)
            {
                // The chosen slot grows to 1.3 times its size over 0.2 s and shows its "effect"
                // child, while the other slots snap back to scale 1.
                TweenScale.Begin(SigniaList[i], 0.2f, 1.3f * Vector3.one);

                SignialItemIndex = int.Parse(go.name);

                GameObject effect1 = SigniaList[i].transform.FindChild("effect").transform.gameObject;
                effect1.SetActive(true);
                LegionSystemMgr.Instance().SignalEffect = effect1;

                // Example: slot 3 on page 2 gives 3 + 1 + 2 * 5 = 14, so with five slots each
                // emblem on the twelve pages gets its own number starting at 1.
                Index = SignialItemIndex + 1 + InsigniaIndex * 5;
                // Keeps one highlight effect across pages: the effect stored earlier in
                // FoundInsign is turned off before the new one is recorded.
                if (LegionSystemMgr.Instance().FoundInsign != null && LegionSystemMgr.Instance().FoundInsign != effect1)
                {
                    LegionSystemMgr.Instance().FoundInsign.SetActive(false);
                }
                LegionSystemMgr.Instance().FoundInsign = effect1;
            }
            else
            {
                SigniaList[i].transform.localScale = Vector3.one;
            }            
        }
    }

    /// <summary>
    /// Called when this tab becomes selected; it clears any earlier emblem choice so a reopened
    /// page starts empty.
    /// </summary>
    public override void OnClic()
    {
        Index = -1;
        SignialItemIndex = -1;
        InsigniaIndex = 0;
        // Hides whatever page was shown last and registers this one, so the next tab to open can
        // hide it in turn.
        if(LegionSystemMgr.Instance().ForwardGameObjectContext != null)
        {
            LegionSystemMgr.Instance().ForwardGameObjectContext.SetActive(false);
        }
        LegionFoundContext.SetActive(true);
        LegionSystemMgr.Instance().ForwardGameObjectContext = LegionFoundContext;

        AdtionIndex = 0;
        LeginAddtionLabel.text = AddtionTag[0];

        LegionDescription.maxLineCount = LegionSystemMgr.Instance().Notice_Num;

        // Caps typing at Notice_Num characters on the UIInput that is the input label's parent,
        // matching the line cap on the display label.
        LegionDescriptionInput.transform.parent.GetComponent<UIInput>().maxChars = LegionSystemMgr.Instance().Notice_Num;

        // SigniaList must be rebuilt before SetInsigniaItem indexes into it.
        GetChildInSigniaItem();
        SetInsigniaItem();      
    }

    /// <summary>
    /// count = page * 5 + slot picks the sprite LegionLogo1..10 from count % 10 and the colour from
    /// count / 10; for example page 3, slot 4 gives count 19, sprite LegionLogo10, colour index 1.
    /// </summary>
    private void SetInsigniaItem()
    {
        InsigniaIndex = 0;
        for(int slot = 0; slot < SigniaList.Count; slot ++)
        {
            int count = InsigniaIndex * 5 + slot;
            int pcountIndex = count / 10;
            int pindexIndex = count % 10;

            SigniaList[slot].transform.localScale = Vector3.one;
            SigniaList[slot].transform.FindChild("InsignSprite").GetComponent<UISprite>().spriteName = "LegionLogo" + (pindexIndex + 1).ToString();
            SigniaList[slot].transform.FindChild("InsignForward").GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(pcountIndex);
        }

        AgeNum.text = (InsigniaIndex + 1).ToString() + " / 12";
    }
    
    /// <summary>
    ///     Get InsigniaParent Child;
    /// </summary>
    private void GetChildInSigniaItem()
    {
        // Preserves child order, so slot i is the i-th child of SigniaItemParent.
        int count = SigniaItemParent.transform.childCount;
        SigniaList.Clear();
        for (int i = 0; i < count; i++)
        {
            SigniaList.Add(SigniaItemParent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Draws 1..16 without replacement, giving a random order; it appends without clearing, so each
    /// call adds sixteen more entries.
    /// </summary>
    private void SetInsigniaItemShow()
    {
        List<int> tempList = new List<int>();
        for(int i = 1; i < 17; i ++)
        {
            tempList.Add(i);
        }

        for(int j = 1; j < 17; j ++)
        {
            int index = (int)(Random.value * tempList.Count);
            InsigniaSpriteOrderIndex.Add(tempList[index]);
            tempList.Remove(tempList[index]);
        }        
    }

    /// <summary>
    /// The direction comes from the button name: "Forward" or "Back" must appear after its first
    /// character, because IndexOf has to be greater than 0.
    /// </summary>
    public void OnInsigniaChange(GameObject go)
    {
        if (go.name.IndexOf("Forward") > 0)
        {
            InsigniaIndex++;
            // Wraps 11 to 0 going forward and 0 to 11 going back, matching the "/ 12" page label.
            if(InsigniaIndex >= 12)
            {
                InsigniaIndex = 0;
            }
            // Same slot painting as SetInsigniaItem, applied to the new page.
            for(int slot = 0; slot < SigniaList.Count; slot ++)
            {
                int count = InsigniaIndex * 5 + slot;
                int pcountIndex = count / 10;
                int pindexIndex = count % 10;

                SigniaList[slot].transform.localScale = Vector3.one;
                SigniaList[slot].transform.FindChild("InsignSprite").GetComponent<UISprite>().spriteName = "LegionLogo" + (pindexIndex + 1).ToString();
                SigniaList[slot].transform.FindChild("InsignForward").GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(pcountIndex);
            }

            AgeNum.text = (InsigniaIndex + 1).ToString() + " / 12";
        }
        else if (go.name.IndexOf("Back") > 0)
        {
            InsigniaIndex --;
            if(InsigniaIndex < 0)
            {
                InsigniaIndex = 11;
            }
            for (int slot = 0; slot < SigniaList.Count; slot++)
            {
                int count = InsigniaIndex * 5 + slot;
                int pcountIndex = count / 10;
                int pindexIndex = count % 10;

                SigniaList[slot].transform.localScale = Vector3.one;
                SigniaList[slot].transform.FindChild("InsignSprite").GetComponent<UISprite>().spriteName = "LegionLogo" + (pindexIndex + 1).ToString();
                SigniaList[slot].transform.FindChild("InsignForward").GetComponent<UISprite>().color = ColorTool.GetColorFromIndex(pcountIndex);
            }
            AgeNum.text = (InsigniaIndex + 1).ToString() + " / 12";
        }
        
        // Restores the highlight only on the page that holds the chosen emblem: with Index 14,
        // page 2 slot 3 is enlarged with its effect on; on any other page every slot is plain.
        for (int i = 0; i < SigniaList.Count; i++)
        {
            if (Index == i + 1 + InsigniaIndex * 5)
            {
                TweenScale.Begin(SigniaList[i], 0.2f, 1.3f*Vector3.one);
                GameObject effectGo = SigniaList[i].transform.FindChild("effect").transform.gameObject;
                effectGo.SetActive(true);
            }
            else
            {
                GameObject effectGo = SigniaList[i].transform.FindChild("effect").transform.gameObject;
                effectGo.SetActive(false);
                SigniaList[i].transform.localScale = Vector3.one;
            }
        }
    }

    /// <summary>
    /// Checks the name, then the emblem, then the notice, showing the warning for the first check
    /// that fails; the request goes out only when all three pass.
    /// </summary>
    public void OnFoundLegion(GameObject go)
    {
        LegionCreationStruct pLegionCreationStruct = new LegionCreationStruct();
        pLegionCreationStruct.LegionName = LegionName.text;

        // A name equal to the localized placeholder text counts as nothing typed.
        if (LegionName.text != GameTools.GetText("LegionNameInput"))
        {
            if (SignialItemIndex != -1)
            {
                // Sends the combined emblem number, not the slot position on the page.
                pLegionCreationStruct.LegionSignal = Index;
                pLegionCreationStruct.AddtionIndex = AdtionIndex;
                if (!string.IsNullOrEmpty(LegionDescription.text))
                {
                    pLegionCreationStruct.NoticeLegion = LegionDescription.text;
                    LegionSystemMgr.Instance().AllianceCreateReq(pLegionCreationStruct);
                }
                else
                {
                    MessageTips.CreateWarningTips(GameTools.GetText("LegionNoticeWrite"));
                }
            }
            else
            {
                MessageTips.CreateWarningTips(GameTools.GetText("LegionFlagChoose"));
            }
        }
        else
        {
            MessageTips.CreateWarningTips(GameTools.GetText("LegionNameInput"));
        }
    }

    /// <summary>
    /// Steps through AddtionTag with wraparound: forward from the last entry returns to 0, back
    /// from 0 goes to the last; the label shows the tag string itself.
    /// </summary>
    public void OnAdtionChange(GameObject go)
    {
        int count = AddtionTag.Count - 1;
        if (go.name.IndexOf("Forward") > 0)
        {
            AdtionIndex ++ ;
            if (AdtionIndex > count)
            {
                AdtionIndex = 0;
            }
            LeginAddtionLabel.text = AddtionTag[AdtionIndex];
        }
        else if (go.name.IndexOf("Back") > 0)
        {
            AdtionIndex -- ;
            if (AdtionIndex < 0)
            {
                AdtionIndex = count;
            }
            LeginAddtionLabel.text = AddtionTag[AdtionIndex];
        }
    }
}

/// <summary>
/// Request data for legion creation; OnFoundLegion fills the name, emblem number, addition index
/// and notice and leaves the other fields at their defaults.
/// </summary>
public class LegionCreationStruct
{
    public int LegionID;

    public string LegionName;

    public int LegionSignal;

    public int AddtionIndex;
    
    public string NoticeLegion;

    public int RemberPeople;

    public int Elo;
}
