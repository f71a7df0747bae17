/*
 * Call writes its named arguments into a JSON object string by hand, while CallGetMethod passes a
 * query string instead. Both go through Send, which fills a CSPhpReq and hands it to the business
 * server connection with a per-request callback. Each request carries either Params or Query, with
 * the other left empty. OnResponse turns the reply status and body into a ConnectionState and a
 * parsed JSONNode for the caller's handler.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Framework;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The game's named HTTP-style calls ("boot", "verifycode", "buy", ...) carried over the business
/// server's TCP connection: CS_PHP_REQ (cmd 1) holds the call's name, its arguments as a JSON object
/// or its GET query, and the session device; the reply CS_PHP_RES (cmd 2) holds the JSON answer.
/// </summary>
public class HttpToTcp
{
    /// <summary>
    /// While set, calls go without the session device (for calls not tied to this device).
    /// </summary>
    public bool DisableSessionDevice { get; set; }

    public void Call(string api, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler, params KeyValuePair<string, object>[] args)
    {
        StringBuilder sb = new StringBuilder("{");
        // Builds {"key":value,...}; a comma goes before every pair but the first, so no arguments
        // give {}.
        for (int i = 0; i < args.Length; i++)
        {
            if (i > 0)
            {
                sb.Append(',');
            }
            AppendString(sb, args[i].Key);
            sb.Append(':');
            AppendValue(sb, args[i].Value);
        }
        sb.Append('}');
        Send(api, sb.ToString(), string.Empty, handler);
    }

    public void CallGetMethod(string api, string query, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        Send(api, string.Empty, query ?? string.Empty, handler);
    }

    private void Send(string api, string args, string query, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        cs.CSPhpReq req = new cs.CSPhpReq();
        req.Api = api;
        req.Params = args;
        req.Query = query;
        // The device id is read at send time, so toggling DisableSessionDevice affects only calls
        // sent afterwards.
        req.SessionDevice = DisableSessionDevice ? string.Empty : SystemInfo.deviceUniqueIdentifier;
        // The lambda captures handler, so each request's reply reaches its own caller.
        GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_PHP_REQ, req,
            (cmdId, seqId, result, recvMsg, sendMsg) => OnResponse(result, recvMsg, handler), api);
    }

    private void OnResponse(cs.EnmStatusCode result, byte[] recvMsg, Action<HttpServiceJSONCall.ConnectionState, JSONNode> handler)
    {
        HttpServiceJSONCall.ConnectionState state = new HttpServiceJSONCall.ConnectionState();
        state.StatusCode = (int)result;
        // Status starts as Error and becomes Success only when the server status is success and
        // the body parses to a non-null node; StatusCode always carries the raw server status.
        state.Status = HttpServiceJSONCall.ConnectionStateStatus.Error;
        JSONNode node = null;
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            cs.CSPhpRes res = Network.PackCodec.Deserialize<cs.CSPhpRes>(recvMsg);
            // A null or empty body leaves node null, so such a reply counts as an error even with
            // a success status.
            if (res != null && !string.IsNullOrEmpty(res.Body))
            {
                node = JSON.Parse(res.Body);
            }
            if (node != null)
            {
                state.Status = HttpServiceJSONCall.ConnectionStateStatus.Success;
            }
        }
        if (handler != null)
        {
            // The handler is called on failure too, with a null node, so callers must check
            // state.Status before using the node.
            handler(state, node);
        }
    }

    private static void AppendValue(StringBuilder sb, object value)
    {
        if (value == null)
        {
            sb.Append("null");
        }
        else if (value is JSONNode)
        {
            // A JSONNode is written through its own ToString, inserted as raw JSON rather than
            // quoted.
            sb.Append(value.ToString());
        }
        else if (value is bool)
        {
            sb.Append((bool)value ? "true" : "false");
        }
        else if (value is int || value is long || value is uint || value is float || value is double)
        {
            // Invariant culture keeps the decimal point a dot, so 1.5f gives 1.5 on any locale;
            // other numeric types such as short or decimal fall through to the quoted-string
            // branch below.
            sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
        }
        else
        {
            AppendString(sb, value.ToString());
        }
    }

    private static void AppendString(StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s)
        {
            if (c == '"' || c == '\\')
            {
                sb.Append('\\').Append(c);
            }
            else if (c < ' ')
            {
                sb.AppendFormat("\\u{0:x4}", (int)c);
            }
            else
            {
                sb.Append(c);
            }
        }
        sb.Append('"');
    }
}
