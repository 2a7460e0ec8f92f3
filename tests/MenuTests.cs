/*
 * Tests of the start menu, the HUD and the level-complete screen. Each test loads scenes, advances
 * frames and presses keys through EngineHost, then checks the result through singletons,
 * PlayerPrefs, the save file, objects found by name and captured console output. The static
 * tutorial, daily gift and Android TV flags survive from one test to the next, so Dispose clears
 * them before the base cleanup.
 */
using System.IO;
using System.Linq;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.EngineHost;
using static Xunit.Assert;
using Car = CarDefinitions.CarEnum;
using GameState = GameManager.GameState;

public class MenuTests : GameTest
{
    /// <summary>
    /// Turns the game scene's HUD on; the HUD tests call it before looking for the world popup, the
    /// countdown or the speed text.
    /// </summary>
    static void Hud() { Singleton<PrefabReferences>.Instance.GameSceneManager.SetActiveHUD(true); }
    static PrefsDataFacade Prefs { get { return Singleton<PrefsDataFacade>.Instance; } }
    static GameState State { get { return Singleton<GameManager>.Instance.CurrentState; } }

    public override void Dispose()
    {
        // Theories set these flags to true; clearing them keeps later tests starting from false.
        Tutorial.IsTutorial = DailyGiftManager.IsDailyGiftActive = PlatformRecognition.IsAndroidTV = false;
        base.Dispose();
    }

    [Fact]
    public void StartLogsInAndStartsARunOnSpace()
    {
        Start();
        DoesNotContain("Error", Output(() =>
        {
            Frames(120);
            // Gathered including inactive groups, while the menu still exists, so they can still
            // be checked after the run starts.
            CanvasGroup[] menu = Find<StartGameSceneManager>().GetComponentsInChildren<CanvasGroup>(true);
            PressKey(KeyCode.Space);
            Frame();
            // The first Space locks the menu within one frame; the second Space, pressed a frame
            // later, starts the run.
            All(menu, g => False(g.interactable));
            Frame();
            PressKey(KeyCode.Space);
            Frames(16);
            NotNull(Find<ActualSpeedText>());
            Frames(30);
            All(menu, g => Equal(0, g.alpha));
        }));
        Equal(GameState.InGame, State);
        Null(Find<StartGameSceneManager>());
        // With no rival on the board, no ranking popup appears. The next test seeds a rival with
        // 50 and checks that an active gift or tutorial also keeps the popup away.
        Null(Find<RankingEntryItem>());
    }

    [Theory, InlineData(true, false), InlineData(false, true)]
    public void RankingPopupOnlyWhenShowable(bool gift, bool tutorial)
    {
        PlayFabClientAPI.LoginWithCustomID(new() { CustomId = "rival", CreateAccount = true }, null, null);
        PlayFabClientAPI.UpdatePlayerStatistics(new() { Statistics = new() { new() { StatisticName = "Weekly Rankings", Value = 50 } } }, null, null);
        DailyGiftManager.IsDailyGiftActive = gift;
        Tutorial.IsTutorial = tutorial;
        Start();
        Frames(120);
        Find<StartGameSceneManager>().StartButtonClick();
        Frames(40);
        Equal(GameState.InGame, State);
        Null(Find<RankingEntryItem>());
    }

    [Fact]
    public void MenuButtons()
    {
        Start();
        Frame();
        StartGameSceneManager m = Find<StartGameSceneManager>();
        string output = Output(() =>
        {
            m.RateMe();
            m.OnLeaderboardsButtonClick();
            m.OnLeaderboardsButtonClick();
            // Clearing authenticated makes the next achievements click sign in again. The expected
            // output shows this as a second "Social login: True" just before the achievements UI.
            Social.localUser.authenticated = false;
            m.OnAchievementsButtonClick();
            m.OnAchievementsButtonClick();
        });
        True(PlayerPrefsAdapter.WasRateMeClicked);
        StartsWith("OpenURL: com.apple.TVAppStore://", output);
        Contains("Social login: True\nSocial: leaderboard UI\nSocial login: True\nSocial: achievements UI", output);
        // Exactly one key object exists, named after the selected car; after Taxi is bought and
        // selected, OnPurchased swaps it to TaxiKey.
        Equal("SedanKey", Single(Object.FindObjectsOfType<key>()).name);
        Prefs.BuyCar(Car.Taxi);
        PlayerPrefsAdapter.SelectedCar = Car.Taxi;
        IAPManager.OnPurchased();
        Equal("TaxiKey", Single(Object.FindObjectsOfType<key>()).name);
        PlayerPrefsAdapter.SelectedCar = Car.Muscle;
        m.OnStoreButtonClick();
        PressKey(KeyCode.Space);
        Frames(20);
        // The car selected before the store button is remembered for the store to select on entry.
        Equal(Car.Muscle, PlayerPrefsAdapter.CarToSelectOnStoreEnter);
        True(Named("Store") && !Find<StartGameSceneManager>());
        // The store replaced the menu scene, so the menu is loaded again before its next button is
        // tried.
        Load("Scenes/StartGameScene");
        Find<StartGameSceneManager>().OnOptionsButtonClick();
        Frames(20);
        NotNull(Named("Options"));
        Load("Scenes/StartGameScene");
        Find<StartGameSceneManager>().OnVIPButtonClick();
        True(PlayerPrefsAdapter.ForceVIPOffer);
        Frames(20);
        True(Named("Offers") && !Find<StartGameSceneManager>());
        // None of the buttons started a run.
        NotEqual(GameState.InGame, State);
    }

    [Fact]
    public void LevelCompleteSavesAndGoesToOffers()
    {
        Load("Scenes/GameScene");
        ScoreCounter s = Singleton<ScoreCounter>.Instance;
        s.CurrentScore = 900;
        s.ContinueScore = 300;
        s.SessionCash = 40;
        Prefs.AddTotalCash(100);
        GameplayManager.CurrentLevel = 2;
        Prefs.SetRecord(1000, false);
        // The state is InGame before the scene loads; after Next it is InMenus (640).
        Singleton<GameManager>.Instance.SetGameState(GameState.InGame);
        Load("Scenes/LevelCompleteScene");
        Frame();
        // The product is 1 only when both keys are 1: level 2 is marked completed and level 3
        // unlocked.
        Equal(1, PlayerPrefs.GetInt("NormalLevels_Level2_Completed") * PlayerPrefs.GetInt("NormalLevels_Level3_Unlocked"));
        // The score of 900 is below the stored 1000, so the record stays.
        Equal(1000, Prefs.GetRecord());
        // 900 current minus 300 continue score gives 600 distance.
        Equal(600, PlayerPrefs.GetInt("TotalDistance"));
        // The path is joined with no separator, so the save file sits beside the data folder. It
        // holds cash 100 + 40 = 140, while TotalCash in prefs stays 100 (636).
        Contains("cash=140\n", File.ReadAllText(Application.persistentDataPath + "dataStuff.myData"));
        Equal(100, PlayerPrefs.GetInt("TotalCash"));
        Equal("# 900&   40", TextOf("Score") + TextOf("Coins"));
        Find<LevelCompleteSceneManager>().OnNextButtonClick();
        Frames(20);
        Equal(GameState.InMenus, State);
        True(Named("Offers") && !Find<LevelCompleteSceneManager>());
    }

    [Fact]
    public void LevelNameAndNumber()
    {
        GameplayManager.CurrentLevel = 4;
        Load("Scenes/LevelCompleteScene");
        Frame();
        // The zero-based CurrentLevel 4 is shown as level 5.
        Equal(" Level mode5", TextOf("GameName") + TextOf("LevelNumber"));
    }

    [Fact]
    public void WorldPopupShowsCurrentWorldOnce()
    {
        PlayerSpeedManager.CurrentWorldLevel = 1;
        Start();
        Hud();
        WorldsPopupSelector w = Find<WorldsPopupSelector>();
        Image image = w.GetComponent<Image>();
        // Runs twice to show that reopening the popup gives the same result and adds no second
        // OnAnimationEnd handler (673).
        for (int run = 0; run < 2; run++)
        {
            w.gameObject.SetActive(true);
            Frame();
            Sprite sprite = image.sprite;
            Equal("SinCity", sprite.name);
            Equal(1, image.color.a);
            // The popup is still visible after 50 more frames and gone within the 12 after that.
            Frames(50);
            True(w.gameObject.activeSelf);
            Frames(12);
            False(w.gameObject.activeSelf);
            // Once hidden, the popup's sprite is released: the image loses it, and the reference
            // kept from before also compares equal to null.
            True(image.sprite == null && sprite == null);
            Single(w.GetComponentInChildren<BaseAnimation>(true).OnAnimationEnd.GetInvocationList());
        }
    }

    [Theory, InlineData(true, false), InlineData(false, true)]
    public void WorldPopupHiddenInTutorialOrWithGift(bool tutorial, bool gift)
    {
        Tutorial.IsTutorial = tutorial;
        DailyGiftManager.IsDailyGiftActive = gift;
        Start();
        Hud();
        Null(Find<WorldsPopupSelector>());
    }

    [Fact]
    public void CountdownShowsNumbersInUnscaledTime()
    {
        Start();
        Hud();
        // Scaled time is frozen, so the numbers can only advance on unscaled time.
        Time.timeScale = 0;
        Find<CountingDown>().Run();
        string shown = "";
        for (int i = 0; i < 4; i++)
        {
            Frames(i == 0 ? 1 : 30);
            shown += string.Concat(new[] { "Three", "Two", "One" }.Where(n => Named(n) != null)) + ",";
        }
        // One frame shows Three, 30 more show Two, 30 more show One, and after the last 30 nothing
        // is shown.
        Equal("Three,Two,One,,", shown);
    }

    [Fact]
    public void NumberKeysAnimateTheCarKey()
    {
        Start();
        Frame();
        Animator a = Find<key>().GetComponent<Animator>();
        string[] names = { "Button01", "Button02", "Button03", "Button04", "StartEngine" };
        for (int i = 0; i < 5; i++)
        {
            // Alpha1 to Alpha5 are consecutive enum values, so Alpha1 + i walks them. Each key
            // must set exactly its own Animator bool, the fifth being StartEngine.
            PressKey(KeyCode.Alpha1 + i);
            Frame();
            Equal(names[i], string.Concat(names.Where(a.GetBool)));
        }
    }

    [Theory, InlineData(false), InlineData(true)]
    public void WakeResetsSaveAndSwapsHintsOnTV(bool tv)
    {
        // Joined with no separator, as the game does.
        string save = Application.persistentDataPath + "dataStuff.myData";
        Prefs.SaveGameStateCloud();
        VIP.SetAccountAsVIP();
        True(File.Exists(save));
        PlatformRecognition.IsAndroidTV = tv;
        Start();
        // A save file and VIP status made before start are both gone after the start scenes load.
        False(File.Exists(save) || VIP.IsVIPAccount);
        Equal(tv, Named("RemoteHints") != null);
        Equal(!tv, Named("TouchHints") != null);
    }

    [Theory, InlineData(false), InlineData(true)]
    public void DebugMenuOnlyInDebugBuild(bool debug)
    {
        Debug.isDebugBuild = debug;
        Start();
        Frames(120);
        GameDebug d = Find<GameDebug>();
        Equal(debug, d != null);
        if (!debug) return;
        d.AddMoney();
        d.UnlockAllCars();
        d.BuyVIP();
        d.AddRecord();
        Equal(1000000, PlayerPrefs.GetInt("TotalCash"));
        All(System.Enum.GetValues<Car>(), c => True(Prefs.IsCarBought(c)));
        True(VIP.IsVIPAccount);
        Equal(20, Prefs.GetRecord());
        // The assertion sits in the callback, so it checks that AddRecord also reported the score
        // of 20 as the top entry.
        PlayFabClientAPI.GetLeaderboard(new() { StatisticName = "Weekly Rankings" }, r => Equal(20, r.Leaderboard[0].StatValue), null);
    }

    [Fact]
    public void SpeedOnScreen()
    {
        Start();
        Hud();
        Find<PlayerSpeedManager>().Speed = 42.5f;
        Frame();
        // A speed of 42.5 is shown as "42.5".
        Equal("42.5", TextOf("SpeedText"));
    }
}
