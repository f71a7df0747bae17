/*
 * Shows the message passed to Init in its label.
 */
using UnityEngine;

public class ServerMaintenance : MonoBehaviour
{
    public UILabel Label;

    public void Init(string message)
    {
        Label.text = message;
    }
}
