/*
 * Holds a single payment component that game code reaches through Instance. It takes store setup
 * and purchase requests, and relays string messages to at most one debug callback, one success
 * callback and one failure callback. Init and BuyProduct only write to the Unity log. Each
 * callback slot holds one delegate: adding a callback replaces the previous one and removing it
 * clears the slot. A message that arrives while its slot is empty is dropped.
 */
using UnityEngine;
using System;

public class PaymentController : MonoBehaviour
{
    private static PaymentController _instance;
    public static PaymentController Instance
    {
        get
        {
            // Looks for an existing component in the loaded scenes first, and builds a new
            // GameObject that is kept across scene loads only when none is found. A component
            // found in the scene is returned as is, without being marked to persist.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PaymentController)) as PaymentController;
                if (_instance == null)
                {
                    var go = new GameObject("PaymentController");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<PaymentController>();
                }
            }
            return _instance;
        }
    }

    public void Init(string appId, string appKey, string authId, string authToken, string version, string merchant, string userId, string rId, string server)
    {
        Debug.Log("Init IAP in unity");
        Debug.Log(appId + " " + version + " " + merchant + " " + userId + " " + rId + " " + server + " " + authId);
    }

    public void BuyProduct(string productIdentifier)
    {
        Debug.Log("Buy product in unity " + productIdentifier);
    }

    private Action<string> _debugOutputHandler;
    public void AddDebugOutputHandler(Action<string> handler)
    {
        _debugOutputHandler = handler;
    }
    public void RemoveDebugOutputHandler()
    {
        _debugOutputHandler = null;
    }
    void IAPMessage(string message)
    {
        if (_debugOutputHandler != null)
        {
            _debugOutputHandler(message);
        }
    }

    private Action<string> _iapSuccessHandler;
    public void AddSuccessHandler(Action<string> handler)
    {
        _iapSuccessHandler = handler;
    }
    public void RemoveSuccessHandler()
    {
        _iapSuccessHandler = null;
    }
    void IAPSuccess(string message)
    {
        if (_iapSuccessHandler != null)
        {
            _iapSuccessHandler(message);
        }
    }

    private Action<string> _iapFailHandler;
    public void AddFailHandler(Action<string> handler)
    {
        _iapFailHandler = handler;
    }
    public void RemoveFailHandler()
    {
        _iapFailHandler = null;
    }
    void IAPFail(string message)
    {
        if (_iapFailHandler != null)
        {
            _iapFailHandler(message);
        }
    }
}
