/*
 * Returns a per-install identifier kept in PlayerPrefs, storing a new 32-digit hex GUID when none
 * exists or when forceNew is set.
 */
using System;
using UnityEngine;

public static class DeviceIdentifier
{
    const string DEVICE_ID_KEY = "DeviceUniqueIdentifier";

    public static string generateDeviceUniqueIdentifier(bool forceNew)
    {
        if (forceNew || !PlayerPrefs.HasKey(DEVICE_ID_KEY))
        {
            PlayerPrefs.SetString(DEVICE_ID_KEY, Guid.NewGuid().ToString("N"));
        }
        return PlayerPrefs.GetString(DEVICE_ID_KEY);
    }
}
