// Stand-in for the TalkingData Game Analytics SDK: nothing is reported.
using System.Collections.Generic;

public enum AccountType
{
	ANONYMOUS = 0,
	REGISTERED = 1,
}

public static class TalkingDataGA
{
	/// <summary>
	/// These do nothing here; the TalkingData SDK starts a session and reports events.
	/// </summary>
	public static void OnStart(string appId, string channelId) { }
	public static void OnEnd() { }
	public static void OnEvent(string actionId, Dictionary<string, object> parameters = null) { }
}

public class TDGAAccount
{
	public string AccountId { get; private set; }
	public static TDGAAccount SetAccount(string accountId) { return new TDGAAccount { AccountId = accountId }; }
	public void SetAccountType(AccountType type) { }
	public void SetAccountName(string accountName) { }
	public void SetLevel(int level) { }
}

public static class TDGAMission
{
	public static void OnCompleted(string missionId) { }
}
