/*
 * Keeps a registry of UPnP port mappings keyed by a caller-chosen ID and passes each change to the
 * router through UPnPNATHelper. StartForwarding replaces any earlier mapping for the same ID
 * before adding the new one. StopForwarding removes every recorded mapping and empties the
 * registry. Both run under the same static lock that guards creation of the single shared
 * instance, so only one caller at a time touches the dictionary. Router failures are logged and
 * become a false result or are ignored, rather than being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections
{
    public class NatHelper
    {
        /// <summary>
        /// Shared by the lazy creation of the singleton and by the forwarding methods that change
        /// _dict.
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// Maps an ID to the mapping currently registered for it, so there is at most one entry per
        /// ID.
        /// </summary>
        private readonly Dictionary<string, IPortInfo> _dict = new Dictionary<string, IPortInfo>();

        private static NatHelper _instance;

        public static NatHelper Instance
        {
            get
            {
                // Double-checked creation: the outer test avoids locking once the instance exists.
                // The inner test stops two threads that both passed the outer test from each
                // creating an instance.
                if (_instance == null)
                {
                    lock (_lock)
                    {
                        if (_instance == null)
                        {
                            _instance = new NatHelper();
                        }
                    }

                }
                return _instance;
            }
        }

        /// <summary>
        /// Start port forwarding or change it.
        /// </summary>
        public bool StartForwarding(string id, int port)
        {
            lock (_lock)
            {
                IPortInfo info;
                // Example: StartForwarding("a", 80) followed by StartForwarding("a", 81) removes
                // the port 80 mapping first, so the ID ends up with only the port 81 mapping.
                if (_dict.TryGetValue(id, out info))
                {
                    _dict.Remove(id);
                    TryRemove(info);
                }
                var newInfo = new SimpleTcpPortInfo(id, port);
                // The entry is recorded even when TryAdd then fails, so a later StopForwarding or
                // StartForwarding with the same ID still tries to remove it.
                _dict.Add(id, newInfo);
                return TryAdd(newInfo);
            }
        }

        public void StopForwarding()
        {
            lock (_lock)
            {
                // Removal failures are only logged, and the dictionary is cleared regardless.
                foreach (var portInfo in _dict.Values)
                {
                    TryRemove(portInfo);
                }
                _dict.Clear();
            }
        }

        public bool IsUPnPSupported
        {
            get
            {
                try
                {
                    // Any exception while querying the existing mappings counts as UPnP not being
                    // supported.
                    return UPnPNATHelper.StaticPortMappings != null;
                }
                catch (Exception e)
                {
                    Log.WriteException(this, e);
                    return false;
                }
            }
        }

        /// <summary>
        /// Exceptions from the router call, including those from resolving LocalIPAddress, are
        /// logged and reported as false, which StartForwarding returns to its caller.
        /// </summary>
        private bool TryAdd(IPortInfo info)
        {
            try
            {
                // The mapping targets this host's first listed IPv4 address.
                return UPnPNATHelper.Add(info.Port, info.Protocol, info.Port, LocalIPAddress, true, info.ID);
            }
            catch (Exception e)
            {
                Log.WriteException(this, e);
                return false;
            }
        }

        private void TryRemove(IPortInfo info)
        {
            try
            {
                UPnPNATHelper.Remove(info.Port, info.Protocol);
            }
            catch (Exception e)
            {
                Log.WriteException(this, e);
            }
        }

        public static string LocalIPAddress
        {
            get
            {
                var retVal = "";
                // Exceptions from the DNS lookup are not caught here. When this is read inside
                // TryAdd, that method catches and logs them.
                var host = Dns.GetHostEntry(Dns.GetHostName());
                // Takes the first IPv4 address DNS lists for this host.
                // Returns an empty string when there is none.
                foreach (var address in host.AddressList)
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        retVal = address.ToString();
                        break;
                    }
                }
                return retVal;
            }
        }
    }
}
