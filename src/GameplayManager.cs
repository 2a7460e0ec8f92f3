/*
 * Shared static session state: the current mode and level, plus events that start as empty
 * delegates so they can be invoked without null checks.
 */
using System;

public static class GameplayManager
{
    // Null in the endless mode.
    public static GameMode CurrentGameMode;
    public static int CurrentLevel;

    public static Action OnSceneAfterGameLoaded = () => { };
    public static Action OnSessionStarted = () => { };
    public static Action OnSessionEnded = () => { };
    public static Action OnSessionEndedFromPause = () => { };
    public static Action OnContinueUsed = () => { };
    public static Action OnPlayerCrash = () => { };
}
