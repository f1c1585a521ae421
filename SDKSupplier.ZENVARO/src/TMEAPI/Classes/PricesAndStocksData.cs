/*
 * Holds a language, a currency, a price type and a list of per-product price and stock entries.
 * Each property is a plain getter and setter over a private field, with no validation and no
 * default value.
 */
using System.Collections.Generic;

namespace SDKSupplier.ZENVARO.TMEAPI.Classes
{
    public class PricesAndStocksData
    {
        private string language;
        private string currency;
        private string priceType;
        /// <summary>
        /// Stays null until assigned. The setter keeps the caller's list reference, so later
        /// changes to that list show through ProductList.
        /// </summary>
        private List<ProductPricesAndStocksList> productList;

        public string Language
        {
            get
            {
                return language;
            }

            set
            {
                language = value;
            }
        }

        public string Currency
        {
            get
            {
                return currency;
            }

            set
            {
                currency = value;
            }
        }

        public string PriceType
        {
            get
            {
                return priceType;
            }

            set
            {
                priceType = value;
            }
        }

        public List<ProductPricesAndStocksList> ProductList
        {
            get
            {
                return productList;
            }

            set
            {
                productList = value;
            }
        }
    }
}
