/*
 * Supplies a port number on each call to GetPortNumber.
 */
namespace Elsalix.PowerView.RemoteConnection.Plink
{
	public interface IPortNumber
	{
		int GetPortNumber();
	}
}
