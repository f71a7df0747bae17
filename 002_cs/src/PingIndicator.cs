/*
 * Measures round-trip latency to the business server every five seconds and shows it as a signal
 * sprite and a coloured "ms" label. Update sends a ping carrying the client clock in milliseconds.
 * The response echoes that value back, and OnCheckPing subtracts it from the current clock.
 * Initialize must supply the sprite and label before the first response arrives.
 */
using UnityEngine;
using Framework;
using cs;
using Network;

public class PingIndicator : MonoBehaviour 
{
	UISprite m_sprite;
	UILabel m_label;
	float m_timer;
	const float INTERVAL = 5;

	public void Initialize(UISprite Sprite, UILabel label)
	{
		m_sprite = Sprite;
		m_label = label;
		m_label.color = new Color(0,255,0);
	}

	void Update ()
	{
		// Unscaled time keeps the pings going when the game's time scale changes.
		m_timer += Time.unscaledDeltaTime;
		if (m_timer >= INTERVAL)
		{			
			m_timer = 0;
			CSPingReq packet = new CSPingReq();
			packet.ClientTm = GetTimeInMilliSec();
			GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_PING_REQ, packet, OnCheckPing);
		}
	}

	void OnCheckPing(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
	{
		// A failed request leaves the display as it was.
		if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
		{
			CSPingRes res = PackCodec.Deserialize<CSPingRes>(RecvMsg);
			uint pingTimeInMilliSec = GetTimeInMilliSec() - res.ClientTm; 
			UpdateNetworkStatus(pingTimeInMilliSec);
		}
	}

	private uint GetTimeInMilliSec()
	{
		return (uint)(Time.realtimeSinceStartup * 1000); 
	}

	private void UpdateNetworkStatus(uint timeInMilliSec)
	{
		Color targetColor = Color.white;

		// There are three bands: up to 100 ms shows netcondition_3, 101 to 200 ms shows
		// netcondition_2, and above 200 ms shows netcondition_1. For example, 150 ms picks
		// netcondition_2.
		if (timeInMilliSec <= 100)
		{
			m_sprite.spriteName = "netcondition_3";
			targetColor = new Color(0,255,0);
		}
		else if (timeInMilliSec <= 200 && timeInMilliSec > 100)
		{
			m_sprite.spriteName = "netcondition_2";
			targetColor = new Color(255,228,0);
		}
		else if (timeInMilliSec > 200)
		{
			m_sprite.spriteName = "netcondition_1";
			targetColor = new Color(255,0,0);
		}

		m_label.text = timeInMilliSec + "ms";
		m_label.color = targetColor;
	}
}
