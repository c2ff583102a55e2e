/*
 * Passes any message to Unity's console log through Debug.Log.
 */
using UnityEngine;

public static class Debugger
{
    public static void Print(object message)
    {
        Debug.Log(message);
    }
}
