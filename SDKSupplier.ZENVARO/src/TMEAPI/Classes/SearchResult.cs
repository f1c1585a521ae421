/*
 * Pairs a status string with a SearchData payload as two plain properties that default to null and
 * do no validation, matching the other result wrappers.
 */
namespace SDKSupplier.ZENVARO.TMEAPI.Classes
{
    public class SearchResult
    {
        private string status;
        private SearchData data;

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

        public SearchData Data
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
