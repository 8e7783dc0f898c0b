/*
 * Holds the host name and port for an intranet connection, tags it with the intranet connection
 * type, and reports a fixed timeout retry count of 2000.
 */
using System;
using Elsalix.PowerView.Common;

namespace Elsalix.PowerView.Connections
{
  [Serializable]
  public class IntranetCommunicationParameters : CommunicationParameters
  {
    public string Hostname { get; }
    public int Port { get; }

    public IntranetCommunicationParameters(string hostname, int port) : base(ConnectionType.Intranet)
    {
      Port = port;
      Hostname = hostname;
    }

    public override int NumberOfTimeoutRetries
    {
      get { return 2000; }
    }
  }
}
