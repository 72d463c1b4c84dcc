// Stand-in for the Unity Ads ShowOptions class, not the vendor's code.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }
}
