/*
 * Converts a byte count to megabytes by dividing by 1024 twice, either as a two-decimal string or
 * as a float.
 */
namespace Elsalix.PowerView.Presentation
{
    public class BtMb
    {
        public static string ConvertBytesToMegabytes(long bytes)
        {
            return (bytes / 1024f / 1024f).ToString("0.00");
        }

        public static float ConvertBytesToMegabytesFloat(long bytes)
        {
            return (bytes / 1024f / 1024f);
        }
    }
}
