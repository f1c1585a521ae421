/*
 * Declares one factory method that turns a DXP client into a supplier object.
 */
using DXP = Melnotro.DXP.Common.Collections;

namespace SDKSupplier
{
    public interface ISupplierEntry
    {
        object CreateSupplier(DXP.IClient client);
    }
}
