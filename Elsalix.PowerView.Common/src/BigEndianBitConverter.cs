/*
 * Writes and reads integers in big-endian order, with the most significant byte at the lowest
 * index, as the big-endian form of EndianBitConverter.
 */
namespace Elsalix.PowerView.Common
{
    public sealed class BigEndianBitConverter : EndianBitConverter
    {
        public sealed override bool IsLittleEndian() => false;

        public sealed override Endianness Endianness => Endianness.BigEndian;

        protected override void CopyBytesImpl(long value, int bytes, byte[] buffer, int index)
        {
            // For value 0x0102, bytes 2 and index 0, buffer[1] gets 0x02 and buffer[0] gets 0x01.
            int endOffset = index + bytes - 1;
            for (int i = 0; i < bytes; i++)
            {
                buffer[endOffset - i] = (byte) (value&0xff);
                value >>= 8;
            }
        }

        protected override long FromBytes(byte[] buffer, int startIndex, int bytesToConvert)
        {
            long ret = 0;
            for (int i = 0; i < bytesToConvert; i++)
            {
                // Bytes 0x01 then 0x02 give (0x01 << 8) | 0x02 = 0x0102.
                ret = (ret << 8) | buffer[startIndex + i];
            }
            return ret;
        }
    }
}
