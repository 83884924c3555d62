// Stand-in for Unity Ads (old static UnityEngine.Advertisements API): always supported, initialized and ready; a shown video finishes.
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

        internal static void ResetState()
        {
            Log.Clear();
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

        // The video is watched to the end; the result callback gets Finished on the next frame.
        public static void Show(string placementId, ShowOptions options)
        {
            ServiceStandIn.Record(Log, "UnityAds", "Show " + placementId);
            Action<ShowResult> callback = options == null ? null : options.resultCallback;
            if (callback != null)
            {
                ServiceStandIn.NextFrame(() => callback(ShowResult.Finished));
            }
        }
    }
}
