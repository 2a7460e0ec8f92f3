public static class QualityManager
{
    public static bool isLowendDevice = false;
}
