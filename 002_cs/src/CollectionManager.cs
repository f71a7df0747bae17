/*
 * Builds a card collection from a semicolon-separated table and a saved JSON state, and keeps
 * unlock flags, a "new" badge and board illustrations in step with it. Initialise reads prices,
 * then fills a dictionary of part states and a static list of just-unlocked parts from the saved
 * JSON. Only then does it parse the CSV, because BuildCollection reads both to set each part's
 * flags as it creates one board per item under BoardsGrid. Parts are keyed as the item ID, an
 * underscore and the part index, for example "07_4". The static item and just-unlocked lists let
 * other code query items without an instance, Update shows the badge, and SwitchTextures swaps
 * board illustrations.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

using SimpleJSON;

public class CollectionManager : MonoBehaviour
{
    /// <summary>
    /// Default prices per rarity, passed to every board; Initialise replaces them with the values
    /// stored under "card_rarity_1" to "card_rarity_3".
    /// </summary>
    [HideInInspector]
    public int SilverPrice = 5;
    [HideInInspector]
    public int GoldPrice = 10;
    [HideInInspector]
    public int PlatiniumPrice = 25;

    public TextAsset CSVFile;
    public GameObject BoardsGrid;
    public GameObject BoardPrefab;
    public GameObject lockprefab;
    public GameObject NewCardMenuPrefab;

    /// <summary>
    /// Static request to show the collection badge; JustUnlockedPart sets it, and Update clears it
    /// only once it has actually created the badge.
    /// </summary>
    [System.NonSerialized, HideInInspector]
    public static bool NeedPastille;

    /// <summary>
    /// Parts that UnlockSpecificCard has queued; it is reset to a new list on every Initialise.
    /// </summary>
    public List<CollectionPart> NeedCardPart;

    /// <summary>
    /// Saved unlock state per part key ("itemID_partIndex"); GetPartState also adds unknown keys to
    /// it with false.
    /// </summary>
    Dictionary<string, bool> m_collectedParts;

    /// <summary>
    /// Static, so it outlives a manager instance; BuildCollection creates it only when it is null
    /// and keeps existing entries.
    /// </summary>
    static List<string> s_justUnlockedPart;

    /// <summary>
    /// CSV table as rows of fields; row 0 is the header.
    /// </summary>
    string[][] m_cells;
    List<Texture> m_loadedTextures;
    List<CollectionBoard> m_boardNeedTexture;

    /// <summary>
    /// Phase of SwitchTextures; PrepareForReload can set it back to IDLE so a running
    /// SwitchTextures stops at its next check.
    /// </summary>
    LoadingState m_state;
    GameObject m_collectionPastille;

    bool m_needSave;
    int m_unlockedCount;
    /// <summary>
    /// Static item list, replaced on every BuildCollection; the static queries read it directly.
    /// </summary>
    static List<CollectionItem> s_collectionItems;


    /// <summary>
    /// Drops the references to the grid and prefabs when the component is destroyed.
    /// </summary>
    public void OnDestroy()
    {
        BoardsGrid = null;
        BoardPrefab = null;
        lockprefab = null;
        NewCardMenuPrefab = null;
    }

    /// <summary>
    /// Reads prices first, because BuildCollection hands them to each board. Saved data must be
    /// read before the CSV, because building parts looks up each key in m_collectedParts and
    /// s_justUnlockedPart.
    /// </summary>
    public void Initialise(string data)
    {
        SilverPrice = ResBinData.Instance.GetSinglePriceByKey("card_rarity_1").price;
        GoldPrice = ResBinData.Instance.GetSinglePriceByKey("card_rarity_2").price;
        PlatiniumPrice = ResBinData.Instance.GetSinglePriceByKey("card_rarity_3").price;

        NeedCardPart = new List<CollectionPart>();
        m_collectedParts = new Dictionary<string, bool>();

        if (data != null)
        {
            ReadRawData(data);
        }

        CreateCellsFromCSV(CSVFile);
        m_loadedTextures = new List<Texture>();
    }

    private void ReadRawData(string data)
    {
        if (ReadRawDataNew(data))
        {
            return;
        }

        Logger.Log("Data collection is null: " + data, LogLevel.Architecture, Predefine.LOG_FILETER_PLAYER_INFO);
    }

	/// <summary>
	/// Returns true for nothing to read (null, empty or the text "null") and for a parsed object,
	/// and returns false only when parsing gives no object, which makes ReadRawData log the raw
	/// text. Each top-level key is an item ID whose "unlocked" and "not_collected" arrays hold part
	/// IDs, the same layout GetCollection writes.
	/// </summary>
	private bool ReadRawDataNew(string data)
	{
        if (string.IsNullOrEmpty(data) || data == "null")
        {
            return true;
        }

        JSONNode jsn = JSON.Parse(data);

        if (jsn == null || jsn.ChildrenDict == null)
        {
            return false;
        }

        Logger.Log("collection : " + data, LogLevel.Data);

        foreach (KeyValuePair<string, JSONNode> item in jsn.ChildrenDict)
        {
            string id = item.Key;
            JSONNode value = item.Value;
                
            foreach (JSONNode unlockedItem in value["unlocked"].AsArray)
            {
                string partID = (string)unlockedItem["id"];
                // needSave is false, so loading does not trigger Save; each call still raises
                // m_unlockedCount.
                SetPartState(id + "_" + partID, true, false);
            }

            JSONArray not_collected = value["not_collected"].AsArray;
            
            if (not_collected != null)
            {
                foreach (JSONNode not_collectedItem in not_collected)
                {
                    string partID = (string)not_collectedItem["id"];
                    // The rarity passed here is not used by JustUnlockedPart; only the key
                    // matters.
                    JustUnlockedPart(id + "_" + partID, CollectionRarity.Silver, false);
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Splits the text on '\n' and each line on ';'. Every row is sized by the larger of the number
    /// of header fields and the number of its own fields, so a short line, such as the empty one
    /// after a final '\n', reads as empty cells. A trailing '\r' stays on the last field of each
    /// line.
    /// </summary>
    public void CreateCellsFromCSV(TextAsset CSVFile)
    {
        m_cells = null;
        string[] lines = CSVFile.text.Split('\n');

        m_cells = new string[lines.Length][];

        for (int i = 0; i < lines.Length; i++)
        {
            m_cells[i] = new string[Math.Max(lines[0].Split(';').Length, lines[i].Split(';').Length)];

            for (int j = 0; j < lines[i].Split(';').Length; j++)
            {
                string value = lines[i].Split(';')[j];

                m_cells[i][j] = value;
            }
        }

        // Also creates the boards, so the CSV must be assigned before Initialise.
        BuildCollection();
    }

    /// <summary>
    /// Turns each CSV row into an item with its parts and a board. Columns: 0 ID, 2 category, 3
    /// type, 4 name, 5 title, 6 description, 7 total part count, 8 to 10 silver, gold and platinum
    /// counts.
    /// </summary>
    void BuildCollection()
    {
        if (s_justUnlockedPart == null)
        {
            s_justUnlockedPart = new List<string>();
        }

        s_collectionItems = new List<CollectionItem>();

        BoardsGrid.GetComponent<GridCollection>().Containers = new List<CollectionBoard>();
        BoardsGrid.GetComponent<GridCollection>().Manager = this;

        for (int i = 1; i < m_cells.Length; i++) // premiere ligne :¨numero des champs
        {
            CollectionItem newItem = new CollectionItem();
            newItem.ID = m_cells[i][0];
            newItem.SetCategoryFromString(m_cells[i][2]);
            newItem.SetTypeFromString(m_cells[i][3]);
            newItem.Name = m_cells[i][4];
            newItem.Title = m_cells[i][5];
            newItem.Description = m_cells[i][6];
            newItem.IlluName = newItem.ID;

            int totalCount = 0;

            // Rows whose total does not parse as an integer, such as an empty last line, create no
            // item or board.
            if (int.TryParse(m_cells[i][7], out totalCount))
            {
                newItem.Parts = new List<CollectionPart>();

                int silverCount = 0;
                int goldCount = 0;
                int platiniumCount = 0;

                int.TryParse(m_cells[i][8], out silverCount);
                int.TryParse(m_cells[i][9], out goldCount);
                int.TryParse(m_cells[i][10], out platiniumCount);

                // A row whose rarity counts do not add up to its total is skipped entirely; for
                // example, a total of 6 with counts 3, 2 and 0 is dropped.
                if  (totalCount != silverCount + goldCount + platiniumCount)
                {
                    continue;
                }

                // Part IDs run on across rarities, so with counts 3, 2 and 1 the silver parts are
                // 0 to 2, gold 3 and 4, and platinum 5. Each ID therefore equals its index in
                // Parts, which UnlockSpecificCard relies on.
                for (int partCounter = 0; partCounter < silverCount; partCounter++)
                {
                    CollectionPart newPart = new CollectionPart();
                    newPart.Rarity = CollectionRarity.Silver;
                    newPart.ID = partCounter;
                    newPart.Parent = newItem;
                    newPart.Unlocked = GetPartState(newItem.ID + "_" + newPart.ID);
                    newPart.JustUnlocked = s_justUnlockedPart.Contains(newItem.ID + "_" + newPart.ID);

                    newItem.Parts.Add(newPart);
                }

                for (int partCounter = 0; partCounter < goldCount; partCounter++)
                {
                    CollectionPart newPart = new CollectionPart();
                    newPart.Rarity = CollectionRarity.Gold;
                    newPart.ID = partCounter + silverCount;
                    newPart.Parent = newItem;
                    newPart.Unlocked = GetPartState(newItem.ID + "_" + newPart.ID);
                    newPart.JustUnlocked = s_justUnlockedPart.Contains(newItem.ID + "_" + newPart.ID);

                    newItem.Parts.Add(newPart);
                }

                for (int partCounter = 0; partCounter < platiniumCount; partCounter++)
                {
                    CollectionPart newPart = new CollectionPart();
                    newPart.Rarity = CollectionRarity.Platinium;
                    newPart.ID = partCounter + goldCount + silverCount;
                    newPart.Parent = newItem;
                    newPart.Unlocked = GetPartState(newItem.ID + "_" + newPart.ID);
                    newPart.JustUnlocked = s_justUnlockedPart.Contains(newItem.ID + "_" + newPart.ID);

                    newItem.Parts.Add(newPart);
                }

                s_collectionItems.Add(newItem);

                GameObject C1 = Instantiate(BoardPrefab) as GameObject;
                // The name uses the CSV row index padded to three digits, so row 5 gives
                // "item_005", not the item ID.
                C1.name = "item_" + String.Format("{0:d3}", i);
                C1.transform.parent = BoardsGrid.transform;
                C1.transform.localScale = Vector3.one;

                CollectionBoard boardCollec = C1.GetComponent<CollectionBoard>();
                boardCollec.SetPrices(SilverPrice, GoldPrice, PlatiniumPrice);

                BoardsGrid.GetComponent<GridCollection>().Containers.Add(boardCollec);

                boardCollec.Item = newItem;

                boardCollec.LockedPartPrefab = lockprefab;
                boardCollec.NewCardMenuPrefab = NewCardMenuPrefab;

                boardCollec.Initialise(this);
            }
        }

		// Asks the grid to lay out the boards that were just parented to it.
		BoardsGrid.GetComponent<UIGrid>().repositionNow = true;

        GlobalsVariables.Collection = this;
    }

    /// <summary>
    /// Counts parts of item "02" that are unlocked or just unlocked; returns 0 when no item "02"
    /// was built.
    /// </summary>
    public int GetGatlingCardCount()
    {
        foreach (var item in s_collectionItems)
        {
            if (item.ID == "02")
            {
                int result = 0;
                foreach (var part in item.Parts)
                {
                    if (part.JustUnlocked || part.Unlocked)
                    {
                        result++;
                    }
                }

                return result;
            }
        }

        return 0;
    }

    public void Update()
    {
        // Nothing happens during the first second after a level loads.
        if (Time.timeSinceLevelLoad < 1f)
        {
            return;
        }

        if (NeedPastille || (s_justUnlockedPart != null && s_justUnlockedPart.Count > 0))
        {
            if (m_collectionPastille == null)
            {
                // Reuses a badge already in the scene before creating one.
                m_collectionPastille = GameObject.Find("newCollectionPastille");
            }

            if (m_collectionPastille == null)
            {
                GameObject referenceContainer = GameObject.Find("CollecPastilleRoot");
                if (referenceContainer != null)
                {
                    // The badge is created only when a "CollecPastilleRoot" object exists;
                    // otherwise NeedPastille stays set and the lookup runs again on the next
                    // frame.
                    m_collectionPastille = Instantiate(Resources.Load("Feedbacks/newItemPastille")) as GameObject;
                    m_collectionPastille.name = "newCollectionPastille";
                    m_collectionPastille.transform.parent = referenceContainer.transform;
                    m_collectionPastille.transform.localPosition = Vector3.zero;
                    m_collectionPastille.transform.localScale = Vector3.one;
                    m_collectionPastille.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    m_collectionPastille.GetComponent<NewPastilleBehavior>().SetIconRotation(Quaternion.Euler(Vector3.zero));
                    m_collectionPastille.GetComponent<NewPastilleBehavior>().setNewIcon();

                    UISprite[] pastilleSprites = m_collectionPastille.GetComponentsInChildren<UISprite>();

                    // Every sprite starts transparent and fades to full alpha over 0.25 seconds.
                    foreach (UISprite la in pastilleSprites)
                    {
                        la.alpha = 0f;
                        TweenAlpha.Begin(la.gameObject, 0.25f, 1f);
                    }

                    NeedPastille = false;
                }
            }
        }

        if (m_collectionPastille != null)
        {
            // Visibility follows only the just-unlocked list, so NeedPastille alone does not keep
            // the badge shown.
            m_collectionPastille.SetActive(s_justUnlockedPart.Count > 0);
        }

        if (m_needSave)
        {
            m_needSave = false;
            Save();
        }
    }

    public void NeedAddCardToPart(CollectionPart part)
    {
        if (NeedCardPart == null)
        {
            NeedCardPart = new List<CollectionPart>();
        }

        NeedCardPart.Add(part);
    }

    /// <summary>
    /// Overwrites or adds the state for the key. m_unlockedCount rises once per call with unlocked
    /// set to true, whatever the earlier state was.
    /// </summary>
    public void SetPartState(string partID, bool unlocked, bool needSave = true)
    {
        bool alreadyUnlocked = false;

        if (m_collectedParts.TryGetValue(partID, out alreadyUnlocked))
        {
            m_collectedParts[partID] = unlocked;
        }
        else
        {
            m_collectedParts.Add(partID, unlocked);
        }

        if (unlocked)
        {
            m_unlockedCount++;
        }

        if (needSave)
        {
            Save();
        }
    }

    void Save()
    {
    }

    /// <summary>
    /// Only parts that were still locked are flagged as just unlocked. This changes the part
    /// objects only, not m_collectedParts or the just-unlocked list.
    /// </summary>
    public void UnlockFullItem(CollectionItem item)
    {
        foreach (CollectionPart part in item.Parts)
        {
            if (!part.Unlocked)
            {
                part.JustUnlocked = true;
            }

            part.Unlocked = true;
        }
    }

    /// <summary>
    /// itemID is compared with the parsed item ID, so 7 matches "07". partID is used both as the
    /// key suffix and as the index into Parts, which holds because part IDs equal their index. Only
    /// the first matching item is handled.
    /// </summary>
    public void UnlockSpecificCard(int itemID, int partID)
    {
        foreach (CollectionItem item in s_collectionItems)
        {
            int intID = -1;
            if (int.TryParse(item.ID, out intID) && itemID == intID)
            {
                JustUnlockedPart((item.ID + "_" + partID.ToString()), CollectionRarity.Silver, false);
                SetPartState(item.ID + "_" + partID.ToString(), true, false);

                item.Parts[partID].Unlocked = true;
                item.Parts[partID].JustUnlocked = true;

                Logger.Log("Unlock part: " + partID + " for: " + itemID, LogLevel.Data);

                NeedAddCardToPart(item.Parts[partID]);

                return;
            }
        }
    }

    /// <summary>
    /// Adds the key once, with duplicates ignored, and always raises the badge flag; rarity and
    /// updateSucces do not affect the result.
    /// </summary>
    public static void JustUnlockedPart(string PartID, CollectionRarity rarity, bool updateSucces)
    {
        NeedPastille = true;

        if (s_justUnlockedPart == null)
        {
            s_justUnlockedPart = new List<string>();
        }

        if (!s_justUnlockedPart.Contains(PartID))
        {
            s_justUnlockedPart.Add(PartID);
        }
    }

	public static void JustUnlockedPart(CollectionRarity rarity)
	{
		NeedPastille = true;
	}

    /// <summary>
    /// Items are bucketed by the number before the underscore: IDs below 199 count for Attack, and
    /// 200 to 398 count for Fame. Other categories and keys that do not parse never match.
    /// </summary>
    public static bool HasJustUnlockedCard(CollectionCategory category)
    {
        foreach (string part in s_justUnlockedPart)
        {
            string parsedItemID = part.Split('_')[0];
            int itemID = 0;
            if (int.TryParse(parsedItemID, out itemID))
            {
                if (itemID < 199 && category == CollectionCategory.Attack)
                {
                    return true;
                }

                if (itemID >= 200 && itemID < 399 && category == CollectionCategory.Fame)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Counts unlocked parts over all parts of the category. For example, 3 of 12 gives 0.25; with
    /// no parts in the category, the float division 0/0 gives NaN.
    /// </summary>
    public static float GetFillingRatio(CollectionCategory category)
    {
        int totalParts = 0;
        int totalUnlockedParts = 0;

        foreach (CollectionItem item in s_collectionItems)
        {
            if (item.Category != category)
            {
                continue;
            }

            totalParts += item.Parts.Count;

            foreach (CollectionPart part in item.Parts)
            {
                if (part.Unlocked)
                {
                    totalUnlockedParts++;
                }
            }
        }

        return (float)totalUnlockedParts / (float)totalParts;
    }

    /// <summary>
    /// Removes the key from the just-unlocked list, clears the part's flag, and then reports the
    /// item and card to the server.
    /// </summary>
    public void CollectPart(string itemId, int cardId)
    {
        if (s_justUnlockedPart == null)
        {
            s_justUnlockedPart = new List<string>();
        }

        s_justUnlockedPart.Remove(itemId + "_" + cardId);

        CollectionPart collection = GetPart(itemId + "_" + cardId);
        if (collection != null)
        {
            collection.JustUnlocked = false;
        }

        NetworkWrapper.Instance.CollectCard(itemId, cardId);
    }

    /// <summary>
    /// Writes the layout ReadRawDataNew reads: per item, an "unlocked" array of part IDs and a
    /// "not_collected" array. A part is listed as not collected only if it is unlocked and its key
    /// is still in the just-unlocked list.
    /// </summary>
    JSONNode GetCollection()
    {
        JSONArray arr = new JSONArray();
        arr.Name = "collection";
        arr.AddBracket = true;
        arr.UniqueItem = true;

        // navigate in item
        foreach (CollectionItem item in s_collectionItems)
        {
            JSONClass jIten = new JSONClass();
            JSONArray jIdsCollected = new JSONArray();
            jIten.Add("unlocked", jIdsCollected);

            JSONArray jIdsJustCollected = new JSONArray();
            jIten.Add("not_collected", jIdsJustCollected);

            JSONClass jWrapper = new JSONClass();
            jWrapper.RemoveBracket = true;

            jWrapper.Add(item.ID, jIten);
            arr.Add(item.ID, jWrapper);

            foreach (CollectionPart part in item.Parts)
            {
                if (part.Unlocked)
                {
                    JSONClass jCollected = new JSONClass();
                    jCollected.Add("id", new JSONData(part.ID));
                    jIdsCollected.Add(jCollected);

                    if (s_justUnlockedPart.Contains(item.ID + "_" + part.ID))
                    {
                        JSONClass jJustCollected = new JSONClass();
                        jJustCollected.Add("id", new JSONData(part.ID));
                        jIdsJustCollected.Add(jJustCollected);
                    }
                }
            }
        }

        return arr;
    }

    /// <summary>
    /// Expects "itemID_partIndex". The item ID is compared as text and the part index as an
    /// integer, so "07_4" finds part 4 of item "07"; when nothing matches it logs an error and
    /// returns null.
    /// </summary>
    public CollectionPart GetPart(string partID)
    {
        string[] parsedID = partID.Split('_');

        foreach (CollectionItem item in s_collectionItems)
        {
            if (item.ID == parsedID[0])
            {
                foreach (CollectionPart part in item.Parts)
                {
                    int partVal = 0;
                    if (int.TryParse(parsedID[1], out partVal) && part.ID == partVal)
                    {
                        return part;
                    }
                }
            }
        }

        Logger.LogError("part is null ?", LogLevel.Data);
        return null;
    }

    /// <summary>
    /// Reading an unknown key stores it as locked, so lookups also grow m_collectedParts.
    /// </summary>
    public bool GetPartState(string partID)
    {
        bool result = false;
        if (m_collectedParts.TryGetValue(partID, out result))
        {
            return result;
        }
        else
        {
            m_collectedParts.Add(partID, false);
            return false;
        }
    }

    /// <summary>
    /// Returns the manager's own dictionary, so changes by the caller affect later lookups.
    /// </summary>
    public Dictionary<string, bool> GetAllCollectionParts()
    {
        return m_collectedParts;
    }

    /// <summary>
    /// Locked parts of one rarity across all items, in item then part order.
    /// </summary>
    public List<CollectionPart> GetLockedPart(CollectionRarity rarity)
    {
        List<CollectionPart> result = new List<CollectionPart>();

        foreach (CollectionItem item in s_collectionItems)
        {
            foreach (CollectionPart part in item.Parts)
            {
                if (part.Rarity == rarity && !part.Unlocked)
                {
                    result.Add(part);
                }
            }
        }

        return result;
    }

    public List<CollectionPart> GetLockedPart(string itemID)
    {
        List<CollectionPart> result = new List<CollectionPart>();

        foreach (CollectionItem item in s_collectionItems)
        {
            if (item.ID == itemID)
            {
                foreach (CollectionPart part in item.Parts)
                {
                    if (!part.Unlocked)
                    {
                        result.Add(part);
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Part count of the first item with this ID, or 0 when there is none.
    /// </summary>
    public int GetCardCountForItem(string itemID)
    {
        foreach (CollectionItem item in s_collectionItems)
        {
            if (item.ID == itemID)
            {
                return item.Parts.Count;
            }
        }

        return 0;
    }

    public int UnlockedPartCount()
    {
        return m_unlockedCount;
    }

    /// <summary>
    /// IDLE means no texture swap is running, and IsReady checks for it.
    /// </summary>
    enum LoadingState
    {
        IDLE,
        UNLOADING,
        LOADING
    }

    /// <summary>
    /// Boards are queued here and served by the next SwitchTextures run, which clears the queue
    /// when it finishes.
    /// </summary>
    public void AskForTexture(CollectionBoard board)
    {
        if (m_boardNeedTexture == null)
        {
            m_boardNeedTexture = new List<CollectionBoard>();
        }

        m_boardNeedTexture.Add(board);
    }

    /// <summary>
    /// Coroutine that unloads the previous illustrations and then loads one per queued board. It
    /// stops early when m_state is changed from outside, for example by PrepareForReload.
    /// </summary>
    public IEnumerator SwitchTextures()
    {
        Logger.Log("Start Unload: " + Time.realtimeSinceStartup, LogLevel.Architecture, Predefine.LOG_FILETER_TIMER);
        StopCoroutine("LoadAllTextures");

        m_state = LoadingState.UNLOADING;

        // Unloads from the end so RemoveAt keeps the remaining indices valid. It quits if the
        // state changed or the list shrank during the pass.
        for (int i = m_loadedTextures.Count - 1; i > -1; i--)
        {
            Resources.UnloadAsset(m_loadedTextures[i]);
            
            if (m_state != LoadingState.UNLOADING)
            {
                yield break;
            }

            if (m_loadedTextures.Count - 1 < i)
            {
                yield break;
            }

            m_loadedTextures.RemoveAt(i);
        }

        // Waits briefly, then lets Unity free assets that nothing references any more.
        yield return new WaitForSeconds(0.1f);

        Resources.UnloadUnusedAssets();

        m_state = LoadingState.IDLE;

        m_loadedTextures.Clear();

        m_state = LoadingState.LOADING;

        // With no boards queued the run ends here with m_state still LOADING, so IsReady reports
        // false until PrepareForReload or another run resets it.
        if (m_boardNeedTexture.Count == 0)
        {
            yield break;
        }

        Logger.Log("Start Load: " + Time.realtimeSinceStartup, LogLevel.Architecture, Predefine.LOG_FILETER_TIMER);

        m_loadedTextures = new List<Texture>();

        for (int i = 0; i < m_boardNeedTexture.Count; i++)
        {
            CollectionBoard board = m_boardNeedTexture[i];

            // Paths are "Illus/Illus_" followed by the item's IlluName, which BuildCollection sets
            // to the item ID. A texture that is missing is not added to the list.
            ResourceRequest request = Resources.LoadAsync("Illus/Illus_" + board.Item.IlluName);

            // Loads one illustration at a time and resumes only when each request completes.
            yield return request;

            if (request.asset as Texture != null)
            {
                m_loadedTextures.Add(request.asset as Texture);
            }
            
            if (m_state != LoadingState.LOADING)
            {
                yield break;
            }

            if (i >= m_boardNeedTexture.Count)
            {
                yield break;
            }
        }

        // Matches loaded textures to boards by asset name, so two boards showing the same item
        // both receive its texture.
        for (int i = 0; i < m_boardNeedTexture.Count; i++)
        {
            CollectionBoard board = m_boardNeedTexture[i];

            string illuname = "Illus_" + board.Item.IlluName;

            foreach (Texture texture in m_loadedTextures)
            {
                if (texture.name == illuname)
                {
                    board.SetIllu(texture);
                }
            }
        }

        // Short pause before reporting ready again and emptying the queue.
        yield return new WaitForSeconds(0.2f);

        m_state = LoadingState.IDLE;

        m_boardNeedTexture.Clear();

        Logger.Log("End Load: " + Time.realtimeSinceStartup, LogLevel.Architecture, Predefine.LOG_FILETER_TIMER);
    }

    /// <summary>
    /// Empties the board queue and sets IDLE, which makes a running SwitchTextures exit at its next
    /// state check.
    /// </summary>
    public void PrepareForReload()
    {
        if (m_boardNeedTexture != null)
        {
            m_boardNeedTexture.Clear();
        }

        m_state = LoadingState.IDLE;
    }

    public bool IsReady()
    {
        return m_state == LoadingState.IDLE;
    }

    /// <summary>
    /// Formats the number with at least two digits to match CSV IDs: 7 becomes "07" and 123 stays
    /// "123".
    /// </summary>
    public static bool HasItem(int id)
    {
        return HasItem(id.ToString("00"));
    }

    /// <summary>
    /// True only for an item with this exact ID that also reports itself as available; false before
    /// any collection is built.
    /// </summary>
    public static bool HasItem(string id)
    {
        if (s_collectionItems == null)
        {
            return false;
        }

        foreach (CollectionItem item in s_collectionItems)
        {
            if (item.IsAvailable() && item.ID == id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Counts available items of the Mercenary type and logs the result.
    /// </summary>
    public static int MercenaryUnlockedCount()
    {
        int count = 0;
        foreach (CollectionItem item in s_collectionItems)
        {
            if (item.IsAvailable() && item.CollecType == CollectionType.Mercenary)
            {
                count++;
            }
        }
        Logger.Log(count, LogLevel.Data);
        return count;
    }

    /// <summary>
    /// Uses the same two-digit format as HasItem but does not check availability; returns null when
    /// no ID matches.
    /// </summary>
    public static CollectionItem GetCollectionItem(int item)
    {
        foreach (var collection in s_collectionItems)
        {
            if (collection.ID == string.Format("{0:00}", item))
            {
                return collection;
            }
        }

        return null;
    }
}
