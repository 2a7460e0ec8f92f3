/*
 * Implements IAdEvents with no ad network: it reports no ad as loaded, so AdAdapter's readiness
 * checks stay false, every show, hide and request call does nothing, and ApplicationQuitRequest
 * quits.
 */
using UnityEngine;

namespace JalvoVio.Internal.Ads
{
    public class AdDummyImplementation : MonoBehaviour, IAdEvents
    {
        public void InitSdk(string intersistialId, string bannerId) { }

        public bool IsFullScreenAdLoaded()
        {
            return false;
        }

        public bool IsBannerLoaded()
        {
            return false;
        }

        public void ShowFullscreenAd() { }

        public void ShowBannerAd() { }

        public void HideBannerAd() { }

        public void RequestInterstitial() { }

        public void RequestBanner() { }

        public void ApplicationQuitRequest()
        {
            Application.Quit();
        }
    }
}
