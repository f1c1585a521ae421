namespace SDKSupplier.ZENVARO.TMEAPI.Classes
{
    /// <summary>
    /// One price break: PriceValue applies from Amount units upward, and PriceBase gives where the
    /// decimal point sits.
    /// </summary>
    public class PriceList
    {
        public PriceList()
        {
        }

        #region Properties

        /// <summary>
        ///     Starting amount as of which this price applies.
        /// </summary>
        public int Amount { get; set; }

        /// <summary>
        ///     Unit price of the product.
        /// </summary>
        public double PriceValue { get; set; }

        /// <summary>
        ///     Whether a special price is being quoted.
        /// </summary>
        public bool Special { get; set; }

        /// <summary>
        ///     Shows how prices should be interpreted (the position of the decimal point).
        /// </summary>
        public int PriceBase { get; set; }

        #endregion //Properties
    }
}
