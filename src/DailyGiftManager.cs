/// <summary>
/// Holds one global daily-gift flag, off by default.
/// </summary>
public static class DailyGiftManager
{
    public static bool IsDailyGiftActive = false;
}
