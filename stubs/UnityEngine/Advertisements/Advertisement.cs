// Stand-in for Unity Ads (old static UnityEngine.Advertisements API): always supported, initialized and ready; a shown video finishes (or, when a test says so, the player skips it).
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
        // Every request, in order ("Initialize ...", "Show rewardedVideo").
        internal static readonly List<string> Log = new List<string>();

        // The player skips the next shown video. Only test code sets this, through reflection; nothing else writes it.
        private static bool skipNextForTests;

        internal static void ResetState()
        {
            Log.Clear();
            skipNextForTests = false;
        }

        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized
        {
            get { return true; }
        }

        public static void Initialize(string gameId, bool testMode)
        {
            ServiceStandIn.Record(Log, "UnityAds", "Initialize " + gameId + (testMode ? " test" : ""));
        }

        public static bool IsReady()
        {
            return true;
        }

        public static bool IsReady(string placementId)
        {
            return true;
        }

        // The video is watched to the end (or skipped); the result callback gets Finished (or Skipped) on the next frame.
        public static void Show(string placementId, ShowOptions options)
        {
            ServiceStandIn.Record(Log, "UnityAds", "Show " + placementId);
            ShowResult result = skipNextForTests ? ShowResult.Skipped : ShowResult.Finished;
            skipNextForTests = false;
            Action<ShowResult> callback = options == null ? null : options.resultCallback;
            if (callback != null)
            {
                ServiceStandIn.NextFrame(() => callback(result));
            }
        }
    }
}
