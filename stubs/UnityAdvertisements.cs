// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad service is reached. Every placement is ready
// once initialised; each ad shown prints one line and ends with Result, which only tests change.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>
        /// How the next ads shown end. Only tests change it.
        /// </summary>
        public static ShowResult Result = ShowResult.Finished;

        /// <summary>
        /// Whether Unity Ads runs on this platform. Only tests change it.
        /// </summary>
        public static bool isSupported { get; set; } = true;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Console.WriteLine("Unity Ads initialised");
        }

        public static bool IsReady() => IsReady("video");

        public static bool IsReady(string placementId) => isInitialized;

        public static void Show(ShowOptions options) => Show("video", options);

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("Unity ad shown: " + placementId);
            options.resultCallback(Result);
        }

        internal static void Reset()
        {
            Result = ShowResult.Finished;
            isSupported = true;
            isInitialized = false;
        }
    }
}
