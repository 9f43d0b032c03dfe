// Stand-in for Unity Ads' rewarded video (not to be had here): plays no video and reports it finished.
using System;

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
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string appId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool isReady(string zoneId)
        {
            return isInitialized;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("ad video " + zoneId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}
