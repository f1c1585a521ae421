/*
 * Turns one product record from the supplier API into a supplier-source relationship, and later
 * merges price, stock and parameter replies into it. The ProductList constructor fills the
 * identity fields and basic parameters. SetParameters and SetPricesAndQuantity each find their
 * matching entry by SupplierPartNumber, so they rely on that constructor having set it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melnotro.DXP.Client.DataCollection.SupplierSource;
using SDKSupplier.ZENVARO.TMEAPI.Classes;

namespace SDKSupplier.ZENVARO
{
    public class ZENVAROSourceRelationship: SupplierSourceRelationship
    {
        #region Constructors
        /// <summary>
        /// Parameterless constructor reachable only from derived classes.
        /// </summary>
        protected ZENVAROSourceRelationship(){}

        public ZENVAROSourceRelationship(ProductList item)
        {
            SupplierPartNumber = item.Symbol;
            ManufacturerName = item.Producer;
            ManufacturerPartNumber = item.OriginalSymbol;
            Category = item.Category;
            ProductPhotoURL = string.Format("http:{0}", item.Photo);
            SupportingDocuments.Add(string.Format("http:{0}", item.Photo));

            ParameterAdd("Unit", item.Unit);
            // The invariant culture keeps '.' as the decimal separator whatever the machine
            // locale.
            ParameterAdd("Weight", item.Weight.ToString(CultureInfo.InvariantCulture));
            ParameterAdd("SuppliedAmount", item.SuppliedAmount.ToString());
            ParameterAdd("MinAmount", item.MinAmount.ToString());
            ParameterAdd("Multiples", item.Multiples.ToString());
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Uses only the first product whose Symbol equals SupplierPartNumber and stops there. Its
        /// parameters are appended except any named Manufacturer in any letter case. Calling again
        /// appends the same entries again.
        /// </summary>
        public void SetParameters(ParametersResult parameterList)
        {
            foreach (ProductParameterList product in parameterList.Data.ProductList)
            {
                if (product.Symbol == SupplierPartNumber)
                {
                    foreach (ParameterList parameter in product.ParameterList)
                    {
                        if (!parameter.ParameterName.Equals("Manufacturer", StringComparison.OrdinalIgnoreCase))
                        {
                            ParameterAdd(parameter.ParameterName, parameter.ParameterValue);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Currency and Price Type are set from the reply even when no product matches. For the
        /// matching product, a stock of 5 adds ("In stock", 5), while 0 or less adds ("Out of
        /// stock", 0). Each price tier is added as its quantity paired with an invariant-culture
        /// price string.
        /// </summary>
        public void SetPricesAndQuantity(PricesAndStocksResult pricesAndStocksList)
        {
            Currency = pricesAndStocksList.Data.Currency;
            ParameterAdd("Price Type", pricesAndStocksList.Data.PriceType);
            foreach (ProductPricesAndStocksList product in pricesAndStocksList.Data.ProductList)
            {
                if (product.Symbol == SupplierPartNumber)
                {
                    QuantityOnHand = product.Amount;
                    Availability.Add(QuantityOnHand > 0 ? new KeyValuePair<string, int>("In stock", QuantityOnHand) : new KeyValuePair<string, int>("Out of stock", 0));
                    foreach (PriceList price in product.PriceList)
                    {
                        Pricing.Add(new KeyValuePair<int, string>(price.Amount, price.PriceValue.ToString(CultureInfo.InvariantCulture)));
                    }
                    break;
                }
            }
        }
        #endregion

        #region Overrides
        public override string SupplierName
        {
            get
            {
                return "ZENVARO";
            }
        }

        public override string SupplierSource
        {
            get
            {
                return "ZENVARO";
            }
        }
        #endregion

        #region Private Methods
        private void ParameterAdd(string name, string value)
        {
            Parameters.Add(new KeyValuePair<string, string>(name, value));
        }
        #endregion
    }
}
