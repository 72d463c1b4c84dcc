// Stand-in for the Unity Ads ShowResult enum, not the vendor's code.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}
