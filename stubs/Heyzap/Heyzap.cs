// Stand-in for the Heyzap ads SDK (every fetch finds an ad, a start fetches nothing yet, nothing is shown); not the game's code.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public static void Start(string publisherId, int options)
        {
            HZInterstitialAd.available = HZIncentivizedAd.available = false;
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("Heyzap: mediation test suite");
        }
    }

    public class HZFullscreenAd<T>
    {
        public delegate void AdDisplayListener(string state, string tag);
        static AdDisplayListener listener;
        internal static bool available;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void Fetch()
        {
            available = true;
            listener?.Invoke("available", "default");
        }

        public static bool IsAvailable()
        {
            return available;
        }

        public static void Show()
        {
            var states = !available ? new[] { "failed" } : typeof(T) == typeof(HZIncentivizedAd)
                ? new[] { "show", "incentivized_result_complete", "hide" } : new[] { "show", "hide" };
            available = false;
            foreach (var state in states)
            {
                listener?.Invoke(state, "default");
            }
        }
    }

    public class HZInterstitialAd : HZFullscreenAd<HZInterstitialAd>
    {
    }

    public class HZIncentivizedAd : HZFullscreenAd<HZIncentivizedAd>
    {
    }

    public class HZBannerShowOptions
    {
        public string Position;
    }

    public static class HZBannerAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener displayListener)
        {
            listener = displayListener;
        }

        public static void ShowWithOptions(HZBannerShowOptions options)
        {
            listener?.Invoke("loaded", "default");
        }

        public static void Hide()
        {
            Debug.Log("Heyzap: banner hidden");
        }
    }
}
