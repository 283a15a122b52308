// Stand-in for the Android in-app billing plug-in (billing service): every purchase is answered unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
    public static readonly List<string> Log = new List<string>();

    public static readonly Queue<string> pending = new Queue<string>();
    public static bool payNext;

    // The answer comes on the next frame, as real billing is asynchronous.
    public static void purchaseProduct(string sku)
    {
        pending.Enqueue(sku);
        Record("purchase requested: " + sku);
        // Exactly one subscription, even after the host cleared the event.
        Engine.Frame -= Answer;
        Engine.Frame += Answer;
    }

    public static void consumeProduct(string sku)
    {
        Record("consume " + sku);
    }

    // Test hook: only the next answer is a paid purchase.
    public static void payNextPurchase()
    {
        payNext = true;
    }

    static void Answer()
    {
        for (int count = pending.Count; count > 0; count--)
        {
            string sku = pending.Dequeue();
            if (payNext)
            {
                payNext = false;
                Record("purchase paid: " + sku);
                GoogleIABManager.RaiseSucceeded(sku);
            }
            else
            {
                string message = "purchase of " + sku + " failed: no billing service, nothing was paid";
                Record(message);
                GoogleIABManager.RaiseFailed(message);
            }
        }
    }

    static void Record(string entry)
    {
        Log.Add(entry);
        Debug.Log("GoogleIAB: " + entry);
    }
}

public static class GoogleIABManager
{
    public static event Action<string> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;

    internal static void RaiseSucceeded(string sku)
    {
        Raise(purchaseSucceededEvent, sku);
    }

    internal static void RaiseFailed(string message)
    {
        Raise(purchaseFailedEvent, message);
    }

    // Each handler is game code: one that throws does not keep the others from the answer.
    static void Raise(Action<string> handlers, string argument)
    {
        if (handlers == null)
        {
            return;
        }
        foreach (Action<string> handler in handlers.GetInvocationList())
        {
            Engine.Guard(() => handler(argument));
        }
    }
}
