using System;

namespace Elsalix.PowerView.Connections
{
    /// <summary>
    /// Port mappings on the router through the Windows UPnP NAT object (HNetCfg.NATUPnP). Where
    /// that object does not exist, or the router does not answer, there are no mappings.
    /// </summary>
    internal static class UPnPNATHelper
    {
        /// <summary>
        /// The router's static port mapping collection, or null when UPnP is not available.
        /// </summary>
        public static dynamic StaticPortMappings
        {
            get
            {
                var natType = Type.GetTypeFromProgID("HNetCfg.NATUPnP");
                if (natType == null)
                    return null;
                dynamic nat = Activator.CreateInstance(natType);
                return nat.StaticPortMappingCollection;
            }
        }

        public static bool Add(int externalPort, string protocol, int internalPort, string internalClient, bool enabled, string description)
        {
            var mappings = StaticPortMappings;
            if (mappings == null)
                return false;
            mappings.Add(externalPort, protocol, internalPort, internalClient, enabled, description);
            return true;
        }

        public static void Remove(int externalPort, string protocol)
        {
            StaticPortMappings?.Remove(externalPort, protocol);
        }
    }
}
