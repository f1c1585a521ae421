/*
 * Carries one product's symbol, its list of PriceList entries, an int amount and a unit string as
 * unchecked get/set pairs. It is the element type of PricesAndStocksData.ProductList.
 */
using System.Collections.Generic;

namespace SDKSupplier.ZENVARO.TMEAPI.Classes
{
    public class ProductPricesAndStocksList
    {
        private string symbol;
        private List<PriceList> priceList;
        /// <summary>
        /// Defaults to 0 when unset, so a zero here cannot be told apart from an amount that was
        /// never assigned.
        /// </summary>
        private int amount;
        private string unit;

        public string Symbol
        {
            get
            {
                return symbol;
            }

            set
            {
                symbol = value;
            }
        }

        public List<PriceList> PriceList
        {
            get
            {
                return priceList;
            }

            set
            {
                priceList = value;
            }
        }

        public int Amount
        {
            get
            {
                return amount;
            }

            set
            {
                amount = value;
            }
        }

        public string Unit
        {
            get
            {
                return unit;
            }

            set
            {
                unit = value;
            }
        }
    }
}
