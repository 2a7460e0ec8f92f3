public static class Tutorial
{
    public static bool IsTutorial = false;
}
