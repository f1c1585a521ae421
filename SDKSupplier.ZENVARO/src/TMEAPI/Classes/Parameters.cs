using System.Collections.Generic;

namespace SDKSupplier.ZENVARO.TMEAPI.Classes
{
    /// <summary>
    /// One product parameter, with its name and its value each paired with an id.
    /// </summary>
    public class ParameterList
    {
        public ParameterList()
        {
        }

        #region Properties

        /// <summary>
        ///     Parameter signature.
        /// </summary>
        public string ParameterId { get; set; }

        /// <summary>
        ///     Parameter name.
        /// </summary>
        public string ParameterName { get; set; }

        /// <summary>
        ///     Parameter value signature.
        /// </summary>
        public string ParameterValueId { get; set; }

        /// <summary>
        ///     Parameter value.
        /// </summary>
        public string ParameterValue { get; set; }

        #endregion //Properties
    }

    /// <summary>
    /// Data part of a parameters reply. Language tells which language the names and values are in.
    /// </summary>
    public class ParametersData
    {
        public ParametersData()
        {
        }
        #region Properties

        /// <summary>
        ///     List of products and their parameters.
        /// </summary>
        public List<ProductParameterList> ProductList { get; set; }

        /// <summary>
        ///     Language of the data.
        /// </summary>
        public string Language { get; set; }

        #endregion //Properties
    }

    /// <summary>
    /// Top-level parameters reply, with the same Status and Data shape as the Init and nonce
    /// replies.
    /// </summary>
    public class ParametersResult
    {
        public ParametersResult()
        {
        }
        #region Properties

        /// <summary>
        ///     The status of request execution.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        ///     Details of received data.
        /// </summary>
        public ParametersData Data { get; set; }

        #endregion //Properties
    }
}
