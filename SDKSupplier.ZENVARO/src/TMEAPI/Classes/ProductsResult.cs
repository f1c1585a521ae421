/*
 * Pairs a status string with a ProductsData payload, in the same shape as PricesAndStocksResult
 * and SearchResult. Nothing checks the status or ties it to whether Data is null.
 */
namespace SDKSupplier.ZENVARO.TMEAPI.Classes
{
    public class ProductsResult
    {
        private string status;
        private ProductsData data;

        public string Status
        {
            get
            {
                return status;
            }

            set
            {
                status = value;
            }
        }

        public ProductsData Data
        {
            get
            {
                return data;
            }

            set
            {
                data = value;
            }
        }
    }
}
