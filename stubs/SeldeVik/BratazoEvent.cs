// Stand-in for the Bratazo (SeldeVik) SDK's event, not the vendor's code.
using System.Collections.Generic;

namespace SeldeVik
{
    public class BratazoEvent : BratazoObject
    {
        public Dictionary<string, object> dict;
    }
}
