// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad network; it logs what it
// would show. It reports ready and Finished unless a test sets ready or result otherwise.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>What IsReady answers; tests may set it.</summary>
        public static bool ready = true;
        /// <summary>How a shown video ends; tests may set it.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static bool isInitialized { get { return true; } }

        public static bool IsReady(string placementId) { return ready; }

        public static void Show(string placementId) { Debug.Log("Advertisement: shows " + placementId); }

        public static void Show(string placementId, ShowOptions options)
        {
            Show(placementId);
            if (options.resultCallback != null) options.resultCallback(result);
        }
    }
}
