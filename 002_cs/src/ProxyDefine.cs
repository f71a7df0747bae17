/*
 * Calls into the current Android activity through Unity's Java interop. Each native helper looks
 * up the static currentActivity field of com.unity3d.player.UnityPlayer, calls one named Java
 * method on it, and logs the class, the activity and the result along the way. s_isProxyLogin
 * decides only by the channel string.
 */
using UnityEngine;

public class ProxyDefine 
{
	/// <summary>
	/// Read afresh on every access, so it follows any later change to DataCenter's channel; true
	/// only when that string equals "121".
	/// </summary>
	public  static bool  s_isProxyLogin
	{
		get{
			return DataCenter.Instance.version.channel.Equals("121");
		}
	}

	public static bool GetProxyLoginResult()
	{
		Logger.Log("================zennebex===========GetProxyLoginResult");
		Logger.Log("================zennebex===========GetProxyLoginResult=====XIAOMI");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		Logger.Log("================zennebex===========GetProxyLoginResult=====XIAOMI===jc="+jc);
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		Logger.Log("================zennebex===========GetProxyLoginResult=====XIAOMI===jo"+jo);
		// Whatever the Java GetLoginResult method returns is passed straight back, with no
		// caching.
		bool result = jo.Call<bool>("GetLoginResult");
		Logger.Log("================zennebex===========GetProxyLoginResult=====XIAOMI===result"+result);
		return result;
	}

	public static string GetPrefAccount()
	{
		Logger.Log("================zennebex===========GetPrefAccount");
		Logger.Log("================zennebex===========GetPrefAccount=====XIAOMI");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		Logger.Log("================zennebex===========GetPrefAccount=====XIAOMI===jc="+jc);
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		Logger.Log("================zennebex===========GetPrefAccount=====XIAOMI===jo"+jo);
		// The uid string comes unchanged from the activity's Java method; nothing here checks it
		// for null or empty.
		string uid = jo.Call<string>("GetXiaomiUid");
		Logger.Log("================zennebex===========GetPrefAccount=====XIAOMI===uid"+uid);
		return uid;
	}


	/// <summary>
	/// Always empty; unlike GetPrefAccount, it makes no native call.
	/// </summary>
	public static string GetAccountUid()
	{
		return string.Empty;
	}

	public static void QuitGame()
	{
		Logger.Log("================zennebex===========QuitGame");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		Logger.Log("================zennebex===========QuitGame=====XIAOMI===jc="+jc);
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		Logger.Log("================zennebex===========QuitGame=====XIAOMI===jo"+jo);
		// Nothing is returned, so any shutdown work happens on the Java side.
		jo.Call("QuitGame");
	}

}
