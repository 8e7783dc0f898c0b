/*
 * Immutable description of one TCP port mapping, an ID plus a port number, as stored and used by
 * NatHelper.
 */
namespace Elsalix.PowerView.Connections
{
    public class SimpleTcpPortInfo : IPortInfo
    {
        private readonly string _id;
        private readonly int _port;

        public string ID => _id;

        public int Port => _port;

        public string Protocol => "TCP";

        public SimpleTcpPortInfo(string id, int port)
        {
            _id = id;
            _port = port;
        }

    }
}
