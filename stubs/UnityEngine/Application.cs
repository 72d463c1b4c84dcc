// Stand-in for UnityEngine.Application (the Unity engine is not available here): the save folder,
// which the host sets.
namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = System.IO.Path.GetTempPath();
    }
}
