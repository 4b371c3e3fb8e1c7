// Stand-in for the Tapdaq ad SDK (not its code): no network and no ads. Loading an ad marks it
// loaded and raises AdAvailable; showing one prints it, and a shown video is used up.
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

    public static class TDCallbacks
    {
        public static event Action TapdaqConfigLoaded;
        public static event Action<TDAdEvent> AdAvailable;

        internal static void ConfigLoaded()
        {
            TapdaqConfigLoaded?.Invoke();
        }

        internal static void Available(TDAdEvent e)
        {
            AdAvailable?.Invoke(e);
        }
    }

    public static class AdManager
    {
        static readonly HashSet<string> loaded = new HashSet<string>();

        internal static void Reset()
        {
            loaded.Clear();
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

        static void Show(string adType, string tag)
        {
            Console.WriteLine(loaded.Remove(adType + ":" + tag) ? "ads: " + adType + " shown (" + tag + ")" : "ads: no " + adType + " ready (" + tag + ")");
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
            Show("REWARD_AD", tag);
        }

        public static void ShowBanner(TDBannerPosition position)
        {
            Console.WriteLine(loaded.Contains("BANNER:STANDARD") ? "ads: banner shown at the " + position : "ads: no banner ready");
        }
    }
}
