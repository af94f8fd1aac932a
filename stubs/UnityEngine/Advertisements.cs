// Stands in for the ad service (UnityEngine.Advertisements): no ad is ever shown.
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
        /// <summary>
        /// What a rewarded ad reports: Finished unless a test sets another.
        /// </summary>
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady()
        {
            return true;
        }

        public static void Show()
        {
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            showOptions.resultCallback(result);
        }
    }
}
