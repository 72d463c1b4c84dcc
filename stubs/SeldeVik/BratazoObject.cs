// Stand-in for the Bratazo (SeldeVik) SDK's base object, not the vendor's code.
namespace SeldeVik
{
    public class BratazoObject
    {
    }
}
