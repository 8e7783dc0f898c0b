using System;
using System.Linq;
using System.Runtime.Remoting;

namespace Elsalix.PowerView.Connections
{
    /// <summary>
    /// Gets a proxy for a type registered as a well-known client type by
    /// RemotingConfiguration.Configure, from the URL its configuration entry gives.
    /// </summary>
    internal static class RemotingHelper
    {
        public static object GetObject(Type type)
        {
            var entry = RemotingConfiguration.GetRegisteredWellKnownClientTypes().FirstOrDefault(e => e.ObjectType == type);
            if (entry == null)
                throw new RemotingException("Type not found in the remoting configuration: " + type);
            return Activator.GetObject(type, entry.ObjectUrl);
        }
    }
}
