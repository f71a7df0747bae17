/*
 * Stores a download URL, either set directly or read from the "url" field of the reply to
 * NetworkWrapper's bin download URL request, and opens it with Application.OpenURL on request.
 */
using UnityEngine;

public class VersionCheck
{
	private string m_downloadUrl;
	
	public VersionCheck()
	{
	}
	
	public void SetDownloadURL(string url)
	{
		m_downloadUrl = url;
	}

	public void InitVersionDownloadURL()
	{
		NetworkWrapper.Instance.GetBinDownloadURL(OnInitVersionDownloadURL);
	}
	
	private void OnInitVersionDownloadURL(HttpServiceJSONCall.ConnectionState connectionState, SimpleJSON.JSONNode jsonNode)
	{
		m_downloadUrl = jsonNode["url"];
	}
	
	public void JumpDownloadLink()
	{
		// Opens whichever URL was stored last; before either setter has run the field is null.
		Application.OpenURL(m_downloadUrl);	
	}
	
	private string GetGamePlatform()
	{
		string platform = "debugPlatform";
		return platform;
	}
}
