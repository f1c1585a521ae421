using DXP = Melnotro.DXP.Common.Collections;

namespace SDKSupplier.ZENVARO
{
    /// <summary>
    /// Data manager of the ZENVARO preferences page: the preferences it edits and the host's client.
    /// </summary>
    public class OptionsFormDataManagerSuppliersZENVARO : DXP.IOptionsFormDataManager
    {
        public OptionsFormDataManagerSuppliersZENVARO(ZENVAROPreferences preferences, DXP.IClient client)
        {
            this.Preferences = preferences;
            this.Client = client;
        }

        public ZENVAROPreferences Preferences { get; private set; }

        public DXP.IClient Client { get; private set; }
    }
}
