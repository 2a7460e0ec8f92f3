using System;

namespace JalvoVio.Internal.Ads
{
    public interface IRewardAd
    {
        bool IsReady { get; }
        void ShowRewardAd(string placement, Action<bool> onFinish);
        void InitializeAndRequest(string id);
    }
}
