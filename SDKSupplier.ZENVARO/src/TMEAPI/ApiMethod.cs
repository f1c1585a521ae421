/*
 * Holds a method string and a category string; the two-argument constructor sets both, while the
 * parameterless one leaves both null.
 */
namespace SDKSupplier.ZENVARO.TMEAPI
{
    public class ApiMethod
    {
        public ApiMethod()
        {
        }

        public ApiMethod(string method, string category)
        {
            this.Method = method;
            this.Category = category;
        }

        #region Properties

        public string Method { get; set; }

        public string Category { get; set; }

        #endregion //Properties
    }
}
