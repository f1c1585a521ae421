/*
 * Holds a status string and an error message string; the parameterless constructor leaves both
 * null, so readers must expect unset values.
 */
namespace SDKSupplier.ZENVARO.TMEAPI.Classes
{
    public class ErrorResult
    {
        public ErrorResult()
        {
        }

        #region Properties

        /// <summary>
        ///     Error
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        ///     Error description
        /// </summary>
        public string ErrorMessage { get; set; }

        #endregion //Properties
    }
}
