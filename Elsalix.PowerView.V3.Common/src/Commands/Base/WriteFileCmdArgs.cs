/*
 * Carries the data and CRC for a file write and, once it is done, how many bytes succeeded and
 * which error occurred.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.Commands.Base
{
	public class WriteFileCmdArgs
	{
		public int NumberOfBytesSuccessful { get; private set; }
		public WriteFileCmd.ErrorType Error { get; private set; }

		public IEnumerable<byte> Data { get; private set; }
		public string Crc { get; private set; }

		public WriteFileCmdArgs(IEnumerable<byte> data, string crc)
		{
			this.Data = data;
			this.Crc = crc;
		}

		/// <summary>
		/// Builds the result from the request, keeping its data and CRC; the first constructor
		/// leaves the byte count at 0 and Error at its default value.
		/// </summary>
		public WriteFileCmdArgs (WriteFileCmdArgs inputArgs, int numberOfBytesSuccessful, WriteFileCmd.ErrorType error)
		{
			Data = inputArgs.Data;
			Crc = inputArgs.Crc;

			NumberOfBytesSuccessful = numberOfBytesSuccessful;
			Error = error;
		}
	}
}
