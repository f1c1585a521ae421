namespace SDKSupplier.ZENVARO.TMEAPI
{
    /// <summary>
    /// Pairs an API method name with its category, as passed to the constructor.
    /// </summary>
    public class ApiMethod
    {
        public ApiMethod()
        {
        }

        public ApiMethod(string method, string category)
        {
            this.Method = method;
            this.Categoty = category;
        }

        #region Properties

        public string Method { get; set; }

        public string Categoty { get; set; }

        #endregion //Properties
    }
}
