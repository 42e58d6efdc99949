// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network; an ad is always ready and showing it logs a line and calls back at once, Finished unless a test sets Advertisement.testShowResult.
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
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        // Test hook: the result every show reports.
        public static ShowResult testShowResult = ShowResult.Finished;

        public static void Initialize(string aGameId, bool aTestMode)
        {
            Debug.Log("Ads initialized: " + aGameId + (aTestMode ? " (test mode)" : ""));
        }

        public static bool IsReady()
        {
            return true;
        }

        public static bool IsReady(string aPlacementId)
        {
            return true;
        }

        public static void Show(ShowOptions aOptions)
        {
            Show("default", aOptions);
        }

        public static void Show(string aPlacementId, ShowOptions aOptions)
        {
            Debug.Log("Ad shown: " + aPlacementId);
            if (aOptions != null && aOptions.resultCallback != null)
            {
                aOptions.resultCallback(testShowResult);
            }
        }
    }
}
