// Stand-in for the Heyzap ads SDK (namespace Heyzap): no ad network; an ad is always available and showing it logs a line and completes at once through the registered display listener ("show", "hide", then for incentivized ads "incentivized_result_complete"), unless a test sets HeyzapAds.testShowResult.
using System;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_DISABLE_AUTOMATIC_FETCH = 1;

        // Test hook: how every show ends.
        public enum TestShowResult
        {
            COMPLETE,
            SKIPPED,
            FAILED
        }
        public static TestShowResult testShowResult = TestShowResult.COMPLETE;
        // Test hook: called with the ad's kind while it is on screen (between "show" and "hide").
        public static Action<string> whileShowing;

        /// <summary>
        /// Only logs. The real SDK starts its ad networks here with this publisher id and these
        /// flags.
        /// </summary>
        public static void Start(string aPublisherId, int aFlags)
        {
            Debug.Log("Heyzap started: " + aPublisherId + " flags " + aFlags);
        }

        public static void ShowMediationTestSuite()
        {
            Debug.Log("Heyzap mediation test suite (no ad network)");
        }

        /// <summary>
        /// Only logs, as ResumeExpensiveWork does. The real SDK pauses its own background work
        /// here.
        /// </summary>
        public static void PauseExpensiveWork()
        {
            Debug.Log("Heyzap paused");
        }

        public static void ResumeExpensiveWork()
        {
            Debug.Log("Heyzap resumed");
        }

        //-----------------------------------------------------------
        // Shared by the three ad kinds.
        internal static void Fetch(string aKind, string aTag, Action<string, string> aNotify)
        {
            Debug.Log("Heyzap " + aKind + " fetched: " + aTag);
            aNotify("available", aTag);
        }

        /// <summary>
        /// Every notification is sent before Show returns, while the real SDK shows the ad and
        /// reports its states later. Code that sets up state after calling ShowWithOptions
        /// therefore sees the listener run first here.
        /// </summary>
        internal static void Show(string aKind, string aTag, bool anIncentivizedFlag, Action<string, string> aNotify)
        {
            Debug.Log("Ad shown: " + aKind + " " + aTag + " (" + testShowResult + ")");

            if (testShowResult == TestShowResult.FAILED)
            {
                aNotify("failed", aTag);
                return;
            }

            aNotify("show", aTag);
            whileShowing?.Invoke(aKind);
            aNotify("hide", aTag);
            if (anIncentivizedFlag)
            {
                aNotify(testShowResult == TestShowResult.COMPLETE ? "incentivized_result_complete" : "incentivized_result_incomplete", aTag);
            }
        }
    }

    //-----------------------------------------------------------
    //-----------------------------------------------------------
    public class HZShowOptions
    {
        public string Tag { get; set; } = "default";
    }

    public class HZIncentivizedShowOptions : HZShowOptions
    {
    }

    //-----------------------------------------------------------
    //-----------------------------------------------------------
    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string aState, string aTag);

        private static AdDisplayListener s_listener = null;

        public static void SetDisplayListener(AdDisplayListener aListener)
        {
            s_listener = aListener;
        }

        public static void Fetch(string aTag)
        {
            HeyzapAds.Fetch("interstitial", aTag, Notify);
        }

        /// <summary>
        /// Ignores the tag and always answers true, as the video and incentivized classes do. The
        /// real SDK reports whether an ad for that tag has been fetched and is ready.
        /// </summary>
        public static bool IsAvailable(string aTag)
        {
            return true;
        }

        public static void ShowWithOptions(HZShowOptions aOptions)
        {
            HeyzapAds.Show("interstitial", aOptions.Tag, false, Notify);
        }

        private static void Notify(string aState, string aTag)
        {
            if (s_listener != null)
            {
                s_listener(aState, aTag);
            }
        }
    }

    //-----------------------------------------------------------
    //-----------------------------------------------------------
    public static class HZVideoAd
    {
        public delegate void AdDisplayListener(string aState, string aTag);

        private static AdDisplayListener s_listener = null;

        public static void SetDisplayListener(AdDisplayListener aListener)
        {
            s_listener = aListener;
        }

        public static void Fetch(string aTag)
        {
            HeyzapAds.Fetch("video", aTag, Notify);
        }

        public static bool IsAvailable(string aTag)
        {
            return true;
        }

        public static void ShowWithOptions(HZShowOptions aOptions)
        {
            HeyzapAds.Show("video", aOptions.Tag, false, Notify);
        }

        private static void Notify(string aState, string aTag)
        {
            if (s_listener != null)
            {
                s_listener(aState, aTag);
            }
        }
    }

    //-----------------------------------------------------------
    //-----------------------------------------------------------
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string aState, string aTag);

        private static AdDisplayListener s_listener = null;

        public static void SetDisplayListener(AdDisplayListener aListener)
        {
            s_listener = aListener;
        }

        public static void Fetch(string aTag)
        {
            HeyzapAds.Fetch("incentivized", aTag, Notify);
        }

        public static bool IsAvailable(string aTag)
        {
            return true;
        }

        public static void ShowWithOptions(HZIncentivizedShowOptions aOptions)
        {
            HeyzapAds.Show("incentivized", aOptions.Tag, true, Notify);
        }

        private static void Notify(string aState, string aTag)
        {
            if (s_listener != null)
            {
                s_listener(aState, aTag);
            }
        }
    }
}
