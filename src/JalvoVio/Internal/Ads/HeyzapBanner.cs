/*
 * Wraps the Heyzap banner API. InitSdk registers BannerEvents as the display listener, which
 * tracks whether a banner has loaded and tells the other components on this GameObject through
 * SendMessage("BannerLoaded").
 */
using UnityEngine;
using Heyzap;

namespace JalvoVio.Internal.Ads
{
    public class HeyzapBanner : MonoBehaviour
    {
        bool bannerLoaded = false;

        public void InitSdk()
        {
            HZBannerAd.SetDisplayListener(BannerEvents);
        }

        void BannerEvents(string adState, string adTag)
        {
            Debug.Log("HeyzapBanner: adState " + adState + "  adTag " + adTag);
            // Only "loaded" and "error" change bannerLoaded, so IsBannerLoaded reports whichever
            // of the two came last; other states are only logged.
            if (adState == "loaded")
            {
                bannerLoaded = true;
                SendMessage("BannerLoaded");
            }
            if (adState == "error")
            {
                bannerLoaded = false;
            }
            if (adState == "click")
            {
                // The user clicked on a mediated network's ad.
            }
        }

        public bool IsBannerLoaded()
        {
            return bannerLoaded;
        }

        public void ShowBannerAd()
        {
            HZBannerShowOptions showOptions = new HZBannerShowOptions();
            // Banners always appear at the top of the screen.
            showOptions.Position = "top";
            HZBannerAd.ShowWithOptions(showOptions);
        }

        public void HideBannerAd()
        {
            HZBannerAd.Hide();
        }

        public void RequestBanner()
        {
        }
    }
}
