/*
 * Leaves the current screen for the payment test scene, first destroying the UI root and debug
 * panel if they are assigned.
 */
using UnityEngine;

public class PaymentTestEntry : MonoBehaviour
{
    public GameObject uiRoot;
    public GameObject debugPanel;

    public void LoadTestScene()
    {
        if (uiRoot != null)
        {
            Destroy(uiRoot);
        }

        if (debugPanel != null)
        {
            Destroy(debugPanel);
        }

        Application.LoadLevel("PaymentTest");
    }
}
