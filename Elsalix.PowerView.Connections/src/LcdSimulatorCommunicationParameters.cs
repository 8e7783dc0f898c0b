/*
 * Describes a connection to an LCD simulator by its process name; both constructors set the
 * connection type to LcdSimulator, and the second also sets the command byte order.
 */
namespace Elsalix.PowerView.Connections
{
  public class LcdSimulatorCommunicationParameters : CommunicationParameters
  {
    private string processName;
    public string ProcessName
    {
      get { return processName; }
      set { processName = value; }
    }

    /// <summary>
    /// Leaves CommandByteOrder as the base class sets it.
    /// </summary>
    public LcdSimulatorCommunicationParameters(string processName)
    {
      ActualCommunicationType = ConnectionType.LcdSimulator;
      this.processName = processName;
    }

    public LcdSimulatorCommunicationParameters(string processName, ByteOrder commandByteOrder)
    {
        ActualCommunicationType = ConnectionType.LcdSimulator;
        CommandByteOrder = commandByteOrder;
        this.processName = processName;
    }
  }
}
