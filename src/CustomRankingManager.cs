/*
 * Keeps the player's own entry and one neighbour entry from the leaderboard named by
 * dailyLeaderboardName. On each login event it clears both, fetches the player's entry, then uses
 * its position to fetch the neighbour. AreLeaderboardsLoaded turns true only after both callbacks
 * have stored entries. It also reports scores and sets display names.
 */
using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class CustomRankingManager : MonoBehaviour
{
    public enum RankingType
    {
        Daily
    }

    [SerializeField] CustomRankingAdapter customRankingAdapter;

    const string dailyLeaderboardName = "Weekly Rankings";

    PlayerLeaderboardEntry myEntry;
    PlayerLeaderboardEntry opponentEntry;

    void OnEnable()
    {
        // Subscribing only while enabled means a login that happens while this is disabled starts
        // no load.
        PlayFabManager.OnPlayFabLoggedIn += LoadLeaderboards;
    }

    void OnDisable()
    {
        PlayFabManager.OnPlayFabLoggedIn -= LoadLeaderboards;
    }

    public void SetPlayerDisplayName(string name, Action onSuccess, Action<string> onError)
    {
        var request = new UpdateUserTitleDisplayNameRequest { DisplayName = name };
        PlayFabClientAPI.UpdateUserTitleDisplayName(request, result =>
        {
            if (onSuccess != null)
                onSuccess();
        }, error =>
        {
            Debug.LogWarning("PlayFab display name error: " + error.ErrorMessage);
            if (onError != null)
                onError(error.ErrorMessage);
        });
    }

    public void ReportScore(int score)
    {
        var request = new UpdatePlayerStatisticsRequest
        {
            Statistics = new List<StatisticUpdate> { new StatisticUpdate { StatisticName = dailyLeaderboardName, Value = score } }
        };
        PlayFabClientAPI.UpdatePlayerStatistics(request, result => { }, error => Debug.LogWarning("PlayFab score error: " + error.ErrorMessage));
    }

    public PlayerLeaderboardEntry GetMyLeaderboardEntry()
    {
        return myEntry;
    }

    public PlayerLeaderboardEntry GetOpponentLeaderboardEntry()
    {
        return opponentEntry;
    }

    /// <summary>
    /// The type argument is not read; only the two stored entries decide.
    /// </summary>
    public bool AreLeaderboardsLoaded(RankingType type)
    {
        return myEntry != null && opponentEntry != null;
    }

    void LoadLeaderboards()
    {
        // Clearing first keeps AreLeaderboardsLoaded false until both fresh entries arrive.
        myEntry = null;
        opponentEntry = null;
        customRankingAdapter.GetLeaderboardAroundPlayer(dailyLeaderboardName, 1, OnMyEntryLoaded);
    }

    void OnMyEntryLoaded(GetLeaderboardAroundPlayerResult result)
    {
        if (result.Leaderboard == null || result.Leaderboard.Count == 0)
            return;
        myEntry = result.Leaderboard[0];
        // Positions count from 0: position 5 fetches position 4, the entry just above, while
        // position 0 has nobody above and fetches position 1 instead.
        int start = myEntry.Position == 0 ? 1 : myEntry.Position - 1;
        customRankingAdapter.GetLeaderboard(dailyLeaderboardName, start, 1, OnOpponentLoaded);
    }

    void OnOpponentLoaded(GetLeaderboardResult result)
    {
        // An empty reply leaves opponentEntry null, so the boards stay unloaded.
        if (result.Leaderboard != null && result.Leaderboard.Count > 0)
            opponentEntry = result.Leaderboard[0];
    }
}
