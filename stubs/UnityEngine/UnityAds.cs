// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network is reached. Loading a
// placement makes it ready; showing a ready one prints that it shows and ends it as Finished, after
// which it must be loaded again.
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
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        static readonly HashSet<string> ready = new HashSet<string>();

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static void Load(string placementId)
        {
            if (initialized)
            {
                ready.Add(placementId);
            }
        }

        public static bool IsReady(string placementId) => ready.Contains(placementId);

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!ready.Remove(placementId))
            {
                showOptions?.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            Debug.Log("[Unity Ads stand-in] showing " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }

        internal static void Reset()
        {
            initialized = false;
            ready.Clear();
        }
    }
}
