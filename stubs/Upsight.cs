// Stand-in for the Upsight plug-in (ad content service): prints and keeps each content request.
using System.Collections.Generic;
using UnityEngine;

public static class Upsight
{
    public static readonly List<string> Log = new List<string>();

    public static void sendContentRequest(string placementID, bool showsOverlayImmediately)
    {
        string entry = "content request " + placementID + (showsOverlayImmediately ? " (overlay at once)" : "");
        Log.Add(entry);
        Debug.Log("Upsight: " + entry);
    }
}
