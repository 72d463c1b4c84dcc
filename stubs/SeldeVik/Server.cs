// Stand-in for the Bratazo (SeldeVik) SDK's server connection, not the vendor's code.
using System;
using System.Net.Http;

namespace SeldeVik
{
    public class Server
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        // A real, blocking HTTP GET; the callback gets the url and the body, or null text on failure.
        public void GetRaw(string url, Func<Response, object> cb)
        {
            string text = null;
            try
            {
                using (HttpResponseMessage reply = client.GetAsync(url).GetAwaiter().GetResult())
                {
                    if (reply.IsSuccessStatusCode)
                    {
                        text = reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.debug("GetRaw " + url + " failed: " + e.Message);
            }
            if (cb != null)
            {
                cb(new Response(url, text));
            }
        }
    }
}
