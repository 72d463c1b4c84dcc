// Stand-in for the Google Play Games plugin's PlayGamesPlatform, not the vendor's code.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        // Host/test: the board ids ShowLeaderboardUI was asked for, in order.
        public static readonly List<string> LeaderboardsShown = new List<string>();

        // The same signed-in user as UnityEngine.Social.localUser.
        public ILocalUser localUser
        {
            get { return Social.localUser; }
        }

        public void ShowLeaderboardUI(string leaderboardId, Action<UIStatus> callback)
        {
            LeaderboardsShown.Add(leaderboardId);
            if (callback != null)
            {
                callback(localUser.authenticated ? UIStatus.Valid : UIStatus.NotAuthorized);
            }
        }
    }
}
