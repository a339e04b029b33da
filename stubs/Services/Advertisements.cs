// Stand-in for Unity Ads (UnityEngine.Advertisements, legacy 2.x/3.x API). Shows nothing: prints, records
// the placement and answers the callback with standInResult.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool standInReady = true;
        public static ShowResult standInResult = ShowResult.Finished;
        public static List<string> standInShown = new List<string>();
        static bool initialized;

        public static bool isSupported => true;
        public static bool isInitialized => initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady()
        {
            // Ready as soon as Initialize has run and standInReady holds, whereas Unity Ads
            // reports ready only once an ad has loaded.
            return initialized && standInReady;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("[ads] shown: " + (placementId ?? "video"));
            standInShown.Add(placementId ?? "video");
            options?.resultCallback?.Invoke(standInResult);
        }

        internal static void Reset()
        {
            standInReady = true;
            standInResult = ShowResult.Finished;
            standInShown.Clear();
            initialized = false;
        }
    }
}
