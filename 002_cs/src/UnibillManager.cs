using System;
using System.IO;

using SimpleJSON;

using UnityEngine;

#region Class
/*
 * Keeps the purchase platform state and the currency used,
 * and performs account restoration in case of failure during the purchase 
 */
internal static class UniBillManager
{
    /// <summary>
    /// An internal and redondant variable to know when unibill is connected and ready to 
    /// retrieve the items informations from Play Store
    /// </summary>
    public static bool IsReady;

    /// <summary>
    /// One JSON array of pending purchases kept in persistent storage; restoration does nothing if
    /// the file is missing.
    /// </summary>
    private static readonly string PurchaseFilePath = Application.persistentDataPath + "/purchases.json";

    private static bool s_initialized; // Was the plugin setup ? 
    private static string s_isoCurrencyUsed = null;


    public static void Initialize()
    {
        if (s_initialized)
        {
            return;
        }
        // Runs only once until Reset, so IsReady is set back to false only on the first call.
        IsReady = false;

        s_initialized = true;
    }

    private static void Reset()
    {
        s_initialized = false;
    }

    public static string GetPackPrice (string packName)
    {
        var priceString = "No price found $";
        return priceString;
    }

    public static float GetPackPriceFloat(string packName)
    {       
        return -1;
    }

    public static string GetCurrency()
    {
        if (!String.IsNullOrEmpty(s_isoCurrencyUsed))
            return s_isoCurrencyUsed;
        else
            return "EUR";
    }

    public static void ForceCurrency(string currency)
    {
        s_isoCurrencyUsed = currency;
    }

    public static void RestorePurchases()
    {
        if (!File.Exists(PurchaseFilePath))
            return;

        Debug.Log("Trying to restore purchases...");

        var purchases = LoadPurchases();

        foreach(var purchase in purchases.Childs)
        {
            // AsInt turns a missing key into 0; every entry is re-sent for validation, and the
            // file is not changed here.
            int transactionId = purchase["transactionId"].AsInt;
            string currency = purchase["currency"].Value;
            string receipt = purchase["receipt"].Value;

            Debug.Log("Trying to restore transactionId=" + transactionId);

            // Important : transaction ID exists for consumable only unibill.BuyItem() calls. 
			NetworkWrapper.Instance.MobileValidateOrder(receipt, transactionId, currency, null);
        }        
    }

    private static JSONArray LoadPurchases()
    {
        string json = File.ReadAllText(PurchaseFilePath);
        JSONNode root = JSONNode.Parse(json);
        // A root that is not an array makes this return null, and the loop above then fails.
        return root.AsArray;
    }

}
#endregion
