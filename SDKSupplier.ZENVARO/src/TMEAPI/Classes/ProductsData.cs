/*
 * Wraps a list of ProductList entries together with a language string. The list reference is
 * stored as given and stays null until set, so an absent list is distinct from an empty one.
 */
using System.Collections.Generic;

namespace SDKSupplier.ZENVARO.TMEAPI.Classes
{
    public class ProductsData
    {
        private List<ProductList> productList;
        private string language;

        public List<ProductList> ProductList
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
    }
}
