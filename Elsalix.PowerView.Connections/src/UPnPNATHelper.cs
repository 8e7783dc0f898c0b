using NATUPNPLib;

namespace Elsalix.PowerView.Connections
{
    /// <summary>
    /// Port mappings on the router through the UPnP NAT object (NATUPNPLib). Where the router does
    /// not answer, the object has no mapping collection, and there are no mappings.
    /// </summary>
    internal static class UPnPNATHelper
    {
        /// <summary>
        /// The router's static port mapping collection, or null when UPnP is not available.
        /// </summary>
        public static IStaticPortMappingCollection StaticPortMappings
        {
            get { return new UPnPNATClass().StaticPortMappingCollection; }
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
