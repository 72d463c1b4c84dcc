// Stand-in for the Facebook SDK's ILoginResult interface, not the vendor's code.
namespace Facebook.Unity
{
    public interface ILoginResult
    {
    }
}
