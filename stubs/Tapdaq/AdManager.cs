// Stand-in for the Tapdaq ad SDK (not its code): no network and no ads. Loading an ad marks it
// loaded and raises AdAvailable; showing one prints it, and a shown video is used up. A shown
// rewarded video plays until the host ends it: watched to its end, it raises RewardVideoValidated.
using System;
using System.Collections.Generic;

namespace Tapdaq
{
    public enum TDMBannerSize
    {
        STANDARD
    }

    public enum TDBannerPosition
    {
        TOP
    }

    public class TDAdEvent
    {
        public string adType;

        public TDAdEvent(string adType)
        {
            this.adType = adType;
        }
    }

    public class TDVideoReward
    {
        public bool RewardValid;

        public TDVideoReward(bool rewardValid)
        {
            RewardValid = rewardValid;
        }
    }

    public static class TDCallbacks
    {
        public static event Action TapdaqConfigLoaded;
        public static event Action<TDAdEvent> AdAvailable;
        public static event Action<TDVideoReward> RewardVideoValidated;

        internal static void ConfigLoaded()
        {
            TapdaqConfigLoaded?.Invoke();
        }

        internal static void Available(TDAdEvent e)
        {
            AdAvailable?.Invoke(e);
        }

        internal static void Validated(TDVideoReward reward)
        {
            RewardVideoValidated?.Invoke(reward);
        }
    }

    public static class AdManager
    {
        static readonly HashSet<string> loaded = new HashSet<string>();
        static string playingReward;

        internal static void Reset()
        {
            loaded.Clear();
            playingReward = null;
        }

        /// <summary>The configuration "arrives" at once.</summary>
        public static void Init()
        {
            Console.WriteLine("ads: the SDK starts");
            TDCallbacks.ConfigLoaded();
        }

        static void Load(string adType, string tag)
        {
            loaded.Add(adType + ":" + tag);
            Console.WriteLine("ads: " + adType + " loaded (" + tag + ")");
            TDCallbacks.Available(new TDAdEvent(adType));
        }

        static bool Show(string adType, string tag)
        {
            bool shown = loaded.Remove(adType + ":" + tag);
            Console.WriteLine(shown ? "ads: " + adType + " shown (" + tag + ")" : "ads: no " + adType + " ready (" + tag + ")");
            return shown;
        }

        public static void LoadVideo(string tag)
        {
            Load("VIDEO", tag);
        }

        public static void LoadInterstitial(string tag)
        {
            Load("STATIC_INTERSTITIAL", tag);
        }

        public static void LoadRewardedVideo(string tag)
        {
            Load("REWARD_AD", tag);
        }

        public static void RequestBanner(TDMBannerSize size)
        {
            Load("BANNER", size.ToString());
        }

        public static bool IsVideoReady(string tag)
        {
            return loaded.Contains("VIDEO:" + tag);
        }

        public static bool IsRewardedVideoReady(string tag)
        {
            return loaded.Contains("REWARD_AD:" + tag);
        }

        public static void ShowVideo(string tag)
        {
            Show("VIDEO", tag);
        }

        public static void ShowRewardVideo(string tag)
        {
            if (Show("REWARD_AD", tag))
            {
                playingReward = tag;
            }
        }

        /// <summary>The host's part: the player watches the playing rewarded video to its end, or
        /// closes it early.</summary>
        public static void EndRewardVideo(bool watched)
        {
            if (playingReward == null)
            {
                Console.WriteLine("ads: no rewarded video is playing");
                return;
            }
            Console.WriteLine("ads: REWARD_AD " + (watched ? "watched" : "closed early") + " (" + playingReward + ")");
            playingReward = null;
            if (watched)
            {
                TDCallbacks.Validated(new TDVideoReward(true));
            }
        }

        public static void ShowBanner(TDBannerPosition position)
        {
            Console.WriteLine(loaded.Contains("BANNER:STANDARD") ? "ads: banner shown at the " + position : "ads: no banner ready");
        }
    }
}
