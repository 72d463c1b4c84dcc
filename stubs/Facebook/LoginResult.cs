// Stand-in for the Facebook SDK's login result, not the vendor's code: a successful login.
namespace Facebook.Unity
{
    public class LoginResult : ILoginResult
    {
    }
}
