/*
 * Holds a player's name, ID and version, plus one static flag shared by every instance.
 */
using UnityEngine;

public class ButtonRevenge : MonoBehaviour
{        
    public string PlayerName;

    public int PlayerID;

    public string PlayerVersion;

    public static bool LockRevengeStarted;

    public void ClickRevenge()
    {        
    }
}
