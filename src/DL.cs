/*
 * Forwards warning messages to Unity's debug log under a short name.
 */
using UnityEngine;

public static class DL
{
    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
    }
}
