/*
 * Turns a GDI+ metafile into placeable WMF bytes through native GDI+ calls. GetWmfByteArray calls
 * the conversion twice: first with no buffer to learn the size, then to fill an array of that
 * size. Afterwards it frees the enhanced metafile handle.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Elsalix.PowerView.Common
{
    public class WmfConverter
    {
        [DllImport("gdiplus.dll")]
        private static extern uint GdipEmfToWmfBits(IntPtr _hEmf, uint _bufferSize,
        byte[] _buffer, int _mappingMode, EmfToWmfBitsFlags _flags);
        [DllImport("gdi32.dll")]
        private static extern void DeleteEnhMetaFile(IntPtr _hEmf);

        private enum EmfToWmfBitsFlags
        {
            EmfToWmfBitsFlagsDefault = 0x00000000,
            EmfToWmfBitsFlagsEmbedEmf = 0x00000001,
            EmfToWmfBitsFlagsIncludePlaceable = 0x00000002,
            EmfToWmfBitsFlagsNoXORClip = 0x00000004
        };

        // Mapping modes
        private const int MM_ISOTROPIC = 7;
        private const int MM_ANISOTROPIC = 8;

        /// <summary>
        /// Converts the metafile to placeable Wmf and returns the byte array.
        /// </summary>
        /// <param name="mf">Metafile to convert.</param>
        public static byte[] GetWmfByteArray(Metafile mf)
        {
            IntPtr _hEmf = mf.GetHenhmetafile();
            try
            {
                // A null buffer with size 0 asks only for the required byte count.
                uint _bufferSize = GdipEmfToWmfBits(_hEmf, 0,
                null, MM_ISOTROPIC, EmfToWmfBitsFlags.EmfToWmfBitsFlagsDefault |
                EmfToWmfBitsFlags.EmfToWmfBitsFlagsIncludePlaceable);
                byte[] _buffer = new byte[_bufferSize];
                // Uses the same mapping mode and flags as the sizing call, so the output fits the
                // buffer.
                GdipEmfToWmfBits(_hEmf, _bufferSize, _buffer, MM_ISOTROPIC,
                EmfToWmfBitsFlags.EmfToWmfBitsFlagsDefault |
                EmfToWmfBitsFlags.EmfToWmfBitsFlagsIncludePlaceable);
                return _buffer;
            }
            finally
            {
                // Runs whether or not the conversion throws, so the handle is released on every
                // path.
                DeleteEnhMetaFile(_hEmf);
            }
        }
    }
}
