// Stand-in for the Appodeal ad service: a plain stand-in, with no ad network behind it. Nothing
// is ever loaded, so a rewarded video fails to load, unless a test's own call to
// LoadRewardedVideo loads one; then show plays it to the registered listener.
using UnityEngine;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common {
    public interface IRewardedVideoAdListener {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
        void onRewardedVideoClicked();
    }
}

namespace AppodealAds.Unity.Api {
    public static class Appodeal {
        public const int INTERSTITIAL = 1;
        public const int REWARDED_VIDEO = 128;

        static IRewardedVideoAdListener listener;
        static bool videoLoaded;
        static int rewardAmount;
        static string rewardName;

        public static void initialize(string appKey, int adTypes) { Debug.Log("Appodeal initialized for ad types " + adTypes); }
        public static void disableNetwork(string network) { }
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener rewardedVideoListener) { listener = rewardedVideoListener; }

        public static bool isLoaded(int adTypes) { return (adTypes & REWARDED_VIDEO) != 0 && videoLoaded; }

        public static bool show(int adTypes) {
            if ((adTypes & REWARDED_VIDEO) == 0) return false;
            if (!videoLoaded) {
                if (listener != null) listener.onRewardedVideoFailedToLoad();
                return false;
            }
            videoLoaded = false;
            listener.onRewardedVideoShown();
            listener.onRewardedVideoFinished(rewardAmount, rewardName);
            listener.onRewardedVideoClosed();
            return true;
        }

        /// <summary>For tests only: loads one rewarded video with the reward it pays.</summary>
        public static void LoadRewardedVideo(int amount, string name) {
            videoLoaded = true;
            rewardAmount = amount;
            rewardName = name;
        }
    }
}
