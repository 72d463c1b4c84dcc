// Stand-in for the Bratazo (SeldeVik) SDK's raw server response, not the vendor's code.
namespace SeldeVik
{
    public class Response
    {
        public Response(string url, string text)
        {
            this.url = url;
            this.text = text;
        }

        public string url { get; }

        public string text { get; }
    }
}
