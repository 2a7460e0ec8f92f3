/// <summary>
/// Game modes for GameMode; the level mode is the only value.
/// </summary>
public enum GameplayMode
{
    NormalLevels
}
