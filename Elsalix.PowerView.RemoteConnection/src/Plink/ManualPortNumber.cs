/*
 * Supplies a port number fixed at construction and returns it unchanged on every GetPortNumber
 * call.
 */
namespace Elsalix.PowerView.RemoteConnection.Plink
{
	public class ManualPortNumber:IPortNumber
	{
        private readonly int _portNr;
        public ManualPortNumber(int portNr)
        {
            _portNr = portNr;
        }

        public int GetPortNumber()
        {
            return _portNr;
        }
	}
}
