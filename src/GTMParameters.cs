/// <summary>
/// Remote-config values with their defaults. Times are in seconds; a CPM list is
/// "COUNTRY-CPM" pairs split by ';'.
/// </summary>
public static class GTMParameters
{
    public static bool EnableBannerAds = true;
    public static bool EnableNotifications = true;
    public static float AdTimeAfterGameInstalled = 180;
    public static float AdTimeBetweenAds = 60;
    public static string VideoCPM = "US-1.5;DE-2;DEFAULT-0.5";
    public static string FullscreenCPM = "US-1;DE-1.2;DEFAULT-0.3";
    public static string BannerCPM = "US-0.2;DE-0.2;DEFAULT-0.05";
}
