/*
 * Holds a single numeric error code that callers can read and set.
 */
namespace Elsalix.PowerView.RemoteConfiguration.Parser
{
	public class ErrorInfo
	{
		ushort _errorCode = 0;

		public ushort ErrorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}
	}
}
