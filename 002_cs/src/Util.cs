using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Small helpers: memory release and the success tests of the network replies.
/// </summary>
public static class Util
{
    public static void ClearMemory()
    {
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// Success of a call to the HTTP (PHP) service.
    /// </summary>
    public static bool IsNetworkPHPSuccess(HttpServiceJSONCall.ConnectionState state)
    {
        return state.Status == HttpServiceJSONCall.ConnectionStateStatus.Success;
    }

    /// <summary>
    /// Success of a reply of the game servers.
    /// </summary>
    public static bool IsNetworkSuccess(cs.EnmStatusCode result)
    {
        return result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC;
    }

    /// <summary>
    /// SHA-1 of the UTF-8 bytes of str, as lower-case hex.
    /// </summary>
    public static string GetSHA1HashOfString(string str)
    {
        byte[] hash;
        using (SHA1 sha1 = SHA1.Create())
        {
            hash = sha1.ComputeHash(Encoding.UTF8.GetBytes(str));
        }
        StringBuilder sb = new StringBuilder(hash.Length * 2);
        foreach (byte b in hash)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }
}
