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
            UnitPrefix unitPrefix = UnitPrefix.OneSuchUnit;
            if (actualDownloadedUnits >= 1024 * 1024 * 1024)
            {
                newSizeUnits = actualDownloadedUnits / (1024 * 1024 * 1024);
                unitPrefix = UnitPrefix.giga;
            }
            else if (actualDownloadedUnits >= 1024 * 1024)
            {
                newSizeUnits = actualDownloadedUnits / (1024 * 1024);
                unitPrefix = UnitPrefix.mega;
            }
            else if (actualDownloadedUnits >= 1024)
            {
                newSizeUnits = actualDownloadedUnits / 1024;
                unitPrefix = UnitPrefix.kilo;
            }

            return string.Format("{0:0.00} {1}", newSizeUnits, Localization.GetUnit(Unit.byt, unitPrefix));
        }
    }
}
