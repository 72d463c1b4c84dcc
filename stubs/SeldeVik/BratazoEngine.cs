// Stand-in for the Bratazo (SeldeVik) SDK's engine, not the vendor's code: a small working replacement.
using System;
using System.Collections.Generic;
using SeldeVik.MiniJSON;

namespace SeldeVik
{
    public class BratazoEngine
    {
        public static BratazoEngine instance { get; } = new BratazoEngine();

        private readonly Dictionary<string, Action<Dictionary<string, object>>> functions =
            new Dictionary<string, Action<Dictionary<string, object>>>();


        public Server server { get; } = new Server();

        public int allowedPriority { get; private set; }

        // Every event sent, in order.
        public List<BratazoEvent> events { get; } = new List<BratazoEvent>();

        public void registerFunction(string name, Action<Dictionary<string, object>> function)
        {
            functions[name] = function;
        }

        // Host side: runs a registered function as a campaign message would; false if none has that name.
        public bool runFunction(string name, Dictionary<string, object> parameters)
        {
            Action<Dictionary<string, object>> function;
            if (!functions.TryGetValue(name, out function))
            {
                return false;
            }
            function(parameters);
            return true;
        }

        // The engine is ready at once, so the delegate hears BratazoReady right away.
        public void setDelegate(SeldeVikDelegate d)
        {
            if (d != null)
            {
                d.BratazoReady();
            }
        }

        public void setAllowedPriority(int priority)
        {
            allowedPriority = priority;
        }

        public void sendEvent(BratazoEvent evt, Action<KarmaDataResult<object>> cb)
        {
            events.Add(evt);
            Console.WriteLine("[SDK event] " + Json.Serialize(evt.dict));
            if (cb != null)
            {
                cb(new KarmaDataResult<object>("success", null, evt));
            }
        }

        // Host/test: forgets registered functions, the events and the priority.
        public static void Reset()
        {
            instance.functions.Clear();
            instance.events.Clear();
            instance.allowedPriority = 0;
        }
    }
}
