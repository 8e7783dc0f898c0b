/*
 * Exposes two ICalibConsts sets, named for 50 Hz and 60 Hz.
 */
namespace Elsalix.PowerView.Instrument
{
    public interface IVoltScannerCalibConstants
    {
        ICalibConsts Const50Hz { get; }
        ICalibConsts Const60Hz { get; }
    }
}
