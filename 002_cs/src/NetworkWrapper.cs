/*
 * Client-side gateway that turns game actions into named server requests. It is a Unity singleton
 * created on first access to Instance and kept across scene loads. Each request method packs its
 * arguments into key/value pairs and calls the lazily resolved HttpToTcp service. Most methods use
 * Call with a command name and named parameters. The shop and tech-tree queries use CallGetMethod
 * with a query string built by hand, and several of those add the APIKEY field. Results reach
 * callers only through the handler they pass in; some methods pass null and get no reply.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Framework;
using SimpleJSON;
using cs;

public class NetworkWrapper : MonoBehaviour
{
	#region setting

    public const string KEY_REGISTER = "signup";
    public const string KEY_LOGIN = "login";
    public const string KEY_FINALIZE_ACCOUNT = "finalizeaccount";
    public const string Shop_Key = "TACTILEWARS_INGAME";

    public const string IOS_PaymentMode = "Z4";
    public const string Android_PaymentMode = "Z1";

    /// <summary>
    /// Holds the single component instance that the Instance getter creates; it stays null until
    /// the first online access.
    /// </summary>
    private static NetworkWrapper s_instance;

    public static bool InstanceExists { get { return s_instance != null; } }

    /// <summary>
    /// Sent on shop GET queries as "APIKEY=" plus this value through GetApiKeyField; the ApiKey
    /// property can replace it at runtime.
    /// </summary>
    private string m_apiKey = "abcde12345";

    // Gameplay
    public int SessionID;
    public const string URLExtension = "";

    // Services
    private HttpToTcp m_service;

    public bool ConnectionTroublesPopupEnabled = true;


    /// <summary>
    /// Creates the singleton lazily on a new GameObject marked DontDestroyOnLoad so it survives
    /// scene changes. In offline debug mode it logs an error and adds no component, so s_instance
    /// stays null and the getter returns null. Each later access then takes the same path again.
    /// </summary>
    public static NetworkWrapper Instance
    {
        get
        {
            if (s_instance == null)
            {
                var networkWrapper = new GameObject("NetworkWrapper");
                if (GlobalsVariables.Debug.IsOffline)
                {
                    Logger.LogError("Don't support Offline Mode anymore!");
                }
                else
                {
                    s_instance = networkWrapper.AddComponent<NetworkWrapper>();
                }
                DontDestroyOnLoad(networkWrapper);
            }
            return s_instance;
        }
    }

    #endregion

    #region In/OutGame GET

    /// <summary>
    /// Sends the "boot" request with the OS type and the distribution channel from DataCenter's
    /// version data. The device model is read but not sent.
    /// </summary>
    public virtual void GetVersionConfig(Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        string deviceModel = null;
        string operatingSystem = null;
        Utility.GetDeviceInformations(out operatingSystem, out deviceModel);
        Service.Call("boot",
                     handler,
                     new KeyValuePair<string, object>("os_type", operatingSystem),
                     new KeyValuePair<string, object>("chan_merchant", DataCenter.Instance.version.channel));
    }

    /// <summary>
    /// Uses the same parameters as GetVersionConfig, OS type and channel, but sends them under the
    /// "downloadurl" command.
    /// </summary>
    public virtual void GetBinDownloadURL(Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        string deviceModel;
        string operatingSystem;

        Utility.GetDeviceInformations(out operatingSystem, out deviceModel);

        Service.Call("downloadurl", handler,
                     new KeyValuePair<string, object>("os_type", operatingSystem),
                     new KeyValuePair<string, object>("chan_merchant", DataCenter.Instance.version.channel));
    }

    /// <summary>
    /// Sends the code together with the device's unique identifier, so the server gets both the
    /// code and the device that submitted it.
    /// </summary>
    public virtual void ActivateGame(string code, string loginType, Action<HttpServiceJSONCall.ConnectionState, JSONNode> action)
    {
        Service.Call("verifycode", action,
                     new KeyValuePair<string, object>("code", code),
                     new KeyValuePair<string, object>("login_type", loginType),
                     new KeyValuePair<string, object>("device_id", SystemInfo.deviceUniqueIdentifier)
        );
    }

#endregion

	#region InGame GET

    public virtual void PopCheckBoard(Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("Popcheckboard", handler);
    }

    public virtual void SendCheckAward(Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("Sendcheckaward", handler);
    }

    private string GetSystemID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// The session-device flag is set just before this one Call and reset to false right after, so
    /// only this request is made with it set. Device model, OS, token and device identifier are all
    /// sent explicitly instead.
    /// </summary>
    public virtual void SendPushToken(string pushToken, Action<HttpServiceJSONCall.ConnectionState, JSONNode> action)
    {
        string operatingSystem, deviceModel;
        Utility.GetDeviceInformations(out operatingSystem, out deviceModel);

        //requires to disable use of session device because PushToken is not associated to a specific device
        Service.DisableSessionDevice = true;
        Service.Call("SetPushToken",
                     action,
                     new KeyValuePair<string, object>("device", deviceModel),
                     new KeyValuePair<string, object>("os", operatingSystem),
                     new KeyValuePair<string, object>("push_token", pushToken),
                     new KeyValuePair<string, object>("device_uid", SystemInfo.deviceUniqueIdentifier)
        );
        Service.DisableSessionDevice = false;
    }

    /// <summary>
    /// The state integer is passed through unchanged; its meaning is defined by the server command
    /// "updatedailyquest".
    /// </summary>
    public virtual void UpdateDailyQuest(string id, int variableCount, int state,Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("updatedailyquest",
                     handler,
                     new KeyValuePair<string, object>("questId", id),
                     new KeyValuePair<string, object>("variable_count", variableCount),
                     new KeyValuePair<string, object>("state", state)
        );
    }

    public virtual void GetFacebookLinkedAccount(string accessToken, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("GetFacebookLinkedAccount",
                     handler,
                     new KeyValuePair<string, object>("access_token", accessToken)
        );
    }

    public virtual void GetGPGLinkedAccount(string idToken, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("GetGPGLinkedAccount",
                     handler,
                     new KeyValuePair<string, object>("id_token", idToken)
        );
    }

    /// <summary>
    /// Turns the session-device flag on around a single call, as SendPushToken does, so the request
    /// is identified by the player name passed in.
    /// </summary>
    public virtual void GetHash(string playerName, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        //requires name instead of device_uid
        Service.DisableSessionDevice = true;
        Service.Call("Debug/GetHash", handler, new KeyValuePair<string, object>("name", playerName));
        Service.DisableSessionDevice = false;
    }

    /// <summary>
    /// Passes a null handler, so the reply to "getpieces" is not delivered to any callback from
    /// here. PillagePieces, GetCard, GetCardBoss and CollectCard work the same way.
    /// </summary>
    public virtual void GetMyPieces(int territoryID, int circleIndex)
    {
        Service.Call("getpieces",
                     null,
                     new KeyValuePair<string, object>("territory_id", territoryID),
                     new KeyValuePair<string, object>("circle_index", circleIndex)
        );
    }

    public virtual void PillagePieces(int defenderID, int territoryID, int circleIndex)
    {
        Service.Call("pillagepieces",
                     null,
                     new KeyValuePair<string, object>("defender", defenderID),
                     new KeyValuePair<string, object>("territory_id", territoryID),
                     new KeyValuePair<string, object>("circle_index", circleIndex)
        );
    }

    internal virtual void GetCard(int tileIndex)
    {
        Service.Call("getcard", null, new KeyValuePair<string, object>("slot", tileIndex));
    }
	
	public void UnlockItem(string str,Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
	{
        Service.Call("unlockitem", handler, new KeyValuePair<string, object>("item_id", str));
	}

    internal virtual void GetCardBoss(int index)
    {
        Service.Call("GetCardBoss", null, new KeyValuePair<string, object>("slot", index));
    }

    internal virtual void CollectCard(string itemId, int cardId)
    {
        Service.Call("collectcard",
                     null,
                     new KeyValuePair<string, object>("item_id", itemId),
                     new KeyValuePair<string, object>("card_id", cardId)
        );
    }

    /// <summary>
    /// The body is empty, so calling this sends no request.
    /// </summary>
    public void CollectBigCard(string itemId)
    {
    }

	/// <summary>
	/// Both event methods have empty bodies here. They are virtual, so a subclass can provide the
	/// actual sending.
	/// </summary>
	public virtual void SendEvent(List<KeyValuePair<string, object>> parameters)
	{
	}

    public virtual void SendEvents(List<KeyValuePair<string, object>> parameters)
    {
    }

    /// <summary>
    /// Sends the whole JSON array as one "success" parameter. The handler is optional and defaults
    /// to null, which means no reply callback.
    /// </summary>
    public virtual void ModifySuccess(JSONArray succesArray, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler = null)
    {
        Service.Call("modifyachievement", handler,
                     new KeyValuePair<string, object>("success", succesArray)
        );
    }

    public virtual void GetBuildingInfo(Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("getbuildings", handler);
    }

    public virtual void UpgradeBuilding(int id, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("bdupgrade", handler,
                     new KeyValuePair<string, object>("build_id", id)
        );
    }

    public virtual void AccelerateBuilding(int id, int type, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("bdboost",
                     handler,
                     new KeyValuePair<string, object>("build_id", id),
                     new KeyValuePair<string, object>("type", type)
        );
    }

    public virtual void UpdateBuilding(int id, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("bdstatus", handler,
                     new KeyValuePair<string, object>("build_id", id)
        );
    }

    public virtual void CollectBuilding(int id, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("collectgold", handler,
                     new KeyValuePair<string, object>("build_id", id)
        );
    }

    public virtual void GetTopsByLeague(Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler, int leagueID, int limit)
    {
        Service.Call("leaguetop", handler,
                     new KeyValuePair<string, object>("league", leagueID),
                     new KeyValuePair<string, object>("limit", limit)
        );
    }

    /// <summary>
    /// The pointCount argument, which defaults to 10, is sent under the parameter name "division",
    /// not under a name of its own.
    /// </summary>
    public virtual void GetRanks(Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler, int league, int pointCount = 10)
    {
        Service.Call("getranks", handler,
                     new KeyValuePair<string, object>("league", league),
                     new KeyValuePair<string, object>("division", pointCount)
        );
    }

    public virtual void LevelUpCreation(Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler, int areaID, int difficulty)
    {
        Service.Call("headquarterup", handler,
                     new KeyValuePair<string, object>("areaID", areaID),
                     new KeyValuePair<string, object>("difficulty", difficulty)
        );
	}
	

    public virtual void SuccessReward(string successID, int successStep, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("successreward", handler,
                     new KeyValuePair<string, object>("successID", successID),
                     new KeyValuePair<string, object>("success_step", successStep)
        );
    }

    public virtual void QuestReward(string questID, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("questreward", handler,
                     new KeyValuePair<string, object>("questID", questID)
        );
    }

    public virtual void SendMacroReward(int areaID, int circleIndex, int priceCount, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("macroreward", handler,
                     new KeyValuePair<string, object>("areaID", areaID),
                     new KeyValuePair<string, object>("circle_index", circleIndex),
                     new KeyValuePair<string, object>("price_count", priceCount)
        );
    }

	/// <summary>
	/// call this only when you'v checked matching share Score
	/// </summary>
	public void InviteFriends(int count,Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
	{
		Service.Call("InviteFriends", handler,new KeyValuePair<string, object>("count",count));
	}

    /// <summary>
    /// These three setters differ only in the external type tag they pass to SetExternalID.
    /// </summary>
    public virtual void SetFacebookID(string facebookID)
    {
        SetExternalID("FACEBOOK", facebookID);
    }

    public virtual void SetGameCenterID(string gameCenterID)
    {
        SetExternalID("GAMECENTER", gameCenterID);
    }

    public virtual void SetGooglePlayGamesID(string gpgID)
    {
        SetExternalID("GOOGLEPLAY", gpgID);
    }

    /// <summary>
    /// Sends nothing when the local player has no name yet or the ID is null or empty, so a
    /// registration never goes out without both. There is no handler, so the reply is not observed.
    /// </summary>
    private void SetExternalID(string type, string ID)
    {
        if (string.IsNullOrEmpty(DataCenter.Instance.player.playerName) ||
            string.IsNullOrEmpty(ID))
        {
            return;
        }

        Service.Call("RegisterExternal",
                     null,
                     new KeyValuePair<string, object>("external_type", type),
                     new KeyValuePair<string, object>("external_id", ID)
        );
    }

    public virtual void DeletePlayer(string playerName, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("Debug/Delete",
                     handler,
                     new KeyValuePair<string, object>("name", playerName)
        );
    }

    /// <summary>
    /// The body is empty, so no request is made for the news ID.
    /// </summary>
    public virtual void GetNewsGift(int newsID)
    {
    }

    #endregion

	#region Shop

    /// <summary>
    /// The shop endpoints go through CallGetMethod with a path and a query string. This call and
    /// GetShopVersion pass a null query.
    /// </summary>
    public virtual void GetShopVersion(Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.CallGetMethod("Shop/shopinfo", null, handler);
    }

    public virtual void GetShopCategoriesList(Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.CallGetMethod("Shop/CategoriesList", null, handler);
    }
    
	public virtual void GetBoosterInCategory(int categoryName, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
	{
        // Builds a query with fixed paging, for example
        // "APIKEY=<key>&category_id=5&page=1&size=60", so only the first 60 articles of the
        // category are requested.
        Service.CallGetMethod("Shop/ArticlesListByCategory", GetApiKeyField() + "&category_id=" + categoryName + "&page=" + 1 + "&size=" + 60, handler);
	}

    /// <summary>
    /// Appends one "&amp;ids[]=n" pair per ID after the API key. For [3, 7] the query becomes
    /// "APIKEY=&lt;key&gt;&amp;ids[]=3&amp;ids[]=7". An empty list sends only the key field.
    /// </summary>
    public virtual void GetArticleID(List<int> iList, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        string str = string.Empty;
        foreach (int i in iList)
        {
            str += "&ids[]=" + i;
        }
        Service.CallGetMethod("Shop/ArticlesListByIds", string.Empty + GetApiKeyField() + str, handler);
    }

    public virtual void GetBoosterInCategoryKey(string categoryName, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        // Works like GetBoosterInCategory but selects the category by its string key and asks for
        // up to 150 articles on page 1.
        Service.CallGetMethod("Shop/ArticlesListByCategoryKey", string.Empty + GetApiKeyField() + "&key=" + categoryName + "&page=" + 1 + "&size=" + 150, handler);
    }

    public virtual void MobileValidateOrder(string receipt, int orderID, string currency, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        // The receipt, order ID and currency go to the server together in a single request to the
        // validation command.
        Service.Call("Shop/MobileValidateOrder", handler,
                     new KeyValuePair<string, object>("receipt", receipt),
                     new KeyValuePair<string, object>("order_id", orderID),
                     new KeyValuePair<string, object>("currency", currency)
        );
    }
	
	public virtual void CreateOrder(string datas, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        // Sends the comma-separated article list as the "articleid" query value on the "buy" path.
        Service.CallGetMethod("buy", "articleid=" + datas.ToString(), handler);
    }
	
	/// <summary>
	/// Joins the item IDs with commas, with no trailing comma. For example [4, 9, 12] becomes
	/// "4,9,12" and is passed to CreateOrder. An empty list sends nothing, and the handler is never
	/// called.
	/// </summary>
	public virtual void Buy(List<int> items,Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
	{	
		if (items.Count > 0)
		{
			string datas = items[0].ToString();

			for (int i = 1; i < items.Count; i++)
            {
                datas += string.Format(",{0}",items[i].ToString());
            }
			CreateOrder(datas, handler);
		}
	}

    public virtual void BuyRetry(Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("Buyretry", handler);
    }

	#endregion

	#region TECHTREE

	public virtual void UnlockTechTree(string key,int count, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
	{
		// The grade is appended as text, so key "a" with count 2 gives the query
		// "tech_key=a&grade=2".
		Service.CallGetMethod("unlocktech", "tech_key=" + key + "&grade=" + count.ToString(), handler);
	}

    public virtual void GetTechTreeInfo(Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("gettechtreeinfo", handler);
    }

    public virtual void UnlockNewTechTree(int techid, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        // This call, RefreshNewTechInfo and RapidNewTechTree all send the numeric tech ID as
        // "tech_key", each to a different path.
        Service.CallGetMethod("upgradetech", "tech_key=" + techid, handler);
    }

    public virtual void RefreshNewTechInfo(int techid, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.CallGetMethod("refreshtechinfo", "tech_key=" + techid, handler);
    }

    public virtual void RapidNewTechTree(int techid, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.CallGetMethod("rapidupgradetech", "tech_key=" + techid, handler);
    }

    #endregion

    #region Debug

    public virtual void GetOrderRewards(int orderID,Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Service.Call("GetOrderRewards",
                     handler,
                     new KeyValuePair<string, object>("order_id", orderID)
        );
    }

	#endregion

	#region PrivateFunction

	/// <summary>
	/// Produces the leading query field used by the shop article lookups; the callers append their
	/// own '&amp;'-prefixed fields after it.
	/// </summary>
	private string GetApiKeyField()
	{
        return "APIKEY=" + m_apiKey;
	}

	/// <summary>
	/// Pads to two characters, so 7 gives "07" and 12 gives "12". Any value below 10, negatives
	/// included, gets the "0" prefix, so -3 gives "0-3".
	/// </summary>
	public static string GetstringFromNumber(int number)
	{
		if (number < 10)
		{
			return "0" + number;
		}
		return number.ToString();
	}

    public string ApiKey
    {
        get
        {
            return m_apiKey;
        }
        set
        {
            m_apiKey = value;
        }
    }

	/// <summary>
	/// Reads a single base-36 style digit. '7' parses directly to 7. A non-digit is taken as an
	/// offset from 'a' plus 10, so 'b' gives 11. Characters outside '0'-'9' and 'a'-'z' give values
	/// outside 0..35; for example 'A' gives -22.
	/// </summary>
	public static int GetNumberFromChar(char c)
	{
		int number;
        if (!int.TryParse(c.ToString(), out number))
		{
			number = c - 'a' + 10;
		}
		return number;
	}

	/// <summary>
	/// Appends the number followed by a space, so 3 adds "3 ". A value of 10 or more is logged as
	/// an error but is still appended in full.
	/// </summary>
	public static void AddNumberToString(ref string str, int number)
	{
		if (number >= 10)
		{
			Logger.LogError("error can't store number > 9");
		}
		str += number.ToString();
		str += " ";
	}

    /// <summary>
    /// Fetches HttpToTcp from GameKernel on first use and caches it. Every request method above
    /// goes through this property.
    /// </summary>
    private HttpToTcp Service
    {
        get
        {
            if (m_service == null)
            {
                m_service = GameKernel.Get<HttpToTcp>();
            }
            return m_service;
        }
    }

#endregion


}// End of NetworkWrapper
