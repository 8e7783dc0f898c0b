/*
 * Read-only contract exposing three double constants through getters only, with no setters.
 */
namespace Elsalix.PowerView.Instrument
{
    public interface ICalibConsts
    {
        double NG1 { get; }
        double PN12 { get; }
        double PN23 { get; }
    }
}
