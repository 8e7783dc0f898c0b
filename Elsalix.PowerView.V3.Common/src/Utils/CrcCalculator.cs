namespace Elsalix.PowerView.V3.Common.Utils
{
    /// <summary>
    /// The 16-bit checksum sent with each file block of the text protocol (four hex digits after
    /// "!"): CRC-16/CCITT, polynomial 0x1021, start value 0xFFFF, no final XOR.
    /// </summary>
    public class CrcCalculator
    {
        public int ComputeChecksum(byte[] bytes)
        {
            var crc = 0xFFFF;
            foreach (var b in bytes)
            {
                crc ^= b << 8;
                for (var i = 0; i < 8; i++)
                    crc = (crc & 0x8000) != 0 ? ((crc << 1) ^ 0x1021) & 0xFFFF : (crc << 1) & 0xFFFF;
            }
            return crc;
        }
    }
}
