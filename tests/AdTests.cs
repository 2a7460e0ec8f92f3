/*
 * Tests of the ad layer. Most tests load both start scenes and take the AdAdapter those scenes
 * create, then stand in for the ad SDK in one of two ways: they call SDK classes directly, or they
 * invoke the interstitial listener the game registered, reached by reflection in Sdk. Console
 * output is captured with Output and checked for the adapter's log lines, and EngineHost frames
 * let the adapter's delayed work run. Dispose puts back the banner flag, the banner CPM text and
 * the culture, which some tests change and which would otherwise carry into later tests.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using com.selbedor.ecommerce;
using Heyzap;
using JalvoVio;
using JalvoVio.Internal.Ads;
using RenbeTix;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    /// <summary>
    /// Read when each test object is built, before any test changes the value, so that Dispose can
    /// restore it.
    /// </summary>
    readonly string banner = GTMParameters.BannerCPM;
    readonly CultureInfo culture = CultureInfo.CurrentCulture;

    public override void Dispose()
    {
        GTMParameters.EnableBannerAds = true;
        GTMParameters.BannerCPM = banner;
        CultureInfo.CurrentCulture = culture;
        base.Dispose();
    }

    /// <summary>
    /// Both scenes must be loaded first, because the adapter only exists once they are.
    /// </summary>
    static AdAdapter Ads() { Start(); return Find<AdAdapter>(); }

    // What the SDK reports to the interstitial listener the game registered.
    static void Sdk(string state) { ((Delegate)typeof(HZInterstitialAd).BaseType.GetField("listener", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).DynamicInvoke(state, ""); }

    [Fact]
    public void BannerShowsOnceLoadedAndHides()
    {
        AdAdapter a = Ads();
        bool? v = null;
        a.OnBannerVisible += x => v = x;
        a.ShowBanner();
        Assert.True(a.BannerActive && v == true);
        a.HideBanner();
        Assert.False(a.BannerActive || v != false);
    }

    [Fact]
    public void BannerLoadedUnwantedIsHiddenAndNeedsFlagAndNoVIP()
    {
        AdAdapter a = Ads();
        // A banner that the SDK shows without the adapter having asked for one is hidden at once,
        // as the log line and the false BannerActive show.
        Assert.Contains("banner hidden", Output(() => HZBannerAd.ShowWithOptions(null)));
        Assert.False(a.BannerActive);
        GTMParameters.EnableBannerAds = false;
        a.ShowBanner();
        Assert.False(a.BannerActive);
        GTMParameters.EnableBannerAds = true;
        VIP.SetAccountAsVIP();
        a.ShowBanner();
        Assert.False(a.BannerActive);
    }

    [Fact]
    public void InterstitialShowsClosesAndRequestsNext()
    {
        AdAdapter a = Ads();
        // "0" lifts the wait after install that makes ShowInterstitial return false in the next
        // test.
        PlayerPrefs.SetString("_adsFreeTime", "0");
        int closed = 0;
        a.OnIntersistialClosed += () => closed++;
        a.RequestInterstitial();
        // The ad closes within this frame, but "Interstitial.Displayed" is not logged until a
        // later frame (355). By then a closed ad has already led to the next one being loaded.
        Assert.DoesNotContain("Displayed", Output(() => { Assert.True(a.ShowInterstitial()); EngineHost.Frame(); }));
        Assert.True(closed == 1 && a.InternalCascadeFullAdLoaded());
        Assert.Contains("Interstitial.Displayed", Output(() => EngineHost.Frame()));
        // Fails right after a show even though the next ad is already loaded.
        Assert.False(a.ShowInterstitial());
    }

    [Fact]
    public void InterstitialWaitsAfterInstallAndNeverForVIPUnlessShowAlways()
    {
        AdAdapter a = Ads();
        a.RequestInterstitial();
        // False because _adsFreeTime is unset, so the wait after install still applies; after it
        // is set, VIP blocks the show until m_showAlways overrides it.
        Assert.False(a.ShowInterstitial());
        PlayerPrefs.SetString("_adsFreeTime", "0");
        VIP.SetAccountAsVIP();
        Assert.False(a.ShowInterstitial());
        a.m_showAlways = true;
        Assert.True(a.ShowInterstitial());
        // A show stores its time in _adsShownTime as a nonzero number in a string.
        Assert.NotEqual(0, long.Parse(PlayerPrefs.GetString("_adsShownTime", "0")));
    }

    [Fact]
    public void InterstitialRetriesFailedFetchLogsClickAndClosesOnFailedShow()
    {
        AdAdapter a = Ads();
        int closed = 0;
        a.OnIntersistialClosed += () => closed++;
        Sdk("fetch_failed");
        Sdk("click");
        // The click is not logged within one frame, only by frame 1781, and the fetch that failed
        // is not yet retried at that point (383). It loads within the following 30 frames.
        Assert.DoesNotContain("Clicked", Output(() => EngineHost.Frame()));
        Assert.Contains("Interstitial.Clicked", Output(() => EngineHost.Frames(1780)));
        Assert.False(a.InternalCascadeFullAdLoaded());
        EngineHost.Frames(30);
        Assert.True(a.InternalCascadeFullAdLoaded());
        Sdk("failed");
        EngineHost.Frame();
        // A failed show still raises OnIntersistialClosed, once.
        Assert.Equal(1, closed);
    }

    [Fact]
    public void RewardOnlyWhenEarned()
    {
        AdAdapter a = Ads();
        bool? r = null;
        Assert.False(a.IsRewardAdsReady());
        a.ShowRewardAds("p", x => r = x);
        // With nothing loaded, the callback gets false at once instead of being held back.
        Assert.False(r);
        a.InternalCascadeRequestRewardAd();
        Assert.True(a.IsRewardAdsReady());
        a.ShowRewardAds("p", x => r = x);
        Assert.True(r);
        // One request gives one rewarded show; after it, the ad is no longer ready.
        Assert.False(a.IsRewardAdsReady());
    }

    [Fact]
    public void DummyLoadsAndShowsNothing()
    {
        // A bare object with the dummy implementation beside the adapter, with no scenes loaded.
        // Even with m_showAlways set, nothing loads or shows.
        GameObject go = new GameObject("Ads");
        go.AddComponent<AdDummyImplementation>();
        AdAdapter a = go.AddComponent<AdAdapter>();
        a.m_showAlways = true;
        a.RequestInterstitial();
        a.RequestBanner();
        Assert.Contains("Banner is not ready", Output(() => { a.ShowBanner(); Assert.False(a.ShowInterstitial()); EngineHost.Frames(2); }));
        Assert.False(a.BannerActive || a.InternalCascadeFullAdLoaded());
    }

    [Fact]
    public void TrackerAnswersCountryElseDefaultElseFallback()
    {
        // An unparsable banner list makes the banner answer fall back to the default country and
        // CPM_DEFAULT_VALUE (429).
        GTMParameters.BannerCPM = "garbage";
        Start();
        // Lowercase "de" is set, and one frame passes before the tracker is asked.
        PlayerPrefsAdapter.Country = "de";
        EngineHost.Frame();
        ECommerceTracker t = Find<ECommerceTracker>();
        Assert.Equal(2f, t.GetCPMCountryPair(CPMAdTypes.Video).CPM);
        CountryCPM b = t.GetCPMCountryPair(CPMAdTypes.Banner);
        Assert.Equal((UrlCountryChecker.DEFAULT_COUNTRY, ECommerceTracker.CPM_DEFAULT_VALUE), (b.Country, b.CPM));
        PlayerPrefsAdapter.Country = "FR";
        // After the country changes, the tracker answers for FR without any frame passing.
        Assert.Equal(0.3f, t.GetCPMCountryPair(CPMAdTypes.Fullscreen).CPM);
    }

    [Fact]
    public void ParserDropsBadPairsAndDefaultsEmptyText()
    {
        // On a device whose decimal separator is a comma.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // Under a comma-decimal culture, "us-1.5" still parses to US 1.5 and "DEFAULT-0.5" to 0.5.
        // "USA-2", "FR" with no value and "IT-x" are dropped.
        CountryCPM[] l = new CPMParser().ParseCountryCPMPairs("us-1.5;USA-2;FR;IT-x;DEFAULT-0.5").Cast<CountryCPM>().ToArray();
        Assert.Equal(new[] { "US", "DEFAULT" }, l.Select(c => c.Country));
        Assert.Equal(new[] { 1.5f, 0.5f }, l.Select(c => c.CPM));
        // Empty text gives exactly one pair, DEFAULT with CPM_DEFAULT_VALUE.
        CountryCPM d = (CountryCPM)Assert.Single(new CPMParser().ParseCountryCPMPairs(""));
        Assert.Equal(("DEFAULT", ECommerceTracker.CPM_DEFAULT_VALUE), (d.Country, d.CPM));
    }
}
