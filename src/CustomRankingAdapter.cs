/*
 * Wraps the PlayFab leaderboard calls: each method builds a request from its arguments and passes
 * the caller's callback for success. Failures only log a warning, and the callback then goes
 * uncalled by this code.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class CustomRankingAdapter : MonoBehaviour
{
    public void GetLeaderboard(string name, int start, int max, Action<GetLeaderboardResult> callback)
    {
        var request = new GetLeaderboardRequest { StatisticName = name, StartPosition = start, MaxResultsCount = max };
        PlayFabClientAPI.GetLeaderboard(request, callback, OnError);
    }

    public void GetLeaderboardAroundPlayer(string name, int max, Action<GetLeaderboardAroundPlayerResult> callback)
    {
        var request = new GetLeaderboardAroundPlayerRequest { StatisticName = name, MaxResultsCount = max };
        PlayFabClientAPI.GetLeaderboardAroundPlayer(request, callback, OnError);
    }

    void OnError(PlayFabError error)
    {
        Debug.LogWarning(string.Format("PlayFab ranking error: [{0}] {1}", error.Error, error.ErrorMessage));
    }
}
