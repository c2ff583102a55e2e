/*
 * Calls the handler stored under an event name with one argument; an unknown name or a handler of
 * another signature is silently ignored.
 */
using System;
using System.Collections.Generic;

public static class Messenger
{
    private static Dictionary<string, Delegate> _eventTable = new Dictionary<string, Delegate>();

    public static void Broadcast<T>(string eventType, T arg1)
    {
        if (_eventTable.TryGetValue(eventType, out Delegate d) && d is Callback<T> callback)
        {
            callback(arg1);
        }
    }
}
