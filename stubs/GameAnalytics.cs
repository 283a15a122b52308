// Stand-in for the GameAnalytics SDK (analytics service): prints and keeps every event.
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
    public static readonly List<string> Log = new List<string>();

    public static class API
    {
        public static class Design
        {
            public static void NewEvent(string eventName)
            {
                Record("design " + eventName);
            }
        }

        public static class Business
        {
            public static void NewEvent(string eventName, string currency, int amount)
            {
                Record("business " + eventName + " " + amount + " " + currency);
            }
        }

        public static class Error
        {
            public static void NewEvent(GA_Error.SeverityType severity, string message)
            {
                Record("error " + severity + " " + message);
            }
        }
    }

    /// <summary>
    /// Events only reach Log and the console in this stub; the GameAnalytics SDK sends them to its
    /// servers.
    /// </summary>
    static void Record(string entry)
    {
        Log.Add(entry);
        Debug.Log("GA: " + entry);
    }
}

public static class GA_Error
{
    public enum SeverityType
    {
        error
    }
}
