public static class UrlCountryChecker
{
    public const string DEFAULT_COUNTRY = "DEFAULT";
}
