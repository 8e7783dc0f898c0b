/*
 * Produces the download status text. It shows "---" while disabled, a localized retrieving-size
 * message until both total and downloaded units are positive, then a friendly size per second, or
 * a calculating message while the speed is zero or less. Speed display starts disabled and is
 * toggled by the enable and disable methods.
 */
using Elsalix.PowerView.PQ;

namespace Elsalix.PowerView.Presentation
{
    public class DownloadSpeedString
    {
        private readonly IFileSizeFriendly _fileSizeFriendly;
        private bool _speedEnabled;

        public DownloadSpeedString()
        {
            _speedEnabled = false;
            _fileSizeFriendly = new FileSizeFriendly();
        }

        public string GetDownloadInfo(double totalDownloadUnits, double downloadSpeed, double actualDownloadedUnits)
        {
            if (!_speedEnabled)
                return "---";

            // Both amounts must be positive; a zero total or nothing downloaded yet falls through
            // to the retrieving-size message.
            if (totalDownloadUnits > 0 && actualDownloadedUnits > 0)
            {
                var downloadInfo = string.Empty;
                if (downloadSpeed > 0)
                    downloadInfo += _fileSizeFriendly.GetSizeInfo(downloadSpeed) + "/" +
                        Localization.GetUnit(Unit.Seconds, UnitPrefix.None);
                else
                    downloadInfo += Localization.GetString("CalculatingDownloadSpeed");
                return downloadInfo;

            }

            return Localization.GetString("RetrievingDataSize");
        }

        public void EnableDownloadSpeed()
        {
            _speedEnabled = true;
        }

        public void DisableDownloadSpeed()
        {
            _speedEnabled = false;
        }
    }
}
