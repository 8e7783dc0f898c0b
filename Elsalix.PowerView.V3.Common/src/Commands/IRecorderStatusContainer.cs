/*
 * Groups the general, waveform, transient and emeter recorder status objects behind read-only
 * properties.
 */
namespace Elsalix.PowerView.V3.Common.Commands
{
    public interface IRecorderStatusContainer
    {
        IGeneralRecorderStatus GeneralRecorderStatus { get; }
        IWaveformRecorderStatus WaveformRecorderStatus { get; }
        ITransientRecorderStatus TransientRecorderStatus { get; }
        IEmeterRecorderStatus EmeterRecorderStatus { get; }
    }
}
