/*
 * Test screen for the payment component. InitIAP wires the debug callback to a text field and
 * passes account, player and build settings from DataCenter into Init, and TestBuy requests the
 * product typed in the input field.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaymentTest : MonoBehaviour
{
    public Text outputText;
    public InputField identifierInput;

    public void GoBackToSplash()
    {
        Application.LoadLevel("Splash");
    }

    public void InitIAP()
    {
        // Replaces any debug callback set elsewhere, so relayed debug messages now go to
        // outputText.
        PaymentController.Instance.AddDebugOutputHandler(OutputMessage);

        string appId = DataCenter.Instance.version.appId;
        string appKey = DataCenter.Instance.version.appKey;
        string authId =  DataCenter.Instance.version.authId;
        string authToken = DataCenter.Instance.version.authToken;
        string version = DataCenter.Instance.version.version;
        string merchant = DataCenter.Instance.version.channel;
        string userId = DataCenter.Instance.account.strUID;
        string rId = DataCenter.Instance.player.playerID.ToString();
        string server = "1";

        PaymentController.Instance.Init(appId, appKey, authId, authToken, version, merchant, userId, rId, server);
    }

    public void TestBuy()
    {
		string productIdentifier = identifierInput.text;

		// A null or empty input falls back to a fixed test identifier.
		if (string.IsNullOrEmpty (productIdentifier)) {
			productIdentifier = "com.product.test";
		}

        PaymentController.Instance.BuyProduct(productIdentifier);
    }

    void OutputMessage(string message)
    {
        outputText.text = message;
    }
}
