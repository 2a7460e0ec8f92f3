public enum WorldType
{
    NewYork,
    SinCity,
    Psychodelic
}
