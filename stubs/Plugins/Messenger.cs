// Stand-in for the "Advanced C# Messenger" (Ilya Suzdalnitski's event messenger), not the library itself: named events
// without arguments. A broadcast calls, in order, every listener added under that name; Cleanup (run by the game's
// MessengerHelper after each level load) drops all listeners.
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate void Callback();

public static class Messenger
{
    static readonly Dictionary<string, Callback> eventTable = new Dictionary<string, Callback>();

    /// <summary>
    /// Puts the game's companion component MessengerHelper on host, once. It lives in the game's assembly, which this
    /// one cannot reference, so it is found by name among the loaded assemblies.
    /// </summary>
    public static void initMessenger(GameObject host)
    {
        foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
        {
            Type t = a.GetType("MessengerHelper");
            if (t == null) continue;
            if (host.GetComponent(t) == null) host.AddComponent(t);
            return;
        }
    }

    public static void Cleanup()
    {
        eventTable.Clear();
    }

    public static void AddListener(string eventType, Callback handler)
    {
        Callback d;
        eventTable.TryGetValue(eventType, out d);
        eventTable[eventType] = d + handler;
    }

    /// <summary>Calls the listeners of eventType; an event nobody listens to is dropped.</summary>
    public static void Broadcast(string eventType)
    {
        Callback d;
        if (eventTable.TryGetValue(eventType, out d) && d != null) d();
    }
}
