/*
 * Turns a byte count into a short text, scaled by the largest binary prefix it reaches, with two
 * decimals and a localized byte unit.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class FileSizeFriendly : IFileSizeFriendly
    {
        /// <summary>
        /// Uses 1024-based steps: 1536 gives "1.50" with the kilo prefix. Values below 1024,
        /// including negatives, are left unscaled with no prefix.
        /// </summary>
        public string GetSizeInfo(double actualDownloadedUnits)
        {
            double newSizeUnits = actualDownloadedUnits;
            UnitPrefix unitPrefix = UnitPrefix.None;
            // The checks run from the largest step down, so the first match picks the prefix; 1024
            // * 1024 * 1024 is 1073741824, which still fits in an int.
            if (actualDownloadedUnits >= 1024 * 1024 * 1024)
            {
                newSizeUnits = actualDownloadedUnits / (1024 * 1024 * 1024);
                unitPrefix = UnitPrefix.Giga;
            }
            else if (actualDownloadedUnits >= 1024 * 1024)
            {
                newSizeUnits = actualDownloadedUnits / (1024 * 1024);
                unitPrefix = UnitPrefix.Mega;
            }
            else if (actualDownloadedUnits >= 1024)
            {
                newSizeUnits = actualDownloadedUnits / 1024;
                unitPrefix = UnitPrefix.Kilo;
            }

            // Two decimals are always shown, so 1048576 gives "1.00" with the mega prefix, and the
            // number follows the current culture's format.
            return string.Format("{0:0.00} {1}", newSizeUnits, Localization.GetUnit(Unit.Bytes, unitPrefix));
        }
    }
}
