/*
 * Fronts the ad SDK components for the rest of the game. Awake adds HeyzapObject and
 * HeyzapRewardAd to this GameObject, finds them through the IAdEvents and IRewardAd interfaces and
 * initialises the SDK, so every other method assumes Awake has run. m_isBannerShallShown records
 * whether callers want a banner, while OnBannerVisible reports what is on screen and keeps
 * BannerActive in step. Interstitials are gated by two PlayerPrefs timestamps in UTC ticks: one
 * for the first launch and one for the last show. HeyzapObject and HeyzapBanner call back into
 * BannerLoaded and AdsClosedCallback by SendMessage.
 */
using UnityEngine;
using System;
using JalvoVio.Internal.Ads;

namespace JalvoVio
{
    public class AdAdapter : MonoBehaviour
    {
        #region Brief

        [SerializeField]
        string admobIntersistialId_Android;
        [SerializeField]
        string admobBannerId_Android;
        [SerializeField]
        string unityAdsId_Android;
        [SerializeField]
        string rewardMediationId_Android;
        [SerializeField]
        string heyzapId_Android;
        [SerializeField]
        string superSonic_Android;

        [SerializeField]
        string admobIntersistialId_Ios;
        [SerializeField]
        string admobBannerId_Ios;
        [SerializeField]
        string unityAdsId_Ios;
        [SerializeField]
        string rewardMediationId_Ios;
        [SerializeField]
        string heyzapId_Ios;
        [SerializeField]
        string superSonic_Ios;

        #endregion

        [HideInInspector]
        public bool m_showAlways = false;

        public bool BannerActive;

        bool m_isBannerShallShown = false;
        /// <summary>
        /// Starts as a no-op lambda, so invoking it needs no null check; Awake adds
        /// OnBannerVisibleAction to it.
        /// </summary>
        public System.Action<bool> OnBannerVisible = (a) => { };

        public System.Action OnIntersistialClosed = () => { };

        public bool SupportFullScreen { get { return !VIP.IsVIPAccount; } }
        public bool SupportBanner { get { return !VIP.IsVIPAccount && GTMParameters.EnableBannerAds; } }

        string rewardAdsId;

        IAdEvents m_adsInterface;
        IRewardAd m_rewardAds;

        void Awake()
        {
            OnBannerVisible += OnBannerVisibleAction;

            // The first Awake without the key stores the current UTC ticks and later runs keep
            // that value, so the post-install delay in IsTimeAllowShowFullAds counts from the
            // first launch.
            if (!PlayerPrefs.HasKey("_adsFreeTime"))
            {
                PlayerPrefs.SetString("_adsFreeTime", DateTime.UtcNow.Ticks.ToString());
            }
            
            string id = heyzapId_Android;
            string bannerId = admobBannerId_Android;
            rewardAdsId = null;
            gameObject.AddComponent<HeyzapObject>();
            gameObject.AddComponent<HeyzapRewardAd>();

            m_adsInterface = GetComponent(typeof(IAdEvents)) as IAdEvents;
            m_adsInterface.InitSdk(id, bannerId);

            m_rewardAds = GetComponent(typeof(IRewardAd)) as IRewardAd;
        }

        public void ShowBanner()
        {
            if (SupportBanner)
            {
                m_isBannerShallShown = true;
                // HeyzapObject.InitSdk adds a HeyzapBanner to this GameObject, so after Awake this
                // test passes even with no banner loaded, and ShowBannerAd is still called.
                // OnBannerVisible(true) fires here only for a banner that is already loaded;
                // otherwise BannerLoaded reports it when loading completes.
                if (m_adsInterface.IsBannerLoaded() || GetComponent<HeyzapBanner>() != null)
                {
                    if (m_adsInterface.IsBannerLoaded() && OnBannerVisible != null)
                    {
                        OnBannerVisible(true);
                    }
                    m_adsInterface.ShowBannerAd();
                }
                else
                {
                    print("Banner is not ready yet.");
                }
            }
        }

        public bool IsRewardAdsReady()
        {
            return m_rewardAds != null && m_rewardAds.IsReady;
        }

        public void HideBanner()
        {
            if (m_adsInterface != null)
            {
                m_isBannerShallShown = false;
                if (m_adsInterface.IsBannerLoaded() || GetComponent<HeyzapBanner>() != null)
                {
                    m_adsInterface.HideBannerAd();
                }
                OnBannerVisible(false);
            }
        }

        public void ShowRewardAds(string placement, System.Action<bool> onFinishCallback)
        {
            m_rewardAds.ShowRewardAd(placement, onFinishCallback);
        }

        public void RequestInterstitial()
        {
            if (!m_adsInterface.IsFullScreenAdLoaded())
            {
                m_adsInterface.RequestInterstitial();
            }
        }

        public void RequestBanner()
        {
            if (SupportBanner && !m_adsInterface.IsBannerLoaded())
            {
                m_adsInterface.RequestBanner();
            }
        }

        bool IsTimeAllowShowFullAds()
        {
            // Missing keys parse as 0, so the elapsed time counts from tick zero and that check
            // passes. Example: with AdTimeBetweenAds at 60 and the last show 90 seconds ago, 90 >
            // 60 allows the ad. m_showAlways bypasses both delays and SupportFullScreen.
            long adsFreeTime = long.Parse(PlayerPrefs.GetString("_adsFreeTime", "0"));
            long adsShownTime = long.Parse(PlayerPrefs.GetString("_adsShownTime", "0"));
            TimeSpan adsFreeTimeElapsed = new TimeSpan(DateTime.UtcNow.Ticks - adsFreeTime);
            TimeSpan adsShownTimeElapsed = new TimeSpan(DateTime.UtcNow.Ticks - adsShownTime);

            bool freeForFirstGameTime = adsFreeTimeElapsed.TotalSeconds > GTMParameters.AdTimeAfterGameInstalled;
            bool freeForAdsTime = adsShownTimeElapsed.TotalSeconds > GTMParameters.AdTimeBetweenAds;
            return ((SupportFullScreen && freeForFirstGameTime && freeForAdsTime) || m_showAlways);
        }

        public bool IsFullAdsReady()
        {
            return IsTimeAllowShowFullAds() && m_adsInterface != null
                && m_adsInterface.IsFullScreenAdLoaded();
        }

        public void InternalCascadeRequestRewardAd()
        {
            m_rewardAds.InitializeAndRequest(rewardAdsId);
        }

        public bool InternalCascadeFullAdLoaded()
        {
            return m_adsInterface.IsFullScreenAdLoaded();
        }

        public bool ShowInterstitial()
        {
            if (IsFullAdsReady())
            {
                // The timestamp is stored before showing, so the AdTimeBetweenAds gap counts from
                // this call.
                PlayerPrefs.SetString("_adsShownTime", DateTime.UtcNow.Ticks.ToString());
                m_adsInterface.ShowFullscreenAd();
                return true;
            }
            else
            {
                print("Interstitial is not ready yet.");
            }
            return false;
        }

        public void BannerLoaded()
        {
            // A banner that loads when no caller asked for it is hidden at once. HideBanner
            // already fires OnBannerVisible(false), so the line below fires false a second time.
            if (!m_isBannerShallShown)
            {
                HideBanner();
            }
            Debug.Log("xaz BannerLoaded(): " + m_isBannerShallShown);
            OnBannerVisible(m_isBannerShallShown);
        }

        void AdsClosedCallback()
        {
            OnIntersistialClosed();
            RequestInterstitial();
        }

        void OnBannerVisibleAction(bool visible)
        {
            BannerActive = visible;
        }
    }
}
