// Stand-in for the AnyThink ad SDK (AnyThinkAds.Api): shows no ad and contacts nothing. A loaded
// placement is ready; showing it runs the listener's callbacks of a fully watched, rewarded ad.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public class ATCallbackInfo { }

    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string placementId);
        void onRewardedVideoAdLoadFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo);
        void onReward(string placementId, ATCallbackInfo callbackInfo);
    }

    public static class ATSDKAPI
    {
        public static void initSDK(string appId, string appKey) { }
        public static void setLogDebug(bool debug) { }
    }

    public class ATRewardedVideo
    {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();
        readonly HashSet<string> ready = new HashSet<string>();
        ATRewardedVideoListener listener;

        public void setListener(ATRewardedVideoListener listener) => this.listener = listener;

        public void loadVideoAd(string placementId, Dictionary<string, object> extra)
        {
            ready.Add(placementId);
            listener?.onRewardedVideoAdLoaded(placementId);
        }

        public bool hasAdReady(string placementId) => ready.Contains(placementId);

        /// <summary>
        /// Here the callbacks all run at once, in order, and always report a reward. The real SDK
        /// sends them later, as the user watches or closes the ad.
        /// </summary>
        public void showAd(string placementId)
        {
            if (!ready.Remove(placementId)) return;
            var info = new ATCallbackInfo();
            listener?.onRewardedVideoAdPlayStart(placementId, info);
            listener?.onRewardedVideoAdPlayEnd(placementId, info);
            listener?.onReward(placementId, info);
            listener?.onRewardedVideoAdPlayClosed(placementId, true, info);
        }
    }
}
