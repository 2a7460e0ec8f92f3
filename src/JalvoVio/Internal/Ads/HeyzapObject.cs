/*
 * Implements IAdEvents on the Heyzap SDK for interstitials and passes banner calls to a
 * HeyzapBanner that it adds in InitSdk, so InitSdk must run before any banner method. The
 * interstitial display listener only sets volatile flags, and Update acts on them: it sends
 * AdsClosedCallback to this GameObject, retries failed fetches and logs transactions. In debug
 * builds it also opens the mediation test suite whenever a scene named GAMESCENE loads.
 */
using UnityEngine;
using System;
using Heyzap;
using UnityEngine.SceneManagement;
using SelbeDor;

namespace JalvoVio.Internal.Ads
{
    public class HeyzapObject : MonoBehaviour, IAdEvents
    {
        /// <summary>
        /// Set by HeyzapEventListener and cleared by Update; volatile, so the listener's writes are
        /// seen by the Update that reads them.
        /// </summary>
        volatile bool performClose = false;
        volatile bool performFetchFailed = false;
        volatile bool performClick = false;
        volatile bool performShow = false;

        HeyzapRewardAd rewardedObject;
        HeyzapBanner heyzapBanner;

        public void InitSdk(string intersistialId, string bannerId)
        {
            HeyzapAds.Start(intersistialId, 1);

            HZInterstitialAd.SetDisplayListener(HeyzapEventListener);
            heyzapBanner = gameObject.AddComponent<HeyzapBanner>();
            heyzapBanner.InitSdk();

            SceneManager.sceneLoaded += (scene, mode) =>
            {
                // ToUpper makes the scene-name match case-insensitive, e.g. gameScene matches.
                if (scene.name.ToUpper().Equals("GAMESCENE") && Debug.isDebugBuild)
                {
                    HeyzapAds.ShowMediationTestSuite();
                }
            };
        }

        void Update()
        {
            // Only one flag is handled per frame, in this order, and the rest wait for later
            // frames; a flag set twice before it is handled acts only once.
            if (performClose)
            {
                performClose = false;
                SendMessage("AdsClosedCallback");
            }
            else if (performFetchFailed)
            {
                // Retries in 60 seconds by invoking this component's own RequestInterstitial,
                // which fetches only if no ad is available by then.
                Invoke("RequestInterstitial", 60f);
                performFetchFailed = false;
            }
            else if (performClick)
            {
                Transaction.Interstitial.Clicked.LogEvent();
                performClick = false;
            }
            else if (performShow)
            {
                Transaction.Interstitial.Displayed.LogEvent();
                performShow = false;
            }
        }

        void HeyzapEventListener(string adState, string adTag)
        {
            Debug.Log("HAYZAP: adstate " + adState + " ;Tag " + adTag);
            if (adState.Equals("show"))
            {
                performShow = true;
                return;
            }
            if (adState.Equals("hide"))
            {
                performClose = true;
                return;
            }
            if (adState.Equals("click"))
            {
                performClick = true;
                return;
            }
            if (adState.Equals("failed"))
            {
                // A failed show is treated like a close, so AdAdapter still gets AdsClosedCallback
                // and requests the next interstitial.
                performClose = true;
                return;
            }
            if (adState.Equals("available"))
                return;
            if (adState.Equals("fetch_failed"))
            {
                performFetchFailed = true;
                return;
            }
            if (adState.Equals("audio_starting"))
                return;
            if (adState.Equals("audio_finished"))
                return;
        }

        public void ApplicationQuitRequest()
        {
            Application.Quit();
        }

        public bool IsFullScreenAdLoaded()
        {
            return HZInterstitialAd.IsAvailable();
        }

        public void ShowFullscreenAd()
        {
            HZInterstitialAd.Show();
        }

        public void RequestInterstitial()
        {
            if (!IsFullScreenAdLoaded())
            {
                HZInterstitialAd.Fetch();
            }
        }

        public bool IsBannerLoaded()
        {
            return heyzapBanner.IsBannerLoaded();
        }

        public void ShowBannerAd()
        {
            heyzapBanner.ShowBannerAd();
        }

        public void HideBannerAd()
        {
            heyzapBanner.HideBannerAd();
        }

        public void RequestBanner()
        {
            heyzapBanner.RequestBanner();
        }
    }
}
