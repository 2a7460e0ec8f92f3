public static class PlatformRecognition
{
    public static bool IsTV = false;
    public static bool IsAndroidTV = false;
}
