/*
 * Splits a packed version number into its leading digit as instrument id and the remaining digits
 * as firmware id, rejecting values of 1000 or more.
 */
namespace Elsalix.PowerView.PQ
{
    public class FileVersionNormalizer : IFileVersionNormalizer
    {
        public FileVersion Normalize(int fileVersion)
        {
            if (fileVersion >= 1000)
            {
                throw new System.NotSupportedException("Not supported for this file version");
            }

            // For 312 the loop leaves 3 and exponent 100, giving (3, 12); a single digit such as 5
            // gives (5, 0).
            var exponent = 1;
            var biggestNumber = System.Math.Abs(fileVersion);
            while (biggestNumber >= 10)
            {
                biggestNumber /= 10;
                exponent *= 10;
            }

            return new FileVersion(biggestNumber, fileVersion % exponent);
        }
    }
}
