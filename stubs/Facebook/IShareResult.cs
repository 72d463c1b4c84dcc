// Stand-in for the Facebook SDK's IShareResult interface, not the vendor's code.
namespace Facebook.Unity
{
    public interface IShareResult
    {
        string Error { get; }
    }
}
