/*
 * Adapts the HZIncentivizedAd API to IRewardAd. Showing an ad stores the callback and resets the
 * earned flag. The listener set in Awake marks completion, and on hide or failure it calls the
 * stored callback once with whether the reward was earned.
 */
using System;
using Heyzap;
using UnityEngine;

namespace JalvoVio.Internal.Ads
{
    public class HeyzapRewardAd : MonoBehaviour, IRewardAd
    {
        Action<bool> onFinish;
        bool earned;

        public bool IsReady
        {
            get { return HZIncentivizedAd.IsAvailable(); }
        }

        void Awake()
        {
            HZIncentivizedAd.SetDisplayListener(OnAdEvent);
        }

        public void InitializeAndRequest(string id)
        {
            // The id argument is not used; fetching takes no arguments.
            HZIncentivizedAd.Fetch();
        }

        public void ShowRewardAd(string placement, Action<bool> onFinish)
        {
            this.onFinish = onFinish;
            earned = false;
            HZIncentivizedAd.Show();
        }

        void OnAdEvent(string adState, string adTag)
        {
            if (adState == "incentivized_result_complete")
                earned = true;
            if ((adState == "hide" || adState == "failed") && onFinish != null)
            {
                // The callback is cleared before it runs so later hide or failure events can't
                // call it again, and earned carries a completion seen earlier.
                Action<bool> callback = onFinish;
                onFinish = null;
                callback(earned);
            }
        }
    }
}
