// Stand-in for the Facebook SDK's share result, not the vendor's code: a share with no error.
namespace Facebook.Unity
{
    public class ShareResult : IShareResult
    {
        public string Error
        {
            get { return null; }
        }
    }
}
