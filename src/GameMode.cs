/*
 * Writes per-level progress flags to PlayerPrefs under keys built from mode and level, for example
 * NormalLevels_Level3_Completed set to 1.
 */
using UnityEngine;

public class GameMode
{
    public GameplayMode Mode;

    public void SetAsCompleted(int level)
    {
        PlayerPrefs.SetInt(GetKey(level) + "_Completed", 1);
    }

    public void Unlock(int level)
    {
        PlayerPrefs.SetInt(GetKey(level) + "_Unlocked", 1);
    }

    string GetKey(int level)
    {
        return Mode + "_Level" + level;
    }
}
