namespace Elsalix.PowerView.Connections
{
    /// <summary>
    /// The CRC16 that guards record lists, records and download blocks: polynomial 0x1021 (the
    /// CCITT polynomial the program's other instrument protocol uses), fed most significant bit
    /// first. The parsers start a running CRC at 0, so GetCRC16 starts there too.
    /// </summary>
    public static class Conversion
    {
        public static ushort CRC16Update(ushort crc, byte[] data)
        {
            foreach (var b in data)
            {
                crc ^= (ushort)(b << 8);
                for (var i = 0; i < 8; i++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }

        public static ushort GetCRC16(byte[] data)
        {
            return CRC16Update(0, data);
        }
    }
}
