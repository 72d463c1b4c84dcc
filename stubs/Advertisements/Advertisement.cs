// Stand-in for the Unity Ads Advertisement class, not the vendor's code.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isSupported
        {
            get { return true; }
        }

        public static bool isInitialized { get; private set; }

        // Host/test: the result every Show reports (Finished unless set otherwise).
        public static ShowResult ResultToReport { get; set; } = ShowResult.Finished;

        // Host/test: the placement of the last Show, null before any.
        public static string LastPlacementShown { get; private set; }

        // Host/test: not initialized (no ad ready), Finished to report, no placement shown.
        public static void Reset()
        {
            isInitialized = false;
            ResultToReport = ShowResult.Finished;
            LastPlacementShown = null;
        }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            LastPlacementShown = placementId;
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(ResultToReport);
            }
        }
    }
}
