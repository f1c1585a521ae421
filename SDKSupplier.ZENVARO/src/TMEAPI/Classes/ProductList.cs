/*
 * Describes one product as a flat set of text fields, whole-number quantities, a weight and a list
 * of status strings. Each value is exposed through a getter and setter that store and return it
 * unchanged. It is the element type held by both ProductsData and SearchData, so the same shape
 * serves both. No property checks its input, so empty strings, negative numbers or a null list
 * pass through as given.
 */
using System.Collections.Generic;

namespace SDKSupplier.ZENVARO.TMEAPI.Classes
{
    public class ProductList
    {
        private string symbol;
        /// <summary>
        /// Kept as its own field apart from symbol; nothing here compares or links the two values.
        /// </summary>
        private string originalSymbol;
        private string producer;
        private string description;
        /// <summary>
        /// CategoryId and category are independent strings, and setting one does not update the
        /// other.
        /// </summary>
        private string categoryId;
        private string category;
        /// <summary>
        /// Photo, thumbnail and productInformationPage are held as plain strings with no format
        /// check.
        /// </summary>
        private string photo;
        private string thumbnail;
        /// <summary>
        /// Defaults to 0.0 when never set; as a double it can also hold NaN or infinity if those
        /// are assigned.
        /// </summary>
        private double weight;
        /// <summary>
        /// The three int quantities default to 0 and accept any int, including negatives; no
        /// relation between them is enforced here.
        /// </summary>
        private int suppliedAmount;
        private int minAmount;
        private int multiples;
        /// <summary>
        /// Null until assigned. The setter keeps the caller's list itself, so duplicates and later
        /// edits to that list appear here unchanged.
        /// </summary>
        private List<string> productStatusList;
        private string unit;
        private string productInformationPage;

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

        public string OriginalSymbol
        {
            get
            {
                return originalSymbol;
            }

            set
            {
                originalSymbol = value;
            }
        }

        public string Producer
        {
            get
            {
                return producer;
            }

            set
            {
                producer = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
            }
        }

        public string CategoryId
        {
            get
            {
                return categoryId;
            }

            set
            {
                categoryId = value;
            }
        }

        public string Category
        {
            get
            {
                return category;
            }

            set
            {
                category = value;
            }
        }

        public string Photo
        {
            get
            {
                return photo;
            }

            set
            {
                photo = value;
            }
        }

        public string Thumbnail
        {
            get
            {
                return thumbnail;
            }

            set
            {
                thumbnail = value;
            }
        }

        public double Weight
        {
            get
            {
                return weight;
            }

            set
            {
                weight = value;
            }
        }

        public int SuppliedAmount
        {
            get
            {
                return suppliedAmount;
            }

            set
            {
                suppliedAmount = value;
            }
        }

        public int MinAmount
        {
            get
            {
                return minAmount;
            }

            set
            {
                minAmount = value;
            }
        }

        public int Multiples
        {
            get
            {
                return multiples;
            }

            set
            {
                multiples = value;
            }
        }

        public List<string> ProductStatusList
        {
            get
            {
                return productStatusList;
            }

            set
            {
                productStatusList = value;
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

        public string ProductInformationPage
        {
            get
            {
                return productInformationPage;
            }

            set
            {
                productInformationPage = value;
            }
        }
    }
}
