/*
 * A debug harness for a PlayFab leaderboard. Each PlayFab login event sets a random five-character
 * display name and reports a random score from 0 to 49. One second later it starts another login
 * with a fresh random string, so successful logins keep adding fake players. UI buttons set a
 * typed name, report a typed score, or fetch the first 100 entries of one board into a text field.
 * The login status label is rewritten every frame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

using PlayFab;
using PlayFab.ClientModels;

public class DebugCustomRankingManager : MonoBehaviour {

	[SerializeField] CustomRankingAdapter customRankingAdapter;
	[SerializeField] PlayFabManager playFabManager;
	[SerializeField] Text rankingText;    
    [SerializeField] InputField scoreInputField;
    [SerializeField] Text playfabStatusText;
    [SerializeField] InputField playerDisplayNameInputField;

    #region Private architecture
	CustomRankingManager customRankingManager;

	/// <summary>
	/// Board name passed to GetLeaderboard by RefreshRankings.
	/// </summary>
	string dailyLeaderboardName = "Weekly Rankings";
	#endregion

	void Awake()  
	{
		// Resolved in Awake so it is ready before any login callback or button uses it.
		this.customRankingManager = Singleton<PrefabReferences>.Instance.CustomRankingManager;
	}

    void OnEnable()
    {
        // Paired with the removal in OnDisable so a disabled instance stops reacting to logins and
        // isn't kept referenced by the static event.
        PlayFabManager.OnPlayFabLoggedIn += OnLoggedInAction;
    }

    void OnDisable()
    {
        PlayFabManager.OnPlayFabLoggedIn -= OnLoggedInAction;
    }

    // Update is called once per frame
    void Update () {
        this.playfabStatusText.text = "Logged: " + PlayFabClientAPI.IsClientLoggedIn();
	}

    void OnLoggedInAction()
    {
        ReportRandomPlayerAndReload();
    }

    void ReportRandomPlayerAndReload()
    {
        this.customRankingManager.SetPlayerDisplayName(CommonMethods.RandomString(5, false), null, null);

        // Range with int arguments excludes the upper bound, so scores are 0 to 49.
        this.customRankingManager.ReportScore(UnityEngine.Random.Range(0, 50));

        StartCoroutine(LogOutInSeconds(1));
    }

    /// <summary>
    /// After the delay it starts a new login rather than ending the session; if that login raises
    /// OnPlayFabLoggedIn, the report cycle runs again.
    /// </summary>
    IEnumerator LogOutInSeconds(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        playFabManager.Login(PlayFabSettings.TitleId, CommonMethods.RandomString(10, true));
    }

	void OnGetLeaderboardCallback(GetLeaderboardResult result)
	{
		// Cleared first so stale entries disappear even when the board turns out null or empty.
		this.rankingText.text = string.Empty;

		if (result.Leaderboard == null)
		{
			Debug.LogError("PlayFab. NoLeaderboardFound");
			return;
		}

		if (result.Leaderboard.Count == 0)
		{
			Debug.LogError("PlayFab. EmptyLeaderboard");
			return;
		}

		// Each row reads like "0. abcde - 42"; the loop stops at the first null entry.
		for (int i = 0; i < result.Leaderboard.Count; i++)
		{
			var currentPlayer = result.Leaderboard[i];
			if (currentPlayer != null)
            {
				this.rankingText.text += (currentPlayer.Position + ". " + currentPlayer.DisplayName + " - " + currentPlayer.StatValue + "\n");
			}
			else
				break;
		}
	}

	#region UI Button Methods
	public void SetPlayerDisplayName()
	{
		this.customRankingManager.SetPlayerDisplayName(this.playerDisplayNameInputField.text, null, null);
	}

	public void ReportDebugRecord()
	{
		// int.Parse throws on empty or non-numeric input.
		this.customRankingManager.ReportScore(int.Parse(this.scoreInputField.text));
	}

	public void RefreshRankings()
	{
		this.customRankingAdapter.GetLeaderboard(this.dailyLeaderboardName, 0, 100, OnGetLeaderboardCallback);
	}
	#endregion
}
