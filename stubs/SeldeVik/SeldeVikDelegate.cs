// Stand-in for the Bratazo (SeldeVik) SDK's delegate interface, not the vendor's code.
using System.Collections.Generic;

namespace SeldeVik
{
    public interface SeldeVikDelegate
    {
        void BratazoReady();

        void SendEvent(string type);

        Dictionary<string, object> GetUserSettings();

        void EventReceived(BratazoEvent ke);

        bool MessageReceived(BratazoEvent ke);

        void BratazoPopupOpened();

        void BratazoPopupClosed();
    }
}
