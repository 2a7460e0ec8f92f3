using UnityEngine;

public static class PlayerPrefsAdapter
{
    public static string Country
    {
        get { return PlayerPrefs.GetString("Country", UrlCountryChecker.DEFAULT_COUNTRY); }
        set { PlayerPrefs.SetString("Country", value); }
    }

    public static string NotificationJSONString
    {
        get { return PlayerPrefs.GetString("NotificationJSONString", ""); }
        set { PlayerPrefs.SetString("NotificationJSONString", value); }
    }

    public static string GamesInfoJSON
    {
        get { return PlayerPrefs.GetString("GamesInfoJSON", ""); }
        set { PlayerPrefs.SetString("GamesInfoJSON", value); }
    }

    public static string PlayFabJsonString
    {
        get { return PlayerPrefs.GetString("PlayFabJosnString", ""); }
        set { PlayerPrefs.SetString("PlayFabJosnString", value); }
    }

    public static string PlayFabContentVersion
    {
        get { return PlayerPrefs.GetString("PlayFabContentVersion", ""); }
        set { PlayerPrefs.SetString("PlayFabContentVersion", value); }
    }

    public static string PlayFabVersion
    {
        get { return PlayerPrefs.GetString("PlayFabVersion", ""); }
        set { PlayerPrefs.SetString("PlayFabVersion", value); }
    }

    public static bool ForceVIPOffer
    {
        get { return PlayerPrefs.GetInt("ForceVIPOffer", 0) == 1; }
        set { PlayerPrefs.SetInt("ForceVIPOffer", value ? 1 : 0); }
    }

    public static bool WasRateMeClicked
    {
        get { return PlayerPrefs.GetInt("WasRateMeClicked", 0) == 1; }
        set { PlayerPrefs.SetInt("WasRateMeClicked", value ? 1 : 0); }
    }

    public static CarDefinitions.CarEnum SelectedCar
    {
        get { return (CarDefinitions.CarEnum)PlayerPrefs.GetInt("SelectedCar", 0); }
        set { PlayerPrefs.SetInt("SelectedCar", (int)value); }
    }

    public static CarDefinitions.CarEnum CarToSelectOnStoreEnter
    {
        get { return (CarDefinitions.CarEnum)PlayerPrefs.GetInt("CarToSelectOnStoreEnter", 0); }
        set { PlayerPrefs.SetInt("CarToSelectOnStoreEnter", (int)value); }
    }
}
