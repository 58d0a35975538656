// Stand-in for the Chartboost Unity SDK (ChartboostSDK): no ad service is reached. Caching is filled at
// once, unless a test sets Chartboost.NoFill, and each ad shown prints one line as it plays.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public enum CBImpressionError { NoAdFound }

    public static class Chartboost
    {
        /// <summary>
        /// While true, caching fails, as when the network has no ad to give. Only tests set it.
        /// </summary>
        public static bool NoFill;

        public static event Action<bool> didInitialize;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didDisplayRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation> didDismissRewardedVideo;

        public static void CreateWithAppId(string appId, string appSignature)
        {
            Console.WriteLine("Chartboost initialised");
            // didInitialize is raised at once, inside CreateWithAppId, with true. The real SDK
            // reports this later, after reaching its service.
            didInitialize?.Invoke(true);
        }

        public static void cacheInterstitial(CBLocation location) => Cache(location, didCacheInterstitial, didFailToLoadInterstitial);

        public static void cacheRewardedVideo(CBLocation location) => Cache(location, didCacheRewardedVideo, didFailToLoadRewardedVideo);

        public static void showInterstitial(CBLocation location)
        {
            Console.WriteLine("Chartboost interstitial shown");
            didDisplayInterstitial?.Invoke(location);
            didDismissInterstitial?.Invoke(location);
        }

        public static void showRewardedVideo(CBLocation location)
        {
            Console.WriteLine("Chartboost rewarded video shown");
            didDisplayRewardedVideo?.Invoke(location);
            // The reward passed here is always 1, whereas the real SDK passes the amount
            // configured for the placement.
            didCompleteRewardedVideo?.Invoke(location, 1);
            didDismissRewardedVideo?.Invoke(location);
        }

        private static void Cache(CBLocation location, Action<CBLocation> cached, Action<CBLocation, CBImpressionError> failed)
        {
            if (NoFill)
            {
                failed?.Invoke(location, CBImpressionError.NoAdFound);
            }
            else
            {
                cached?.Invoke(location);
            }
        }

        internal static void Reset()
        {
            NoFill = false;
            didInitialize = null;
            didCacheInterstitial = null;
            didFailToLoadInterstitial = null;
            didDisplayInterstitial = null;
            didDismissInterstitial = null;
            didCacheRewardedVideo = null;
            didFailToLoadRewardedVideo = null;
            didDisplayRewardedVideo = null;
            didCompleteRewardedVideo = null;
            didDismissRewardedVideo = null;
        }
    }
}
