using System.Collections.Generic;

namespace SDKSupplier.ZENVARO
{
    /// <summary>
    /// The country list of ZENVARO.jsn, in the shape GetCountries gives it.
    /// </summary>
    public class Countries
    {
        public List<Country> CountryList { get; set; }

        /// <summary>
        /// True once the list has been read.
        /// </summary>
        public bool Assigned
        {
            get { return this.CountryList != null; }
        }
    }

    public class Country
    {
        public string CountryId { get; set; }

        public List<string> CurrencyList { get; set; }

        /// <summary>
        /// The combo box shows the country's id.
        /// </summary>
        public override string ToString()
        {
            return this.CountryId;
        }
    }

    /// <summary>
    /// The language list of ZENVARO.jsn, in the shape GetLanguages gives it.
    /// </summary>
    public class Languages
    {
        public List<string> LanguageList { get; set; }

        public bool Assigned
        {
            get { return this.LanguageList != null; }
        }
    }
}
