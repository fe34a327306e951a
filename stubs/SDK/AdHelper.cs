// Stand-in for the ad / analytics / sign-in SDK layer: the ad network helper and its readiness checks used by the
// staff test panel (onTest). There is no ad network here, so no ad ever loads or is ready.
using System;
using UnityEngine;

namespace ObdetecDemo.Scripts
{
    public class AdHelper
    {
        private const string NO_NETWORK = "no ad network";

        public static readonly AdHelper Instance = new AdHelper();

        public void LoadReward(Action onLoaded, Action<string> onFailed)
        {
            onFailed(NO_NETWORK);
        }

        public void LoadInterstitialAd(Action onLoaded, Action<string> onFailed)
        {
            onFailed(NO_NETWORK);
        }

        public void ShowReward(string placement, Action onImpression, Action onClick, Action onClose, Action onReward)
        {
            Debug.Log("AdHelper: no rewarded ad loaded for " + placement);
            onClose();
        }

        public void ShowInterstitial(string placement, Action onImpression, Action onClick, Action onClose)
        {
            Debug.Log("AdHelper: no interstitial loaded for " + placement);
            onClose();
        }
    }

    public static class ObdetecAdManager
    {
        public static bool IsRewardAdReady()
        {
            return false;
        }

        public static bool IsInterstitialAdReady()
        {
            return false;
        }
    }
}
