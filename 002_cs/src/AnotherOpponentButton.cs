/*
 * Button behaviour whose public click handler only logs an error at error level.
 */
using UnityEngine;

public class AnotherOpponentButton : MonoBehaviour
{

    public AnotherOpponentButton()
    {

    }
    public void OnClickNotified()
    {
        Logger.LogError("old function has been deleted!!! please check!!!!!", LogLevel.Error, "NONE");
    }
}
