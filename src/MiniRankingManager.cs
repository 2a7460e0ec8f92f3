/*
 * Keeps a two-row mini ranking of the player and the next opponent from the daily leaderboard.
 * CreateLeaderboard copies both entries before a session, giving a fixed baseline. On a player
 * crash, the baseline and the run's score decide whether the ranking popup opens. SetLeaderboard
 * fills two row items, using the baseline and current record after a session or plain ordering
 * otherwise. The baseline stays null until CreateLeaderboard succeeds, and CanShowAfterSession
 * guards every after-session read of it.
 */
using PlayFab.ClientModels;
using UnityEngine;

public class MiniRankingManager : MonoBehaviour
{
    [SerializeField] Color normalColor;
    [SerializeField] Color highlightedColor;

    /// <summary>
    /// Baseline copies; remain null until CreateLeaderboard finds both entries available.
    /// </summary>
    PlayerLeaderboardEntry myLeaderboard;
    PlayerLeaderboardEntry opponentLeaderboard;

    public PlayerLeaderboardEntry MyLeaderboard { get
        {
            return myLeaderboard;
        } }

    public PlayerLeaderboardEntry OpponentLeaderboard { get
        {
            return opponentLeaderboard;
        } }

    void OnEnable()
    {
        GameplayManager.OnPlayerCrash += OnPlayerCrashAction;
    }

    void OnDisable()
    {
        GameplayManager.OnPlayerCrash -= OnPlayerCrashAction;
    }

    public bool CanShowLeaderboard()
    {
        // Requires both entries, loaded daily boards, and a null CurrentGameMode.
        return Singleton<PrefabReferences>.Instance.CustomRankingManager.GetMyLeaderboardEntry() != null &&
            Singleton<PrefabReferences>.Instance.CustomRankingManager.GetOpponentLeaderboardEntry() != null &&
            Singleton<PrefabReferences>.Instance.CustomRankingManager.AreLeaderboardsLoaded(CustomRankingManager.RankingType.Daily) &&
            GameplayManager.CurrentGameMode == null;
    }

    public bool CanShowAfterSession()
    {
        return MyLeaderboard != null && OpponentLeaderboard != null;
    }

    public void CreateLeaderboard()
    {
        if(CanShowLeaderboard())
        {
            // Copies keep the baseline fixed even if the manager's own entries change during the
            // session.
            this.myLeaderboard = CopyObject(Singleton<PrefabReferences>.Instance.CustomRankingManager.GetMyLeaderboardEntry());
            this.opponentLeaderboard = CopyObject(Singleton<PrefabReferences>.Instance.CustomRankingManager.GetOpponentLeaderboardEntry());
        }
    }

    void OnPlayerCrashAction()
    {
        if(CanShowAfterSession() && IsBeatedOpponent())
        {
            Singleton<PrefabReferences>.Instance.RankingPopup.ShowOnEnd();
        }
    }

    /// <summary>
    /// Shallow copy of only the four fields the ranking rows use.
    /// </summary>
    PlayerLeaderboardEntry CopyObject(PlayerLeaderboardEntry player)
    {
        return new PlayerLeaderboardEntry() {
            DisplayName = player.DisplayName,
            PlayFabId = player.PlayFabId,
            Position = player.Position,
            StatValue = player.StatValue };
    }

    void SetPlayerLeaderboardToItem(RankingEntryItem item, PlayerLeaderboardEntry player, Color color)
    {
        // Positions are zero-based, so adding 1 gives the displayed rank, e.g. Position 0 shows as
        // 1.
        item.SetValues(player.Position + 1, player.DisplayName, player.StatValue, color);
    }

    void SetPlayerLeaderboardToItem(RankingEntryItem item, int position, string name, int statValue, Color color)
    {
        item.SetValues(position + 1, name, statValue, color);
    }

    int GetCurrentRecord()
    {
        // Best of this run and the stored value, e.g. run 120 and stored 90 gives 120.
        return Mathf.Max(Singleton<ScoreCounter>.Instance.CurrentScore, MyLeaderboard.StatValue);
    }

    public bool IsBeatedOpponent()
    {
        // A lower Position is a better rank, so the player must sit below the opponent and now
        // exceed their value, e.g. me at 5, opponent at 4 with 100, record 120 gives true.
        return CanShowAfterSession() && GetCurrentRecord() > OpponentLeaderboard.StatValue && MyLeaderboard.Position > OpponentLeaderboard.Position;
    }

    public void SetLeaderboard(RankingEntryItem firstItem, RankingEntryItem SecondItem, bool afterSession, bool updatePosition = false)
    {
        if(CanShowLeaderboard())
        {
            if (afterSession)
            {
                //Create a mock to force the player appear over the opponent in this ranking case
                PlayerLeaderboardEntry myLeaderboardMock = CopyObject(this.MyLeaderboard);
                PlayerLeaderboardEntry opponentLeaderboardMock = CopyObject(this.OpponentLeaderboard);

                // Shows the current record rather than the stored value.
                myLeaderboardMock.StatValue = GetCurrentRecord();

                if (IsBeatedOpponent() && updatePosition)
                {
                    // Swaps the two ranks by one, e.g. me 5 becomes 4 and opponent 4 becomes 5.
                    myLeaderboardMock.Position -= 1;
                    opponentLeaderboardMock.Position += 1;
                }

                SetPlayerLeaderboardToItem(firstItem, opponentLeaderboardMock, normalColor);
                
                SetPlayerLeaderboardToItem(SecondItem, myLeaderboardMock, highlightedColor);
            }
            else
            {
                // A greater Position means a worse rank, so the opponent goes in the first row.
                if(MyLeaderboard.Position > OpponentLeaderboard.Position)//The player must appear below the opponent
                {
                    SetPlayerLeaderboardToItem(firstItem, OpponentLeaderboard, normalColor);
                    SetPlayerLeaderboardToItem(SecondItem, MyLeaderboard, highlightedColor);
                }
                else//The player must appear above the opponent
                {
                    SetPlayerLeaderboardToItem(firstItem, MyLeaderboard, highlightedColor);
                    SetPlayerLeaderboardToItem(SecondItem, OpponentLeaderboard, normalColor);
                }

            }
        }
    }



}
