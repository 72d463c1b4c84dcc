// Stand-in for Unity's UnityEngine.SocialPlatforms.ILocalUser, not the vendor's code.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }
}
