/*
 * Tests of the online features against the PlayFab backend, which GameTest resets for each test.
 * Accounts are seeded by logging in with custom IDs, and the tests then advance frames while the
 * game logs in, fetches title data, downloads images and fills ranking popups. OnlineCase gives
 * the incremental test runner three cases to run. Dispose clears the low-end flag, the
 * notification flag and the title folder variable that some tests set.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.UUnit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One passing, one failing and one skipped case, which the runner reports as "1 passed, 1 failed,
/// 1 skipped" (928).
/// </summary>
public class OnlineCase : UUnitTestCase
{
    [UUnitTest] void Pass() { }
    [UUnitTest] void Fail() { throw new Exception(); }
    [UUnitTest] void Skip() { throw new UUnitSkipException(); }
}

public class OnlineTests : GameTest
{
    const string DebugScene = "Scenes/DebugRankingScene";
    /// <summary>
    /// The device's own ID, which the game logs in with; seeding or logging in with it reaches the
    /// game's own account.
    /// </summary>
    static string Dev => DeviceIdentifier.generateDeviceUniqueIdentifier(false);
    /// <summary>
    /// Joins position, name and score, for example "1Rival50".
    /// </summary>
    static string Row(string n) => TextOf(n + "Position") + TextOf(n + "Name") + TextOf(n + "Score");
    static string Pair() => Row("FirstEntry") + "|" + Row("SecondEntry");
    /// <summary>
    /// The error callback throws, so a failed login fails the test. With create false, the login
    /// only succeeds for an account that already exists.
    /// </summary>
    static void Login(string id, bool create = true) => PlayFabClientAPI.LoginWithCustomID(new LoginWithCustomIDRequest { CustomId = id, CreateAccount = create }, null, e => throw new Exception());

    /// <summary>
    /// Uses the scene's CustomRankingManager, so the start scenes must be loaded before seeding.
    /// </summary>
    static void Seed(string id, string name, int score)
    {
        Login(id);
        Find<CustomRankingManager>().SetPlayerDisplayName(name, null, null);
        Find<CustomRankingManager>().ReportScore(score);
    }

    public override void Dispose()
    {
        QualityManager.isLowendDevice = false;
        GTMParameters.EnableNotifications = true;
        Environment.SetEnvironmentVariable("PLAYFAB_TITLE_DIR", null);
        base.Dispose();
    }

    [Fact]
    public void StartupLogsInStoresDataAndShowsAds()
    {
        Start();
        EngineHost.Frames(89);
        // Not logged in by frame 89; the next 6 frames log in, fetch the title data and download
        // both images.
        Assert.False(PlayFabClientAPI.IsClientLoggedIn());
        string o = Output(() => EngineHost.Frames(6));
        Login(Dev, false);
        Assert.Contains("Game 1", PlayerPrefsAdapter.GamesInfoJSON);
        Assert.Contains("Come back", Find<PlayFabManager>().notificationJSONString);
        // The property reads null right after the flag is cleared, with no frame passing in
        // between.
        GTMParameters.EnableNotifications = false; Assert.Null(Find<PlayFabManager>().notificationJSONString);
        Assert.Matches("(?s)images/game1.png.*images/game2.png", o);
        // Both downloaded images end up on active RawImages.
        Assert.Equal(2, Find<CustomAdsManager>().GetComponentsInChildren<RawImage>(false).Count(b => b.texture != null));
    }

    [Theory, InlineData(false), InlineData(true)]
    public void SameVersionOrLowEndDownloadsNothing(bool low)
    {
        QualityManager.isLowendDevice = low; Start();
        PlayerPrefsAdapter.PlayFabContentVersion = "1";
        EngineHost.Frames(95);
        // The version is recorded as "1" unless the device is low-end, yet no file is downloaded
        // in either case.
        Assert.Equal(low ? "" : "1", PlayerPrefsAdapter.PlayFabVersion);
        Assert.Empty(Directory.GetFiles(Application.persistentDataPath));
    }

    [Fact]
    public void FailedDownloadIsLoggedAndNextGoesOn()
    {
        // dataPath ends in "data", so this gives a sibling folder "datat/" inside the test's own
        // folder, which Dispose deletes.
        string dir = dataPath + "t/", img = dir + "Content/images/";
        Directory.CreateDirectory(img);
        foreach (string f in new[] { "TitleData.json", "Content/images/game1.png", "Content/images/game2.png" }) File.Copy(AppContext.BaseDirectory + "PlayFabTitle/" + f, dir + f);
        Environment.SetEnvironmentVariable("PLAYFAB_TITLE_DIR", dir);
        Start();
        EngineHost.Frames(92);
        // listed at login; now unreadable
        File.Delete(img + "game1.png"); File.CreateSymbolicLink(img + "game1.png", dir + "none");
        Assert.Contains("Warning:", Output(() => EngineHost.Frames(5)));
        Assert.True(File.Exists(dataPath + "/game2.png"));
    }

    [Fact]
    public void PopupShowsPlayerAboveOnlyWhenRivalBeaten()
    {
        Start();
        // Rival has 50 and the device's player, Max, has 30.
        Seed("r", "Rival", 50); Seed(Dev, "Max", 30);
        EngineHost.Frames(92);
        EngineHost.PressKey(KeyCode.Space); EngineHost.Frames(60);
        Assert.Equal("1Rival50|2Max30", Pair());
        Singleton<ScoreCounter>.Instance.CurrentScore = 50; GameplayManager.OnPlayerCrash();
        // A crash at 50 only ties the rival, so the board is unchanged.
        Assert.Equal("1Rival50|2Max30", Pair());
        Singleton<ScoreCounter>.Instance.CurrentScore = 60;
        Find<MiniRankingManager>().SetLeaderboard(Named("FirstEntry").GetComponent<RankingEntryItem>(), Named("SecondEntry").GetComponent<RankingEntryItem>(), true);
        // Passing true updates Max's shown score to 60 but keeps the order; the crash then
        // reorders the two entries (858).
        Assert.Equal("1Rival50|2Max60", Pair());
        GameplayManager.OnPlayerCrash();
        Assert.Equal("1Max60|2Rival50", Pair());
    }

    [Fact]
    public void LeaderboardNeedsBothEntriesAndEndlessMode()
    {
        Start();
        var mini = Find<MiniRankingManager>();
        Assert.False(mini.CanShowLeaderboard());
        EngineHost.Frames(92);
        Assert.NotNull(Find<CustomRankingManager>().GetMyLeaderboardEntry());
        // The player's own entry exists after login, but without a rival the board still cannot be
        // shown.
        Assert.False(mini.CanShowLeaderboard());
        Seed("r", "Rival", 50); Seed(Dev, "Max", 70);
        Find<PlayFabManager>().LoginToPlayFab();
        Find<RankingPopup>().ShowOnBeginning();
        Assert.Equal("1Max70|2Rival50", Pair());
        GameplayManager.CurrentGameMode = new GameMode();
        // Setting a game mode other than endless blocks the board again.
        Assert.False(mini.CanShowLeaderboard());
    }

    [Fact]
    public void DebugScreenSetsNameScoreAndRefillsOnLogin()
    {
        Start();
        Load(DebugScene); var d = Find<DebugCustomRankingManager>();
        EngineHost.Frames(92);
        // With the name field still empty, setting the name logs an error.
        Assert.Contains("display name error", Output(d.SetPlayerDisplayName));
        Named("NameInput").GetComponent<InputField>().text = "Bob"; Named("ScoreInput").GetComponent<InputField>().text = "77";
        d.SetPlayerDisplayName(); d.ReportDebugRecord();
        EngineHost.Frames(31);
        d.RefreshRankings();
        // Positions are zero-based: Bob with 77 first, then one other five-letter name with its
        // score.
        Assert.Matches(@"^0\. Bob - 77\n1\. [A-Za-z]{5} - \d+\n$", TextOf("RankingText"));
    }

    [Fact]
    public void BoardTextBlankWhenEmptyOrMissing()
    {
        Load(DebugScene);
        var d = Find<DebugCustomRankingManager>();
        Text t = Named("RankingText").GetComponent<Text>();
        Login("x");
        // An empty board logs EmptyLeaderboard and blanks the text.
        t.text = "old"; Assert.Contains("EmptyLeaderboard", Output(d.RefreshRankings));
        Assert.Equal("", t.text);
        t.text = "old"; var m = d.GetType().GetMethod("OnGetLeaderboardCallback", BindingFlags.NonPublic | BindingFlags.Instance);
        // A fresh result object with no entries, passed to the private callback, logs
        // NoLeaderboardFound and also blanks the text.
        Assert.Contains("NoLeaderboardFound", Output(() => m.Invoke(d, new[] { new GetLeaderboardResult() })));
        Assert.Equal("", t.text);
    }

    [Fact]
    public void ErrorLogSendsEventAndErrorLine()
    {
        // The event line comes first, then Debug.LogError's "Error: " line.
        Assert.Equal("Error event: boom\nError: boom\n", Output(() => CrimsonError.LogError("boom")));
    }

    [Fact]
    public void ShareResultReachesOnlyLastCallback()
    {
        Start();
        var l = Find<AN_PlusShareListener>();
        string r = "";
        l.AttachBuilderCallback(x => r += "old"); l.AttachBuilderCallback(x => r += x.IsSucceeded);
        l.SendMessage("OnPlusShareCallback", "true"); l.SendMessage("OnPlusShareCallback", "false");
        // Only the last attached callback runs, and it stays attached, so both messages reach it
        // as True then False.
        Assert.Equal("TrueFalse", r);
    }

    [Fact]
    public void TestRunnerRunsOneAFrameLogsSummaryAndLeaves()
    {
        Load(DebugScene);
        Assert.DoesNotContain("tests:", Output(() => EngineHost.Frames(2)));
        // One test runs per frame: there is no summary after two frames, and the third frame logs
        // it and removes the runner.
        Assert.Contains("3 tests: 1 passed, 1 failed, 1 skipped", Output(() => EngineHost.Frame()));
        Assert.Null(Find<UnityIncrementalTestRunner>());
    }
}
