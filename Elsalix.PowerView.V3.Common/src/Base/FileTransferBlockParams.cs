/*
 * Chooses the transfer block size in bytes from the connection type and the file version.
 */
using Elsalix.PowerView.Connections;
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.V3.Common.Base
{
	public class FileTransferBlockParams
	{
		private readonly ConnectionType _cType;
		private readonly FileVersion _fileVersion;

		public FileTransferBlockParams(ConnectionType cType, FileVersion fileVersion)
		{
			_cType = cType;
			_fileVersion = fileVersion;
		}
		
		public int GetBlockSize()
		{
			// Modem and TCP/IP links always get 524288 bytes (512 × 1024); any other connection
			// gets 32768 only when the instrument id is 1, otherwise also 524288.
			if (_cType ==  ConnectionType.Modem || _cType == ConnectionType.TcpIp)
			{
				return 512 * 1024;
			}
			else
			{
				if (_fileVersion.InstrumentId == 1)
				{
					return 32768;
				}
				else
				{
					return 512 * 1024;
				}
			}
		}
	}
}
