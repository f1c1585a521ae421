/*
 * Pairs a status string with a PricesAndStocksData payload. Both are plain fields that start null
 * and are neither checked nor linked, so a caller must test Data for null itself.
 */
namespace SDKSupplier.ZENVARO.TMEAPI.Classes
{
    public class PricesAndStocksResult
    {
        private string status;
        private PricesAndStocksData data;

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

        public PricesAndStocksData Data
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
