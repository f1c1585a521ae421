// Stand-in for the host program's (Melnotro Designer) collection types: only the members the plug-in calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.DXP.Common.Collections
{
    /// <summary>The host's client, handed to the supplier when it is created.</summary>
    public interface IClient
    {
    }

    /// <summary>Data manager behind a preferences page.</summary>
    public interface IOptionsFormDataManager
    {
    }

    /// <summary>A set of integer values the host passes, such as search filters.</summary>
    public interface ITransportSet : IEnumerable<int>
    {
    }

    public class TransportSet : HashSet<int>, ITransportSet
    {
    }

    public enum SetKind
    {
        HashSet
    }

    public static class SetHelper<T>
    {
        /// <summary>The enum values held by the set; empty for null.</summary>
        public static HashSet<T> GetEnumSet(ITransportSet set, SetKind kind)
        {
            return new HashSet<T>((set ?? Enumerable.Empty<int>()).Select(x => (T)Enum.ToObject(typeof(T), x)));
        }
    }
}

namespace Melnotro.Electrical.DataPort.DataObjects
{
    internal class NamespaceMarker
    {
    }
}

namespace Melnotro.PSK.DataObjects
{
    internal class NamespaceMarker
    {
    }
}
