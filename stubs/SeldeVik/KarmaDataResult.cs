// Stand-in for the Bratazo (SeldeVik) SDK's data result, not the vendor's code.
namespace SeldeVik
{
    public class KarmaDataResult<T>
    {
        public KarmaDataResult(string status, string error, T data)
        {
            this.data = data;
        }

        public T data { get; }
    }
}
