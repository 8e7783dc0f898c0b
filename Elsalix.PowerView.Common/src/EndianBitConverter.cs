/*
 * Turns 16- and 32-bit unsigned integers into byte arrays and back in a chosen byte order.
 * Instance hands out one shared converter per order. The base class does the sizing and casting,
 * and each subclass implements only CopyBytesImpl and FromBytes over a long.
 */
namespace Elsalix.PowerView.Common
{
    public enum Endianness
    {
        LittleEndian,
        BigEndian
    }

    /// <summary>
    /// Converts integers to and from bytes in a chosen byte order.
    /// </summary>
    public abstract class EndianBitConverter
    {
        private static readonly EndianBitConverter Little = new LittleEndianBitConverter();
        private static readonly EndianBitConverter Big = new BigEndianBitConverter();

        public static EndianBitConverter Instance(Endianness endianness)
        {
            // Any value other than BigEndian yields the little-endian converter.
            return endianness == Endianness.BigEndian ? Big : Little;
        }

        public abstract bool IsLittleEndian();

        public abstract Endianness Endianness { get; }

        public byte[] GetBytes(ushort value) => GetBytes(value, 2);

        public byte[] GetBytes(uint value) => GetBytes(value, 4);

        /// <summary>
        /// The buffer must hold startIndex plus 2 bytes (4 for ToUInt32), or indexing throws.
        /// </summary>
        public ushort ToUInt16(byte[] value, int startIndex) => (ushort)FromBytes(value, startIndex, 2);

        public uint ToUInt32(byte[] value, int startIndex) => (uint)FromBytes(value, startIndex, 4);

        protected abstract void CopyBytesImpl(long value, int bytes, byte[] buffer, int index);

        protected abstract long FromBytes(byte[] buffer, int startIndex, int bytesToConvert);

        private byte[] GetBytes(long value, int bytes)
        {
            var buffer = new byte[bytes];
            CopyBytesImpl(value, bytes, buffer, 0);
            return buffer;
        }
    }

    public sealed class LittleEndianBitConverter : EndianBitConverter
    {
        public override bool IsLittleEndian() => true;

        public override Endianness Endianness => Endianness.LittleEndian;

        protected override void CopyBytesImpl(long value, int bytes, byte[] buffer, int index)
        {
            // Lowest byte first: 0x1234 over 2 bytes gives [0x34, 0x12].
            for (int i = 0; i < bytes; i++)
            {
                buffer[index + i] = (byte)(value & 0xff);
                value >>= 8;
            }
        }

        protected override long FromBytes(byte[] buffer, int startIndex, int bytesToConvert)
        {
            long ret = 0;
            // Reads from the highest index down, so the last byte ends up most significant: [0x34,
            // 0x12] gives 0x12, then 0x1234. Bytes are unsigned, so there is no sign extension.
            for (int i = bytesToConvert - 1; i >= 0; i--)
                ret = (ret << 8) | buffer[startIndex + i];
            return ret;
        }
    }
}
