/*
 * Ties one product symbol to a list of ParameterList entries. Both properties are unchecked
 * pass-throughs, and the list starts null, so callers must check it before iterating.
 */
using System.Collections.Generic;

namespace SDKSupplier.ZENVARO.TMEAPI.Classes
{
    public class ProductParameterList
    {
        private string symbol;
        private List<ParameterList> parameterList;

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

        public List<ParameterList> ParameterList
        {
            get
            {
                return parameterList;
            }

            set
            {
                parameterList = value;
            }
        }
    }
}
