/*
 * Holds search output: the matching ProductList entries, an int amount, a page number and a map
 * from string keys to int values. All four are plain properties that default to null or 0.
 */
using System.Collections.Generic;

namespace SDKSupplier.ZENVARO.TMEAPI.Classes
{
    public class SearchData
    {
        private List<ProductList> productList;
        private int amount;
        private int pageNumber;
        /// <summary>
        /// Null until assigned. A Dictionary rejects duplicate keys on Add and its indexer
        /// overwrites, but this class only stores the reference it is given.
        /// </summary>
        private Dictionary<string, int> categoryList;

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

        public int PageNumber
        {
            get
            {
                return pageNumber;
            }

            set
            {
                pageNumber = value;
            }
        }

        public Dictionary<string, int> CategoryList
        {
            get
            {
                return categoryList;
            }

            set
            {
                categoryList = value;
            }
        }
    }
}
