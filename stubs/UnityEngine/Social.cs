// Stand-in for Unity's UnityEngine.Social, not the vendor's code.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly LocalUser user = new LocalUser();

        // Host/test: every ReportProgress call, in order, signed in or not.
        public static readonly List<(string id, double progress)> ReportedProgress = new List<(string id, double progress)>();

        public static ILocalUser localUser
        {
            get { return user; }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            ReportedProgress.Add((achievementID, progress));
            if (callback != null)
            {
                callback(user.authenticated);
            }
        }

        // Host/test only: signs the user out and clears the reported progress.
        public static void ResetForHost()
        {
            user.authenticated = false;
            ReportedProgress.Clear();
        }
    }
}
