// Stand-in for the Tapjoy plug-in (offer-wall service): prints and keeps each call.
using System.Collections.Generic;
using UnityEngine;

public static class TapjoyPlugin
{
    public static readonly List<string> Log = new List<string>();

    public static void SetCallbackHandler(string handlerName)
    {
        Record("callback handler " + handlerName);
    }

    // The secret key is not printed.
    public static void RequestTapjoyConnect(string appId, string secretKey)
    {
        Record("connect " + appId);
    }

    static void Record(string entry)
    {
        Log.Add(entry);
        Debug.Log("Tapjoy: " + entry);
    }
}
