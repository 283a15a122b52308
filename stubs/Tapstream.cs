// Stand-in for the Tapstream plug-in (install-attribution service): prints and keeps each tracker it creates.
using System.Collections.Generic;
using UnityEngine;

public static class Tapstream
{
    public static readonly List<string> Log = new List<string>();

    public class Config
    {
    }

    // The developer secret is not printed.
    public static void Create(string accountName, string developerSecret, Config config)
    {
        string entry = "create tracker for " + accountName;
        Log.Add(entry);
        Debug.Log("Tapstream: " + entry);
    }
}
