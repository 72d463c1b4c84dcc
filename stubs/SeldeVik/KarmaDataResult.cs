// Stand-in for the Bratazo (SeldeVik) SDK's data result, not the vendor's code.
namespace SeldeVik
{
    public class KarmaDataResult<T>
    {
        public KarmaDataResult(string status, string error, T data)
        {
            this.status = status;
            this.error = error;
            this.data = data;
        }

        public string status { get; }

        public string error { get; }

        public T data { get; }
    }
}
