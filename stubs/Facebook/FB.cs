// Stand-in for the Facebook SDK's FB class, not the vendor's code.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        // Host/test: every FeedShare call, in order, keyed by parameter name.
        public static readonly List<Dictionary<string, object>> Posts = new List<Dictionary<string, object>>();

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>
        /// Login here always succeeds and ignores the permissions, while the SDK's login dialog can
        /// be cancelled or refused.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<ILoginResult> callback)
        {
            IsLoggedIn = true;
            if (callback != null)
            {
                callback(new LoginResult());
            }
        }

        /// <summary>
        /// Nothing is shown here and every share reports no error, while the SDK's share can fail
        /// or be cancelled.
        /// </summary>
        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription,
            Uri picture, string mediaSource, Action<IShareResult> callback)
        {
            Posts.Add(new Dictionary<string, object>
            {
                { "toId", toId },
                { "link", link },
                { "linkName", linkName },
                { "linkCaption", linkCaption },
                { "linkDescription", linkDescription },
                { "picture", picture },
                { "mediaSource", mediaSource }
            });
            // The dialog answers after it closes: on the next frame.
            var dialog = new UnityEngine.GameObject("FacebookShareDialog").AddComponent<ShareDialog>();
            UnityEngine.Object.DontDestroyOnLoad(dialog.gameObject);
            dialog.callback = callback;
        }

        // Host/test: not initialized, logged out, no posts.
        public static void Reset()
        {
            IsInitialized = false;
            IsLoggedIn = false;
            Posts.Clear();
        }

        private class ShareDialog : UnityEngine.MonoBehaviour
        {
            internal Action<IShareResult> callback;

            private void Update()
            {
                Destroy(gameObject);
                if (callback != null)
                {
                    callback(new ShareResult());
                }
            }
        }
    }
}
