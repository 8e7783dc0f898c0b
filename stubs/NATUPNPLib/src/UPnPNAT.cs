// Stand-in for the Windows UPnP NAT object (NATUPNPLib.UPnPNAT, HNetCfg.NATUPnP) and the router
// it talks to: not a router. It keeps the static port mappings it is asked for, in this process,
// and prints each change on the standard output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NATUPNPLib
{
    public interface IStaticPortMapping
    {
        int ExternalPort { get; }
        string Protocol { get; }
        int InternalPort { get; }
        string InternalClient { get; }
        bool Enabled { get; }
        string Description { get; }
    }

    public interface IStaticPortMappingCollection
    {
        IStaticPortMapping Add(int externalPort, string protocol, int internalPort, string internalClient, bool enabled, string description);
        void Remove(int externalPort, string protocol);
    }

    public interface IUPnPNAT
    {
        IStaticPortMappingCollection StaticPortMappingCollection { get; }
    }

    public class UPnPNATClass : IUPnPNAT
    {
        private static readonly StaticPortMappingCollection Router = new StaticPortMappingCollection();

        public IStaticPortMappingCollection StaticPortMappingCollection => Router;
    }

    /// <summary>
    /// The router's table: one mapping per external port and protocol; a new one replaces the old.
    /// </summary>
    public class StaticPortMappingCollection : IStaticPortMappingCollection
    {
        private readonly List<StaticPortMapping> _mappings = new List<StaticPortMapping>();

        public IReadOnlyList<IStaticPortMapping> Mappings
        {
            get { lock (_mappings) return _mappings.ToArray(); }
        }

        public IStaticPortMapping Add(int externalPort, string protocol, int internalPort, string internalClient, bool enabled, string description)
        {
            var mapping = new StaticPortMapping(externalPort, protocol, internalPort, internalClient, enabled, description);
            lock (_mappings)
            {
                _mappings.RemoveAll(m => m.ExternalPort == externalPort && m.Protocol == protocol);
                _mappings.Add(mapping);
            }
            Console.WriteLine("UPnP router stand-in: mapped " + protocol + " " + externalPort + " to " + internalClient + ":" + internalPort + " (" + description + ")");
            return mapping;
        }

        public void Remove(int externalPort, string protocol)
        {
            int removed;
            lock (_mappings)
            {
                removed = _mappings.RemoveAll(m => m.ExternalPort == externalPort && m.Protocol == protocol);
            }
            if (removed == 0)
            {
                throw new ArgumentException("No mapping for " + protocol + " " + externalPort);
            }
            Console.WriteLine("UPnP router stand-in: removed " + protocol + " " + externalPort);
        }
    }

    public class StaticPortMapping : IStaticPortMapping
    {
        public StaticPortMapping(int externalPort, string protocol, int internalPort, string internalClient, bool enabled, string description)
        {
            ExternalPort = externalPort;
            Protocol = protocol;
            InternalPort = internalPort;
            InternalClient = internalClient;
            Enabled = enabled;
            Description = description;
        }

        public int ExternalPort { get; }
        public string Protocol { get; }
        public int InternalPort { get; }
        public string InternalClient { get; }
        public bool Enabled { get; }
        public string Description { get; }
    }
}
