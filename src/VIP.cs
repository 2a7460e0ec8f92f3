using UnityEngine;

public static class VIP
{
    const string VIP_KEY = "VIPAccount";

    public static bool IsVIPAccount
    {
        get { return PlayerPrefs.GetInt(VIP_KEY, 0) == 1; }
    }

    public static void SetAccountAsVIP()
    {
        PlayerPrefs.SetInt(VIP_KEY, 1);
    }
}
