/*
 * Carries the data bytes collected by one ReadFileCmd together with the checksum value parsed from
 * its reply header.
 */
using System.Collections.Generic;

namespace Elsalix.PowerView.V3.Common.Commands
{
    public class ReadFileArgs
    {
        public IEnumerable<byte> Data { get; private set; }
        public int Crc { get; private set; }

        public ReadFileArgs(IEnumerable<byte> data, int crc)
        {
            Data = data;
            Crc = crc;
        }
    }
}
