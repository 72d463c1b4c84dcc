// Stand-in for the Bratazo (SeldeVik) SDK's asset, not the vendor's code.
namespace SeldeVik
{
    public class Asset
    {
        public Asset(string url) : this(url, null)
        {
        }

        public Asset(string url, string cacheFile)
        {
            this.url = url;
            this.cacheFile = cacheFile;
        }

        public string url { get; }

        public string cacheFile { get; }
    }
}
