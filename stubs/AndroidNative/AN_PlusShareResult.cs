// Stand-in for the Android Native plug-in's share result; not the game's code.
public class AN_PlusShareResult
{
    public AN_PlusShareResult(bool isSucceeded)
    {
        IsSucceeded = isSucceeded;
    }

    public bool IsSucceeded { get; }
}
