namespace SDKSupplier.ZENVARO.TMEAPI.Classes
{
    public class NonceData
    {
        public NonceData()
        {
        }

        #region Properties

        /// <summary>
        ///     Nonce value.
        /// </summary>
        public string Nonce { get; set; }

        #endregion //Properties
    }

    /// <summary>
    /// Reply to GetNonce. Data.Nonce goes into the token page link and is sent again to Init.
    /// </summary>
    public class NonceResult
    {
        public NonceResult()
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
        public NonceData Data { get; set; }

        #endregion //Properties
    }
}
