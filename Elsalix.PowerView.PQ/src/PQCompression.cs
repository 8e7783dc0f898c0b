/*
 * Compresses byte arrays and decompresses them back into typed numeric arrays, using SharpZipLib
 * BZip2, GZip or single-entry Zip streams, or passes data through unchanged for Compression.None.
 * The static Compress and Decompress entry points each build a short-lived instance that fixes the
 * compression kind, then call the private workers. Those workers get their stream wrapper from
 * GetCompressor or GetDecompressor. Decompression gathers its output in pooled streams from one
 * shared RecyclableMemoryStreamManager and sizes the result from the byte count and the element
 * width given by GetByteLength.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.IO;

namespace Elsalix.PowerView.PQ
{
    public class PQCompression
    {
        /// <summary>
        /// One static manager is shared by all instances, so pooled buffers are reused across
        /// calls.
        /// </summary>
        private static readonly RecyclableMemoryStreamManager _manager = new RecyclableMemoryStreamManager();

        private readonly Compression compression;
        /// <summary>
        /// Used both as the GZip stream buffer size and as the read chunk size when decompressing.
        /// </summary>
        private const int BufferSize = 4096;

        protected PQCompression(Compression compression)
        {
            this.compression = compression;
        }

        /// <summary>
        /// Wraps outputStream so that writes are compressed into it. BZip2 uses block size 9; Zip
        /// opens a single entry named "data", which GetDecompressor moves to on reading. For None,
        /// the caller's stream itself is returned, so disposing the result disposes outputStream.
        /// </summary>
        private Stream GetCompressor(Stream outputStream)
        {
            switch (compression)
            {
                case Compression.BZip2:
                    return new BZip2OutputStream(outputStream, 9);
                case Compression.GZip:
                    return new GZipOutputStream(outputStream, BufferSize);
                case Compression.Zip:
                    ZipOutputStream zipOut = new ZipOutputStream(outputStream);
                    zipOut.PutNextEntry(new ZipEntry("data"));
                    return zipOut;
                case Compression.None:
                    return outputStream;

                default:
                    throw new NotImplementedException("Compression type not implemented: " + compression);
            }
        }

        /// <summary>
        /// Mirror of GetCompressor: for Zip, GetNextEntry positions the stream on the first entry,
        /// which is the one the compressor wrote.
        /// </summary>
        private Stream GetDecompressor(Stream outputStream)
        {
            switch (compression)
            {
                case Compression.BZip2:
                    return new BZip2InputStream(outputStream);
                case Compression.GZip:
                    return new GZipInputStream(outputStream);
                case Compression.Zip:
                    ZipInputStream zipIn = new ZipInputStream(outputStream);
                    zipIn.GetNextEntry();
                    return zipIn;
                case Compression.None:
                    return outputStream;

                default:
                    throw new NotImplementedException("Compression type not implemented: " + compression);
            }
        }

        /// <summary>
        /// Closing the compressor before reading output is what writes the final compressed block
        /// and trailer; ToArray still works after the MemoryStream is closed. The MemoryStream
        /// starts with input.Length capacity and grows if needed.
        /// </summary>
        private byte[] Compress(byte[] input)
        {
            byte[] dim;
            using (MemoryStream output = new MemoryStream(input.Length))
            {
                using (Stream compressor = GetCompressor(output))
                {
                    compressor.Write(input, 0, input.Length);
                    compressor.Close();
                }
                output.Close();
                dim = output.ToArray();
            }

            return dim;
        }

        /// <summary>
        /// Returns an array of the element type named by dataType, holding the decompressed bytes.
        /// With None, the input bytes are copied straight in; for example, 12 bytes read as Int32
        /// give an int[3].
        /// </summary>
        private Array Decompress(byte[] input, TypeCode dataType)
        {
            Array arr;
            if (compression == Compression.None)
            {
                arr = GetAppropriateArray(input.Length, dataType);
                Buffer.BlockCopy(input, 0, arr, 0, input.Length);
                return arr;
            }

            byte[] buffer = new byte[BufferSize];
            using (RecyclableMemoryStream outputStream = _manager.GetStream(input))
            {
                using (Stream inputStream = GetDecompressor(outputStream))
                {
                    using (RecyclableMemoryStream dataStream =  _manager.GetStream())
                    {
                        int readed;
                        // Reads in BufferSize chunks until Read returns 0, because the total
                        // decompressed length is not known beforehand.
                        while ((readed = inputStream.Read(buffer, 0, BufferSize)) > 0)
                        {
                            dataStream.Write(buffer, 0, readed);
                        }
                        int dl = (int)dataStream.Length;
                        arr = GetAppropriateArray(dl, dataType);
                        // GetBuffer exposes the pooled buffer without copying; that buffer can be
                        // longer than the data, so only dl bytes are copied.
                        Buffer.BlockCopy(dataStream.GetBuffer(), 0, arr, 0, dl);
                    }
                }
            }
            return arr;

        }

        public static byte[] Compress(byte[] input, Compression compression)
        {
            PQCompression c = new PQCompression(compression);
            return c.Compress(input);
        }

        public static Array Decompress(byte[] input, Compression compression, TypeCode dataType)
        {
            PQCompression c = new PQCompression(compression);
            return c.Decompress(input, dataType);
        }

        /// <summary>
        /// The element count is byteLength divided by the element width, rounded down. DateTime is
        /// stored as long[], since both are 8 bytes wide. Char has a width in GetByteLength but no
        /// case here, so it reaches default and throws.
        /// </summary>
        private Array GetAppropriateArray(int byteLength, TypeCode dataType)
        {
            int elementCount = byteLength / GetByteLength(dataType);
            switch (dataType)
            {
                case TypeCode.Byte:
                    return new byte[elementCount];
                case TypeCode.SByte:
                    return new sbyte[elementCount];
                case TypeCode.Int16:
                    return new short[elementCount];
                case TypeCode.Int32:
                    return new int[elementCount];
                case TypeCode.Int64:
                    return new long[elementCount];
                case TypeCode.UInt16:
                    return new ushort[elementCount];
                case TypeCode.UInt32:
                    return new uint[elementCount];
                case TypeCode.UInt64:
                    return new ulong[elementCount];
                case TypeCode.Single:
                    return new float[elementCount];
                case TypeCode.Double:
                    return new double[elementCount];
                case TypeCode.DateTime:
                    return new long[elementCount];
                default:
                    throw new NotImplementedException("Method not implemented for this data type.");
            }
        }

        private int GetByteLength(TypeCode typeCode)
        {
            switch (typeCode)
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                    return 1;
                case TypeCode.Char:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                    return 2;
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Single:
                    return 4;
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Double:
                case TypeCode.DateTime:
                    return 8;
                default:
                    throw new NotImplementedException("Method not implemented for this data type.");
            }
        }
    }
}
