namespace SDKSupplier.ZENVARO.TMEAPI.Classes
{
    public class InitData
    {
        public InitData()
        {
        }

        #region Properties

        /// <summary>
        ///     Ready-made Token received as a result of executing the Init method.
        /// </summary>
        public string Token { get; set; }

        #endregion //Properties
    }

    /// <summary>
    /// Reply to the Init call. Data.Token becomes the API key shown in the options form.
    /// </summary>
    public class InitResult
    {
        public InitResult()
        {
        }

        #region Properties

        /// <summary>
        ///     The status of request execution.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        ///     Details of received data.
        /// </summary>
        public InitData Data { get; set; }

        #endregion //Properties
    }
}
