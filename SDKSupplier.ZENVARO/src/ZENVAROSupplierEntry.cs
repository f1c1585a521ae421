using DXP = Melnotro.DXP.Common.Collections;

namespace SDKSupplier.ZENVARO
{
    /// <summary>
    /// The plug-in's entry: the host creates the ZENVARO supplier through it.
    /// </summary>
    public class ZENVAROSupplierEntry : ISupplierEntry
    {
        public object CreateSupplier(DXP.IClient client)
        {
            var preferences = new ZENVAROPreferences(client);
            preferences.Load();
            return new ZENVAROSupplierSearchHandler(preferences.GetSupplierName(), preferences);
        }
    }
}
